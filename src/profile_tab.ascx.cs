/*
 * Sets the hidden tab field to Regtab on every load, postbacks included.
 */
using System;
using System.Data.SqlClient;
using System.Web.UI;

namespace Dashboard
{
    public partial class profile_tab : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
          
            HiddenTab.Value = "Regtab";
        }
    }
}
