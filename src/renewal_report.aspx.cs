/*
 * Lists the renewal records of one account chosen from the member's account list and totals their
 * amounts in the grid footer. Page_Load fills the list once from the session's primary ID number.
 * A selection calls LoadRenewalSummary, which queries member_renewal and binds gv_renewal.
 * gv_renewal_RowDataBound sums amt over the data rows as they bind, so the footer can show the
 * total.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using Dashboard.Model;
using Dashboard.Controller;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class renewal_report : System.Web.UI.Page
    {
        public bool bIsErr;

        public string cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = DateTime.Now;
        public string cMsg = "";
        public string cSessionCID = "";
        public string dDatefrom = DateTime.Now.ToShortDateString();
        public string dDateto = DateTime.Now.ToShortDateString();
        public string cIDNO = "";
        public string cPrimaryID = "";
        /// <summary>
        /// Running total for the footer. It starts at 0 on each request and is only ever added to,
        /// so a second bind with rows in the same request would add onto the first sum.
        /// </summary>
        public decimal nAmount = 0;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                this.cSessionCID = WebClass1.GetSessionCID();

                cPrimaryID = WebClass1.GetSessionIDNo(this.cSessionCID);

                // Cleared first so the list holds only the entries added below.
                ddlaccounts.Items.Clear();

                DataTable mydata;

                mydata = AccountController.GetAccountList(this.cPrimaryID, 1);

                // The "NON" placeholder is added only when at least one account exists.
                if (mydata.Rows.Count > 0)
                {
                    ListItem sele = new ListItem();

                    sele.Text = "Select Account";
                    sele.Value = "NON";
                    ddlaccounts.Items.Add(sele);
                }

                foreach (DataRow dr in mydata.Rows)
                {
                    ListItem li = new ListItem();

                    li.Text = dr["idno"].ToString().Trim();
                    li.Value = dr["idno"].ToString().Trim();
                    ddlaccounts.Items.Add(li);
                }

                mydata.Clear();
                mydata.Dispose();                
            }
        }

        protected void ddlaccounts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The placeholder value is also non-null, so choosing it runs the query with NON as
            // the ID number.
            if (ddlaccounts.SelectedValue != null)
            {
                LoadRenewalSummary();
            }
        }

        protected void LoadRenewalSummary()
        {
            DataTable dt = new DataTable();

            // Auto-increment numbers the rows from 1 in the order they are added, which is newest
            // transaction first as the query sorts them.
            DataColumn autoid = new DataColumn("autoid", typeof(System.Int16));
            autoid.AutoIncrement = true;
            autoid.AutoIncrementSeed = 1;

            dt.Columns.Add(autoid);
            dt.Columns.Add("renewal_date", typeof(DateTime));
            dt.Columns.Add("expire_date", typeof(DateTime));
            dt.Columns.Add("refno", typeof(String));
            dt.Columns.Add("trandesc", typeof(String));
            dt.Columns.Add("package", typeof(String));
            dt.Columns.Add("amt", typeof(Decimal));

            DataRow dr = null;

            using (SqlConnection myCon = new SqlConnection(cnString))
            {
                SqlCommand myCmd = new SqlCommand(@"SELECT refno, renewal_date, expire_date, trandesc, pkagecod, amt FROM member_renewal WHERE idno=@idno ORDER BY trandate desc", myCon);
                myCmd.Parameters.Add("@idno", SqlDbType.Char).Value = ddlaccounts.SelectedValue;
                myCon.Open();

                SqlDataReader myReader = myCmd.ExecuteReader();

                // With no rows the message is set and an empty table is bound; the bind after the
                // block repeats this.
                if (!myReader.HasRows)
                {
                    cMsg = "No Record Found!";

                    gv_renewal.DataSource = dt;
                    gv_renewal.DataBind();
                }
                else
                {
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            dr = dt.NewRow();

                            dr["refno"] = myReader["refno"].ToString().Trim();
                            // The dates pass through text and are parsed back into DateTime by the
                            // column.
                            dr["renewal_date"] = myReader["renewal_date"].ToString().Trim();
                            dr["expire_date"] = myReader["expire_date"].ToString().Trim();
                            dr["trandesc"] = myReader["trandesc"].ToString().Trim();
                            dr["package"] = WebClass1.GetPackageName(myReader["pkagecod"].ToString().Trim());
                            dr["amt"] = Convert.ToDecimal(myReader["amt"]);

                            dt.Rows.Add(dr);
                        }
                    }
                }

                myCmd.Dispose();
                myReader.Dispose();
                myCon.Close();
            }

            gv_renewal.DataSource = dt;
            gv_renewal.DataBind();

            dt.Dispose();

            // Written after every load. Because cMsg starts empty on each request, a load that
            // finds rows clears an earlier No Record Found.
            lblMsg.Text = cMsg.ToString().Trim();
        }

        protected void gv_renewal_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Data rows bind before the footer, so the sum is complete when the footer row is
            // reached.
            if(e.Row.RowType == DataControlRowType.DataRow)
            {
                nAmount = nAmount + Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "amt"));                            
            }
            else if(e.Row.RowType == DataControlRowType.Footer)
            {
                // The seventh cell receives the total with group separators and two decimals in
                // the current culture. For example, 1500.5 shows as 1,500.50 under en-US.
                e.Row.Cells[6].Text = string.Format("{0:N}", nAmount);
                e.Row.Cells[6].Font.Bold = true;
                e.Row.Cells[6].HorizontalAlign = HorizontalAlign.Right;
            }
        }
    }
}
