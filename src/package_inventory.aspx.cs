/*
 * Lists the logged-in dealer's dealcard rows in gv_packagelist: all of them, only taken ones or
 * only untaken ones. The first request copies the session id into txtprimaryid. btnSubmit_Click
 * runs LoadPackageInventory, which picks a query from ddlstatus, builds each holder's name and a
 * Registered or Unregistered status, binds the rows and shows any message in lblMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace Dashboard
{
    public partial class package_inventory : System.Web.UI.Page
    {
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Evaluated whenever a request creates the page, so WebClass1.GetSeverDate runs on every
        /// request.
        /// </summary>
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public bool bIsErr = false;
        public string cMsg = "";

        public string cSessionCID = "";
        public string cPrimaryID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetSessionID();
            }
        }

        protected void GetSessionID()
        {
            cSessionCID = WebClass1.GetSessionCID();
            cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);
            txtprimaryid.Text = cPrimaryID.ToString().Trim();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            LoadPackageInventory();
        }

        protected void LoadPackageInventory()
        {
            DataTable Dt = new DataTable();
            DataColumn auto = new DataColumn("autoid", typeof(System.Int16));
            auto.AutoIncrement = true;
            auto.AutoIncrementSeed = 1;

            Dt.Columns.Add(auto);
            Dt.Columns.Add("ordate", typeof(System.DateTime));
            Dt.Columns.Add("refno", typeof(System.String));
            Dt.Columns.Add("activeno", typeof(System.String));
            Dt.Columns.Add("pinno", typeof(System.String));
            Dt.Columns.Add("idno", typeof(System.String));
            Dt.Columns.Add("mem_name", typeof(System.String));
            Dt.Columns.Add("status", typeof(System.String));
            DataRow Dr = null;
            var selectstr = "";

            // "1" lists every non-cancelled card, "2" only istaken '0' and "3" only istaken '1';
            // any other value leaves selectstr empty and ExecuteReader throws because the command
            // has no text.
            if (ddlstatus.SelectedValue == "1")
            {
                selectstr = "SELECT ordate, refno, activeno, pinno, idno, fname, sname, mname, istaken FROM dealcard WHERE dealerno=@dealerno and iscancel='0' ORDER BY ORDATE";
            }
            else if (ddlstatus.SelectedValue == "2")
            {
                selectstr = "SELECT ordate, refno, activeno, pinno, idno, fname, sname, mname, istaken FROM dealcard WHERE dealerno=@dealerno and istaken='0' and iscancel='0' ORDER BY ORDATE";
            }
            else if (ddlstatus.SelectedValue == "3")
            {
                selectstr = "SELECT ordate, refno, activeno, pinno, idno, fname, sname, mname, istaken FROM dealcard WHERE dealerno=@dealerno and istaken='1' and iscancel='0' ORDER BY ORDATE";
            }

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand(selectstr, cn);
                // The dealer filter is the session member id, re-read here because cPrimaryID is
                // only set on the first request.
                cmd.Parameters.Add("@dealerno", SqlDbType.Char).Value = WebClass1.GetSessionIDNo(WebClass1.GetSessionCID()).ToString().Trim();
                cn.Open();

                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    // cMsg starts empty on every request, so the "No Record Found!" text shows
                    // only when this search found nothing.
                    if (dr.HasRows == false)
                    {
                        cMsg = "No Record Found!";
                    }
                    else
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                Dr = Dt.NewRow();
                                
                                Dr["refno"] = dr["refno"].ToString().Trim();
                                // The text is parsed back into the DateTime column's type, so it
                                // must parse under the current culture.
                                Dr["ordate"] = dr["ordate"].ToString().Trim();
                                Dr["activeno"] = dr["activeno"].ToString().Trim();
                                Dr["pinno"] = dr["pinno"].ToString().Trim();
                                Dr["idno"] = dr["idno"].ToString().Trim();
                                // Builds "SNAME, FNAME MNAME" with each part trimmed; an empty
                                // middle name leaves a trailing space.
                                Dr["mem_name"] = dr["sname"].ToString().Trim() + ", " + dr["fname"].ToString().Trim() + " " + dr["mname"].ToString().Trim();

                                // Convert.ToBoolean on a string accepts only "True" or "False" in
                                // any case, which is what a bit column's ToString gives; other
                                // text such as "1" throws FormatException.
                                if (Convert.ToBoolean(dr["istaken"].ToString().Trim()) == true)
                                {
                                    Dr["status"] = "Registered";
                                }
                                else if (Convert.ToBoolean(dr["istaken"].ToString().Trim()) == false)
                                {
                                    Dr["status"] = "Unregistered";
                                }
                                Dt.Rows.Add(Dr);
                            }
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }

            // An empty table still binds, so a search with no results clears earlier rows.
            gv_packagelist.DataSource = Dt;
            gv_packagelist.DataBind();
            Dt.Dispose();
            lblMsg.Text = cMsg.ToString().Trim();
        }

        protected void gv_packagelist_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
        }

        protected void ddlstatus_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }
}
