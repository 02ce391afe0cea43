/*
 * Signs users in. On the first request it clears Session["cid"], and it sends the browser to the
 * maintenance page when WebClass1.GetSystemStatus(2) returns false. A login encodes the trimmed
 * user name and password with StringToCodedValue and looks for a web_users row holding both; an
 * active match stores its codedidno in Session["cid"] and redirects to the announcement page. With
 * no match, LoadAdminKey accepts an active user name paired with an active group-2 admin key in
 * place of the password.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Security.Cryptography;
using System.Web.Routing;
using System.Drawing;

namespace Dashboard
{
    public partial class index : System.Web.UI.Page
    {
        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";
        /// <summary>
        /// AppSettings returns null when the CompanyTitle key is absent.
        /// </summary>
        public string cCompanyTitle = ConfigurationManager.AppSettings["CompanyTitle"];

        /// <summary>
        /// Looks up active web_users rows by coded user name, then counts active group-2 adminkey
        /// rows whose key equals the coded password; a count above zero signs in as that user.
        /// </summary>
        protected void LoadAdminKey()
        {
            string cusr = Dashboard.WebClass1.StringToCodedValue(txtusername.Text.Trim());

            int nAccess = 0;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                String cSql = "select * from web_users where codedusrname=@codedusrname and isactive=1";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@codedusrname", SqlDbType.Char).Value = cusr;

                cn.Open();

                SqlDataReader dr = null;

                dr = cm.ExecuteReader();

                while (dr.Read())
                {
                    using (SqlConnection cn2 = new SqlConnection(cnString))
                    {
                        string cAdminKey = Dashboard.WebClass1.StringToCodedValue(txtpassword.Text.Trim());

                        String cSql2 = "select count(adminkey) as cnt from adminkey where adminkey=@adminkey and groupid=2 and stat=1";

                        SqlCommand cm2 = new SqlCommand(cSql2, cn2);
                        cm2.Parameters.Add("@adminkey", SqlDbType.Char).Value = cAdminKey;

                        cn2.Open();

                        // COUNT always returns one row, so val is a number, 0 when no key matches.
                        object val = cm2.ExecuteScalar();

                        if (val != DBNull.Value)
                        {
                            nAccess = Convert.ToInt16(val);
                        }

                        cm2.Dispose();
                    }

                    if (nAccess > 0)
                    {
                        string cString = dr["codedidno"].ToString();

                        Session["cid"] = cString;

                        // Response.Redirect ends the request here, so later rows and the code
                        // after the loop do not run; the using blocks still close their
                        // connections.
                        Response.Redirect("~/announcement.aspx");
                    }
                }

                cm.Dispose();
                dr.Dispose();
                cn.Close();
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                bool isOk = WebClass1.GetSystemStatus(2);

                // Clearing the session entry on every first visit means opening the login page
                // drops any signed-in account.
                Session["cid"] = null;

                if (isOk == false)
                {
                    Response.Redirect("system_maintenance.aspx");
                }
            }
        }

        protected void btnLogin_Click(object sender, EventArgs e)
        {
            string cusr = Dashboard.WebClass1.StringToCodedValue(txtusername.Text.Trim());
            string cpwd = Dashboard.WebClass1.StringToCodedValue(txtpassword.Text.Trim());

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                String cSql = "select * from web_users where codedusrname=@codedusrname and codedpword=@codedpword";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@codedusrname", SqlDbType.Char).Value = cusr;
                cm.Parameters.Add("@codedpword", SqlDbType.Char).Value = cpwd;

                cn.Open();

                SqlDataReader dr = null;

                dr = cm.ExecuteReader();

                // With no matching row the message is set and the admin-key path is tried; if that
                // path redirects, the message is never shown.
                if (!dr.HasRows)
                {
                    cMsg = "Invalid user name / password";

                    LoadAdminKey();
                }

                while (dr.Read())
                {
                    // A matching but inactive account only gets a message and does not fall back
                    // to the admin-key check.
                    if (Convert.ToBoolean(dr["isactive"]) == false)
                    {
                        cMsg = "Inactive user account.";
                    }
                    else
                    {
                        string cString = dr["codedidno"].ToString();

                        Session["cid"] = cString;

                        Response.Redirect("~/announcement.aspx");
                    }
                }

                cm.Dispose();
                dr.Dispose();
                cn.Close();
            }

            lblMsg.ForeColor = Color.Red;
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Clears only the user name and moves focus to it; the password box is left as it is.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            txtusername.Focus();
            txtusername.Text = "";
        }
    }
}
