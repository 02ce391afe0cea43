/*
 * Declares the empty class OrderMdl in the Dashboard.Models.Orders namespace.
 */
using System.Web;

namespace Dashboard.Models.Orders
{
    public class OrderMdl
    {
    
    }
}
