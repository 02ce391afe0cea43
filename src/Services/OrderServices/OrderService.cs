/*
 * Declares OrderService with only a public parameterless constructor that takes no action.
 */
using System.Web;
using Dashboard;
using System.Linq.Expressions;
using System.Data.SqlClient;
namespace Dashboard.Services.OrderServices
{
    public class OrderService
    {
       
        
        public OrderService()
        {



        }
    
     
    }

}
