/*
 * Shows a status message passed in the msg query string and offers a way back to the genealogy
 * page. The text is HTML-encoded into lblMsg, and source=Registration colours it green. The back
 * button sends users without a session to index.aspx instead.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class transaction_successful : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string cMsg = "";
                object msgx = Request.QueryString["msg"];
                object sourcex = Request.QueryString["source"];

                if (msgx == null)
                {
                  
                 // Redirect ends the response here, so the lines below run only when msg is
                 // present.
                 Response.Redirect("index.aspx?error=message");
                }

                cMsg = Convert.ToString(msgx);
                // Encoding makes any markup in the query string display as plain text.
                lblMsg.Text = HttpUtility.HtmlEncode(cMsg);

                if (sourcex != null)
                {
                   
                    string cSource = sourcex.ToString();
                    if (cSource == "Registration")
                    {
                        cMsg = "Registration Successful";
                        lblMsg.ForeColor = Color.Green;
                    }
                }
            }
        }
        protected void btnback_Click(object sender, EventArgs e)
        {
            string cSessionCID = WebClass1.GetSessionCID();
            if (cSessionCID == null) { Response.Redirect("index.aspx?msg=sessions expired"); return; }
            Response.Redirect("genealogy.aspx");
        }
    }
}
