/*
 * A button handler calls SMS_Controller.CreateMessage with fixed arguments and transaction ID 3,
 * then shows the returned response, or nothing, in TextBox1.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class test_sms : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            TextBox1.Text = SMS_Controller.CreateMessage("SMS", "SendSMS", "BUSYBEE", "E0027938", "01000000", 3); 
        }
    }
}
