/*
 * Shows commission rows for one chosen account and one weekly period. On first load it fills the
 * account list from WebClass1.GetMultipleAccounts and the period list from distinct weekhst
 * ranges. Once both dropdowns hold a real choice, either change handler calls GetWeeklyCommission.
 * That method reads the matching DSC rows into a new table and binds gv_commission, whose
 * RowDataBound handler sums the amounts into the footer.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Dashboard
{
    public partial class dsc_report : System.Web.UI.Page
    {
        public String cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = System.DateTime.Now;
        public string cMsg = "";
        public string cSessionCID = "";
        public string dDatefrom = System.DateTime.Now.ToShortDateString();
        public string dDateto = System.DateTime.Now.ToShortDateString();
        public string cIDNO = "";
        public string cPrimaryID = "";

        public bool bIsErr;
        /// <summary>
        /// Running sum for the gv_commission footer, reset to 0 with each request's page instance.
        /// </summary>
        public decimal nDSCAmt = 0;
        public decimal nGSCAmt = 0;
        public decimal nGrossAmt = 0;
        public decimal nWtax = 0;
        public decimal nNetAmt = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);

                GetPeriodCovered(cPrimaryID);

                ddlaccounts.Items.Clear();
                DataTable dt = WebClass1.GetMultipleAccounts(cPrimaryID);
                // The NON placeholder is added only when accounts exist; with none the list stays
                // empty.
                if (dt.Rows.Count > 0)
                {
                    ListItem list1 = new ListItem();
                    list1.Text = "Select Account";
                    list1.Value = "NON";
                    ddlaccounts.Items.Add(list1);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    ListItem list2 = new ListItem();
                    // The item text joins the id, the upper-cased name and the package; the value
                    // keeps just the id that the DSC query uses.
                    list2.Text = dr["idno"].ToString() + " " + dr["memname"].ToString().ToUpper() + " - " + dr["package"].ToString();
                    list2.Value = dr["idno"].ToString();
                    ddlaccounts.Items.Add(list2);
                }
                dt.Clear(); dt.Dispose();
            }
        }

        protected void GetPeriodCovered(string idno)
        {
            string dtstart = WebClass1.GetMembersRegistrationDate(cPrimaryID);

            ddlPeriodCovered.Items.Clear();

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Each distinct week range appears once, newest first, and cancelled weeks are
                // left out.
                string sqlselect = "SELECT datefrom,dateto FROM weekhst WHERE iscancel=0 GROUP BY datefrom,dateto order by datefrom desc";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = cPrimaryID.ToString().Trim();
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    cMsg = "No records found...";
                }
                else
                {
                    {
                        ListItem list = new ListItem();
                        list.Text = "Select coverage";
                        list.Value = "NON";
                        ddlPeriodCovered.Items.Add(list);
                    }

                    while (dr.Read())
                    {
                        ListItem list = new ListItem();
                        list.Text = Convert.ToDateTime(dr["datefrom"]).ToShortDateString() + " - " + Convert.ToDateTime(dr["dateto"]).ToShortDateString();
                        // The value is the start date as short-date text; GetWeeklyCommission
                        // passes it back as the date parameter, so it must parse under the same
                        // culture.
                        list.Value = Convert.ToDateTime(dr["datefrom"]).ToShortDateString();
                        ddlPeriodCovered.Items.Add(list);
                    }
                }
                cmd.Dispose();
                dr.Dispose();
                cn.Close();
            }
            lblMsg.Text = cMsg;
        }

        protected void ddlPeriodCovered_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both dropdowns must hold a real choice: a period past the placeholder and an account
            // other than NON. Each change handler runs the same check, so the order of picking
            // does not matter.
            if (ddlPeriodCovered.SelectedIndex > 0 && ddlaccounts.SelectedValue != "NON")
            {
                GetWeeklyCommission();
            }
            else
            {
                cMsg = "Invalid selection";
            }
            lblMsg.Text = cMsg;
        }

        protected void ddlaccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlPeriodCovered.SelectedIndex > 0 && ddlaccounts.SelectedValue != "NON")
            {
                GetWeeklyCommission();
            }
            else
            {
                cMsg = "Invalid selection";
            }
            lblMsg.Text = cMsg;
        }
        protected void GetWeeklyCommission()
        {
            DataTable dt = new DataTable();
            DataColumn autoid = new DataColumn("autoid", typeof(Int16));
            autoid.AutoIncrement = true;
            autoid.AutoIncrementSeed = 1;
            dt.Columns.Add(autoid);

            dt.Columns.Add("trandate", typeof(DateTime));
            dt.Columns.Add("refno", typeof(string));
            dt.Columns.Add("member_idno", typeof(string));
            dt.Columns.Add("member_name", typeof(string));
            dt.Columns.Add("package", typeof(string));
            dt.Columns.Add("amt", typeof(decimal));

            DataRow dr = null;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Rows match on account id and week start, skip cancelled ones, and come back in
                // autoid order.
                string sqlselect = "SELECT svrdate, refno, member_idno, member_name, pkagecod, amt FROM DSC WHERE idno=@idno and datefrom=@datefrom and iscancel=0 ORDER BY autoid";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = ddlaccounts.SelectedValue;
                cmd.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = ddlPeriodCovered.SelectedValue;
                cn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();
                try
                {
                    if (!dr1.HasRows)
                    {
                        cMsg = "No Record Found!";
                    }
                    if (dr1.HasRows)
                    {
                        while (dr1.Read())
                        {
                            dr = dt.NewRow();
                            dr["refno"] = dr1["refno"].ToString().Trim();
                            dr["trandate"] = dr1["svrdate"].ToString().Trim();
                            dr["member_idno"] = dr1["member_idno"].ToString().Trim();
                            dr["member_name"] = dr1["member_name"].ToString().Trim();
                            // The package name is looked up through WebClass1 once per row.
                            dr["package"] = WebClass1.GetMemberPackage(dr1["pkagecod"].ToString().Trim());
                            dr["amt"] = Convert.ToDecimal(dr1["amt"]);

                            dt.Rows.Add(dr);
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    dr1.Dispose();
                    cn.Close();
                }
            }
            // An empty result binds an empty table and shows No Record Found.
            gv_commission.DataSource = dt;
            gv_commission.DataBind();
            dt.Dispose();
            lblMsg.Text = cMsg.ToString().Trim();
        }
        protected void gv_commission_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Amounts of 100 and 250.50 give 350.50 in footer cell 6.
                nDSCAmt += Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "amt"));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[6].Text = String.Format("{0:N}", nDSCAmt);
                e.Row.Cells[6].Font.Bold = true;
                e.Row.Cells[6].HorizontalAlign = HorizontalAlign.Right;
            }
        }
    }
}
