/*
 * On first load, calls WebClass1.GetSystemStatus with 2 and clears the session's "cid" entry;
 * postbacks do nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class system_maintenance : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bool bIsErr = WebClass1.GetSystemStatus(2);
                Session["cid"] = null;
            }
        }
    }
}
