/*
 * Serves a page that shows a member's weekly commission lines for one chosen account and pay
 * period. On first load it reads the member from the session and fills the period list from
 * weekhst and the account list through AccountController.GetAccountList with qtype 1. Changing
 * either drop-down reruns the query once both lists are past their placeholders;
 * GetWeeklyCommission binds the rows to the grid, and GridView1_RowDataBound sums the amounts into
 * instance fields and writes them into the footer.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Dashboard
{
    public partial class weeklycommission : System.Web.UI.Page
    {

        #region VARIABLES    
        /// <summary>
        /// Read once per page instance; GetPeriodCovered and GetWeeklyCommission use it, while
        /// GetAccountList fetches its own connection string.
        /// </summary>
        public String cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = System.DateTime.Now;
        public String cMsg = "";
        public String cSessionCID = "";
        public string dDatefrom = System.DateTime.Now.ToShortDateString();
        public string dDateto = System.DateTime.Now.ToShortDateString();
        public String cIDNO = "";
        /// <summary>
        /// Set from the session only on first load; on postbacks it stays empty, so the handlers
        /// read the account from ddlaccounts instead.
        /// </summary>
        public String cPrimaryID = "";
        public bool bIsErr;
        /// <summary>
        /// Running totals for the grid footer; a new page object serves each request, so they start
        /// at zero for every binding.
        /// </summary>
        public decimal nDSCAmt = 0;
        public decimal nGSCAmt = 0;
        public decimal nGrossAmt = 0;
        public decimal nWtax = 0;
        public decimal nNetAmt = 0;
        #endregion

        #region  FUNCTIONS/PROCEDURES 

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first request, so postbacks depend on them keeping
            // their items and selection across requests.
            if (!IsPostBack)
            {

                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);

                GetPeriodCovered(this.cPrimaryID);

                ddlaccounts.Items.Clear();

                // qtype 1 returns rows whose old or current primary id equals the member's, so
                // each linked account becomes one entry keyed by its trimmed idno.
                DataTable memdt = Dashboard.Controller.AccountController.GetAccountList(cPrimaryID, 1);
                // The NON placeholder is added only when accounts exist; the selection handlers
                // treat that value as no choice.
                if (memdt.Rows.Count > 0)
                {
                    var listItem = new System.Web.UI.WebControls.ListItem();
                    listItem.Text = "Select Account";
                    listItem.Value = "NON";

                    ddlaccounts.Items.Add(listItem);
                }
                foreach (DataRow row in memdt.Rows)
                {
                    var listItem = new System.Web.UI.WebControls.ListItem();
                    listItem.Text = row["idno"].ToString().Trim();
                    listItem.Value = row["idno"].ToString().Trim();

                    ddlaccounts.Items.Add(listItem);
                }

                memdt.Clear();
                memdt.Dispose();
            }
        }

        /// <summary>
        /// Fills ddlPeriodCovered with every distinct uncancelled date range in weekhst, newest
        /// start date first, without filtering by member.
        /// </summary>
        protected void GetPeriodCovered(String idno)
        {
            String datereg = WebClass1.GetMembersRegistrationDate(cPrimaryID);
            ddlPeriodCovered.Items.Clear();

            using (SqlConnection con = new SqlConnection(this.cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT datefrom,dateto FROM weekhst WHERE iscancel=0 GROUP BY datefrom,dateto order by datefrom desc", con);
                cmd.Parameters.Add("@idno", System.Data.SqlDbType.Char).Value = cPrimaryID.ToString().Trim();

                con.Open();
                SqlDataReader commReader = cmd.ExecuteReader();
                if (!commReader.HasRows)
                {
                    this.cMsg = "No records found...";
                }
                else
                {
                    var listItem = new System.Web.UI.WebControls.ListItem();
                    listItem.Text = "Select coverage";
                    listItem.Value = "";

                    ddlPeriodCovered.Items.Add(listItem);

                    while (commReader.Read())
                    {
                        var listItem2 = new System.Web.UI.WebControls.ListItem();
                        // The text shows both ends of the range, while the value holds only the
                        // start date, which GetWeeklyCommission sends as @datefrom.
                        listItem2.Text = Convert.ToDateTime(commReader["datefrom"]).ToShortDateString() + " - " + Convert.ToDateTime(commReader["dateto"]).ToShortDateString();
                        listItem2.Value = Convert.ToDateTime(commReader["datefrom"]).ToShortDateString();
                        ddlPeriodCovered.Items.Add(listItem2);
                    }
                }

                cmd.Dispose();
                commReader.Dispose();
            }
            // Shows "No records found..." when weekhst has no uncancelled rows; otherwise cMsg is
            // still empty here on first load.
            lblMsg.Text = this.cMsg;
        }

        protected void ddlPeriodCovered_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both handlers share this test, so the grid reloads from whichever list changes last,
            // once a real period (index above 0) and a real account (not NON) are chosen.
            if (ddlPeriodCovered.SelectedIndex > 0 && ddlaccounts.SelectedValue != "NON")
            {
                GetWeeklyCommission();
            }
            else
            {
                this.cMsg = "Invalid selection";
            }
            lblMsg.Text = this.cMsg;

        }

        protected void ddlaccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlPeriodCovered.SelectedIndex > 0 && ddlaccounts.SelectedValue != "NON")
            {
                GetWeeklyCommission();
            }
            else
            {
                this.cMsg = "Invalid selection";
            }
            lblMsg.Text = this.cMsg;
        }

        /// <summary>
        /// Loads one account's commission lines for the chosen week and binds them to
        /// gv_commission, whose row event builds the footer totals.
        /// </summary>
        protected void GetWeeklyCommission()
        {
            DataTable dt = new DataTable();

            // autoid numbers the rows 1, 2, 3 in the order they are added, which follows the
            // query's ordering by weekhst autoid.
            DataColumn commautoid = new DataColumn("autoid", typeof(System.Int16));
            commautoid.AutoIncrement = true;
            commautoid.AutoIncrementSeed = 1;
            dt.Columns.Add(commautoid);
            dt.Columns.Add("trandate", typeof(System.DateTime));
            dt.Columns.Add("refno", typeof(System.String));
            dt.Columns.Add("member_idno", typeof(System.String));
            dt.Columns.Add("member_name", typeof(System.String));
            dt.Columns.Add("commtype", typeof(System.String));
            // dsc is typed String, so its decimal is stored as text; the footer sum converts it
            // back with Convert.ToDecimal.
            dt.Columns.Add("dsc", typeof(System.String));
            dt.Columns.Add("gsc", typeof(System.Decimal));
            dt.Columns.Add("grosscomm", typeof(System.Decimal));
            dt.Columns.Add("wtax", typeof(System.Decimal));
            dt.Columns.Add("netcomm", typeof(System.Decimal));

            DataRow dr = null;

            using (SqlConnection con = new SqlConnection(this.cnString))
            {
                // The join on refno supplies the member_h idno and recip for each line; cancelled
                // lines are excluded and rows come back in weekhst autoid order.
                SqlCommand cmd = new SqlCommand("SELECT a.svrdate, a.refno, a.idno, b.idno as member_idno, b.recip as member_name, a.dsc, a.gsc, a.grosscomm, a.wtax, a.netcomm FROM weekhst a, member_h b WHERE a.refno = b.refno and a.idno=@idno and a.datefrom=@datefrom and a.iscancel=0 ORDER BY a.autoid", con);
                cmd.Parameters.Add("@idno", System.Data.SqlDbType.Char).Value = ddlaccounts.SelectedValue;
                // The value is the selected period's start date as a short date string, matched
                // against weekhst.datefrom.
                cmd.Parameters.Add("@datefrom", System.Data.SqlDbType.SmallDateTime).Value = ddlPeriodCovered.SelectedValue;

                con.Open();
                SqlDataReader commReader = cmd.ExecuteReader();
                try
                {
                    if (!commReader.HasRows)
                    {
                        this.cMsg = "No Record Found!";
                    }

                    if (commReader.HasRows)
                    {
                        while (commReader.Read())
                        {
                            dr = dt.NewRow();
                            dr["refno"] = commReader["refno"].ToString().Trim();
                            dr["trandate"] = commReader["svrdate"].ToString().Trim();
                            dr["member_idno"] = commReader["member_idno"].ToString().Trim();
                            dr["member_name"] = commReader["member_name"].ToString().Trim();

                            // Direct sales wins when dsc is positive; otherwise a positive gsc
                            // gives Group Sales, for example dsc 0 and gsc 12.50, and with neither
                            // positive commtype stays DBNull.
                            if (Convert.ToDecimal(commReader["dsc"]) > 0)
                            {
                                dr["commtype"] = "Direct Sales";
                            }
                            else if (Convert.ToDecimal(commReader["gsc"]) > 0)
                            {
                                dr["commtype"] = "Group Sales";
                            }

                            dr["dsc"] = Convert.ToDecimal(commReader["dsc"]);
                            dr["gsc"] = Convert.ToDecimal(commReader["gsc"]);
                            dr["grosscomm"] = Convert.ToDecimal(commReader["grosscomm"]);
                            dr["wtax"] = Convert.ToDecimal(commReader["wtax"]);
                            dr["netcomm"] = Convert.ToDecimal(commReader["netcomm"]);

                            dt.Rows.Add(dr);
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    commReader.Dispose();
                    con.Close();
                }
            }

            // When GridView1_RowDataBound handles this grid's RowDataBound event, it sums each
            // data row as it binds, and the footer binds after all data rows.
            gv_commission.DataSource = dt;
            gv_commission.DataBind();

            dt.Dispose();

            lblMsg.Text = this.cMsg.ToString().Trim();
        }

        /// <summary>
        /// Sums the five amount columns over every data row and, when the footer binds, writes each
        /// total with format N, for example 1234.5 becomes 1,234.50 under en-US culture.
        /// </summary>
        protected void GridView1_RowDataBound(Object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {

            if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {


                nDSCAmt = nDSCAmt + Convert.ToDecimal(System.Web.UI.DataBinder.Eval(e.Row.DataItem, "dsc"));
                nGSCAmt = nGSCAmt + Convert.ToDecimal(System.Web.UI.DataBinder.Eval(e.Row.DataItem, "gsc"));
                nGrossAmt = nGrossAmt + Convert.ToDecimal(System.Web.UI.DataBinder.Eval(e.Row.DataItem, "grosscomm"));
                nWtax = nWtax + Convert.ToDecimal(System.Web.UI.DataBinder.Eval(e.Row.DataItem, "wtax"));
                nNetAmt = nNetAmt + Convert.ToDecimal(System.Web.UI.DataBinder.Eval(e.Row.DataItem, "netcomm"));
            }
            else if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.Footer)
            {
                // Cells 6 to 10 must line up with the grid columns for dsc, gsc, grosscomm, wtax
                // and netcomm in that order, or totals land under the wrong headings.
                e.Row.Cells[6].Text = String.Format("{0:N}", nDSCAmt);
                e.Row.Cells[6].Font.Bold = true;
                e.Row.Cells[6].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;

                e.Row.Cells[7].Text = String.Format("{0:N}", nGSCAmt);
                e.Row.Cells[7].Font.Bold = true;
                e.Row.Cells[7].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;

                e.Row.Cells[8].Text = String.Format("{0:N}", nGrossAmt);
                e.Row.Cells[8].Font.Bold = true;
                e.Row.Cells[8].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;

                e.Row.Cells[9].Text = String.Format("{0:N}", nWtax);
                e.Row.Cells[9].Font.Bold = true;
                e.Row.Cells[9].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;

                e.Row.Cells[10].Text = String.Format("{0:N}", nNetAmt);
                e.Row.Cells[10].Font.Bold = true;
                e.Row.Cells[10].HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Right;
            }
        }
        #endregion
    }

}
