/*
 * Builds a member's dashboard from the primary ID reached through the session CID. On the first
 * request it fills four total labels and lists every non-cancelled weekly period, newest first. It
 * then binds the weekly commission grid for the selected period through spGetMemberCommission. It
 * also lists each account under the primary ID with its dates, balances, wallets and commission.
 * Changing the period re-reads the ID from the session and rebinds only the weekly grid, while
 * gv_accounts_RowDataBound colours account rows by days past expiry and puts the summed commission
 * and wallet balance in the footer.
 */
using System;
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
using System.Drawing;
using System.Web.Routing;

namespace Dashboard
{
    public partial class home : Page
    {
        public bool bIsErr = false;
        /// <summary>
        /// Server date from WebClass1, used as the starting activation and expiration date until a
        /// data row supplies real ones.
        /// </summary>
        public DateTime dSvrDate = Dashboard.WebClass1.GetSeverDate();
        public string cnString = Dashboard.WebClass1.GetConnectionString();
        public string cMsg = "";
        public decimal nDSCTotalAmt = 0;
        public decimal nGRPTotalAmt = 0;
        /// <summary>
        /// Running totals for the gv_accounts footer, added to by gv_accounts_RowDataBound for each
        /// data row during one bind.
        /// </summary>
        public decimal nTotalCommission = 0;
        public decimal nTotalWalletBalance = 0;
        public long nTotalProductWallet = 0;
        public long nTotalRenewalWallet = 0;
        public string cSessionCID = "";
        public string cIDNo = "";
        public string cPackage = "";
        int cMonth = System.DateTime.Now.Month;
        int cDay = System.DateTime.Now.Day;
        int cYear = System.DateTime.Now.Year;
        int cLDOM = DateTime.DaysInMonth(System.DateTime.Now.Year, System.DateTime.Now.Month); // Find last day of month
        private bool isViewed = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Convert.ToBoolean returns false for a null object, so a missing session entry
                // reads as false.
                isViewed = Convert.ToBoolean(Session["isViewed"]);

                cSessionCID = Dashboard.WebClass1.GetSessionCID();
                cIDNo = Dashboard.WebClass1.GetSessionIDNo(cSessionCID);

                // GetWeeklyCoverage must fill ddlweeklycomm before PopulateWeeklyComm reads its
                // SelectedValue. With no item chosen, SelectedValue is the first item's value, the
                // newest period, so the grid opens on the latest week. An empty list gives "", and
                // PopulateWeeklyComm then returns without binding.
                LoadDashboard(cIDNo);
                GetWeeklyCoverage(cIDNo);
                PopulateWeeklyComm(cIDNo.ToString().Trim());
                GetAccount(cIDNo.ToString().Trim());
            }
        }

        /// <summary>
        /// Sums dsc over the primary ID's weekhst rows that are neither cancelled nor expired; SUM
        /// over no rows yields NULL, which arrives as DBNull, so the result stays 0.
        /// </summary>
        private decimal GetTotalDSC(string idno)
        {
            decimal rtnDSC = 0;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = "SELECT sum(dsc) as dsc FROM weekhst WHERE primaryid=@idno and iscancel=0 and isexpired = 0";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                cn.Open();

                object val = cm.ExecuteScalar();

                if (val != DBNull.Value)
                {
                    rtnDSC = Convert.ToDecimal(val);
                }

                cm.Dispose();
            }

            return rtnDSC;
        }

        /// <summary>
        /// Same as GetTotalDSC, but sums the gsc column.
        /// </summary>
        private decimal GetTotalGSC(string idno)
        {
            decimal rtnGSC = 0;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = "SELECT sum(gsc) as gsc FROM weekhst WHERE primaryid=@idno and iscancel=0 and isexpired = 0";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                cn.Open();

                object val = cm.ExecuteScalar();

                if (val != DBNull.Value)
                {
                    rtnGSC = Convert.ToDecimal(val);
                }

                cm.Dispose();
            }

            return rtnGSC;
        }

        /// <summary>
        /// Sums grosscomm over the primary ID's non-cancelled weekhst rows; unlike the DSC and GSC
        /// totals it has no isexpired condition.
        /// </summary>
        private decimal GetTotalGrossComm(string idno)
        {
            decimal rtnGRSCOMM = 0;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = "SELECT sum(grosscomm) as grosscomm FROM weekhst WHERE primaryid=@idno and iscancel=0 ";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                cn.Open();

                object val = cm.ExecuteScalar();

                if (val != DBNull.Value)
                {
                    rtnGRSCOMM = Convert.ToDecimal(val);
                }

                cm.Dispose();
            }

            return rtnGRSCOMM;
        }

        /// <summary>
        /// The join to member_h makes the sum cover the netcomm of every account whose primaryid
        /// matches, not only rows filed under the primary ID itself; cancelled rows are left out.
        /// </summary>
        private decimal GetTotalUniComm(string idno)
        {
            decimal rtnUNILEVELCOMM = 0;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = "SELECT sum(a.netcomm) as netcomm FROM monthst a, member_h b WHERE a.idno = b.idno and b.primaryid=@idno and a.iscancel = '0'";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                cn.Open();

                object val = cm.ExecuteScalar();

                if (val != DBNull.Value)
                {
                    rtnUNILEVELCOMM = Convert.ToDecimal(val);
                }

                cm.Dispose();
            }

            return rtnUNILEVELCOMM;
        }

        /// <summary>
        /// Sums netcomm over the primary ID's non-cancelled weekhst rows; a NULL sum leaves 0.
        /// </summary>
        private decimal GetTotalNetComm(string idno)
        {
            decimal rtnNetComm = 0;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = "SELECT sum(netcomm) as netcomm FROM weekhst WHERE primaryid=@idno and iscancel=0";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                cn.Open();

                object val = cm.ExecuteScalar();

                if (val != DBNull.Value)
                {
                    rtnNetComm = Convert.ToDecimal(val);
                }

                cm.Dispose();
            }

            return rtnNetComm;
        }

        /// <summary>
        /// The gross label is the sum of the three fetched totals rather than a separate query:
        /// 1000 + 250.5 + 49.5 shows as "1,300.00" in a culture with comma groups and dot decimals.
        /// </summary>
        protected void LoadDashboard(string idno)
        {
            decimal TotalDSC = GetTotalDSC(idno);
            lbldsccomm.Text = String.Format("{0:N}", TotalDSC);

            decimal TotalGSC = GetTotalGSC(idno);
            lblgrpcomm.Text = String.Format("{0:N}", TotalGSC);

            decimal TotalUniComm = GetTotalUniComm(idno);
            lblunicomm.Text = String.Format("{0:N}", TotalUniComm);

            decimal TotalGrossComm = TotalDSC + TotalGSC + TotalUniComm;

            lblgrosscomm.Text = String.Format("{0:N}", TotalGrossComm);
        }

        /// <summary>
        /// Every request gets a new page instance, so cIDNo is empty on a postback and the ID is
        /// derived from the session again before rebinding.
        /// </summary>
        protected void ddlweeklycomm_SelectedIndexChanged(object sender, EventArgs e)
        {
            cSessionCID = Dashboard.WebClass1.GetSessionCID();
            cIDNo = Dashboard.WebClass1.GetSessionIDNo(cSessionCID);

            PopulateWeeklyComm(cIDNo.ToString().Trim());
        }

        /// <summary>
        /// Fills ddlweeklycomm with one entry per distinct non-cancelled weekhst period, newest
        /// start first, with no member condition and no placeholder, so the first entry is selected
        /// by default. With no rows it sets cMsg and returns, leaving the list empty.
        /// </summary>
        protected void GetWeeklyCoverage(string idno)
        {
            String cMemberRegistrationDate = Dashboard.WebClass1.GetMembersRegistrationDate(cIDNo.ToString().Trim());

            ddlweeklycomm.Items.Clear();

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                String cSql = "select datefrom,dateto from weekhst where iscancel=0 group by datefrom,dateto order by datefrom desc";

                SqlCommand cm = new SqlCommand(cSql, cn);

                cn.Open();

                SqlDataReader dr = null;

                dr = cm.ExecuteReader();

                // The command, reader and connection are released here because the early return
                // skips the try/finally below.
                if (!dr.HasRows)
                {
                    cm.Dispose();
                    dr.Dispose();
                    cn.Close();

                    cMsg = "No records found...";

                    return;
                }

                if (dr.HasRows)
                {
                    try
                    {
                        while (dr.Read())
                        {
                            ListItem list = new ListItem();
                            list.Text = Convert.ToDateTime(dr["datefrom"]).ToShortDateString() + " - " + Convert.ToDateTime(dr["dateto"]).ToShortDateString();
                            // The value is only the start date as a short date string, which
                            // PopulateWeeklyComm passes as @cDateFrom.
                            list.Value = Convert.ToDateTime(dr["datefrom"]).ToShortDateString();
                            ddlweeklycomm.Items.Add(list);
                        }
                    }
                    finally
                    {
                        cm.Dispose();
                        dr.Dispose();
                        cn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs spGetMemberCommission for the ID and the selected period start and binds each
        /// returned row to gv_weeklycomm, showing the period as "from To to" in short dates.
        /// </summary>
        private void PopulateWeeklyComm(string idno)
        {
            DataTable dt = new DataTable();
            DataColumn Aco = new DataColumn("autoid", Type.GetType("System.Int16"));
            Aco.AutoIncrement = true;
            Aco.AutoIncrementSeed = 1;
            dt.Columns.Add(Aco);
            dt.Columns.Add("coverage", Type.GetType("System.String"));
            dt.Columns.Add("idno", Type.GetType("System.String"));
            dt.Columns.Add("dsc", Type.GetType("System.Decimal"));
            dt.Columns.Add("gsc", Type.GetType("System.Decimal"));
            dt.Columns.Add("grosscomm", Type.GetType("System.Decimal"));
            dt.Columns.Add("wtax", Type.GetType("System.Decimal"));
            dt.Columns.Add("netcomm", Type.GetType("System.Decimal"));

            DataRow dr = null;

            // An empty selection means the period list is empty; nothing is queried and the grid
            // is left unbound.
            if (ddlweeklycomm.SelectedValue == "")
            {
                cMsg = "";

                return;
            }

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cm = new SqlCommand("spGetMemberCommission", cn);
                cm.Parameters.Add("@cIdno", SqlDbType.Char).Value = idno.ToString().Trim();
                cm.Parameters.Add("@cDateFrom", SqlDbType.DateTime).Value = ddlweeklycomm.SelectedValue;
                cm.CommandType = CommandType.StoredProcedure;

                cn.Open();

                SqlDataReader dr2 = null;

                dr2 = cm.ExecuteReader();

                try
                {
                    while (dr2.Read())
                    {
                        dr = dt.NewRow();
                        dr["coverage"] = Convert.ToDateTime(dr2["datefrom"]).ToShortDateString() + " To " + Convert.ToDateTime(dr2["dateto"]).ToShortDateString();
                        dr["idno"] = dr2["idno"].ToString();
                        dr["dsc"] = Convert.ToDecimal(dr2["dsc"]);
                        dr["gsc"] = Convert.ToDecimal(dr2["gsc"]);
                        dr["grosscomm"] = Convert.ToDecimal(dr2["grosscomm"]);
                        dr["wtax"] = Convert.ToDecimal(dr2["wtax"]);
                        dr["netcomm"] = Convert.ToDecimal(dr2["netcomm"]);
                        dt.Rows.Add(dr);
                    }
                }
                finally
                {
                    cm.Dispose();
                    dr2.Dispose();
                    cn.Close();
                }
            }

            gv_weeklycomm.DataSource = dt;
            gv_weeklycomm.DataBind();
            dt.Dispose();
        }

        /// <summary>
        /// Lists every member_h account under the primary ID in autoid order. Each row gets
        /// activation and expiry dates, end balances and days since expiry computed in SQL. It also
        /// makes four WebClass1 lookups: renewal wallet PV, product wallet PV, total commission and
        /// wallet balance.
        /// </summary>
        protected void GetAccount(string primaryid)
        {
            DateTime activationdt = dSvrDate;

            DateTime expirationdt = dSvrDate;

            DataTable dt = new DataTable();
            DataColumn Aco = new DataColumn("autoid", Type.GetType("System.Int16"));
            Aco.AutoIncrement = true;
            Aco.AutoIncrementSeed = 1;
            dt.Columns.Add(Aco);
            dt.Columns.Add("svrdate", Type.GetType("System.String"));
            dt.Columns.Add("expdate", Type.GetType("System.String"));
            dt.Columns.Add("idno", Type.GetType("System.String"));
            dt.Columns.Add("recip", Type.GetType("System.String"));
            dt.Columns.Add("days", Type.GetType("System.Int64"));
            dt.Columns.Add("endbal_a", Type.GetType("System.Int64"));
            dt.Columns.Add("endbal_b", Type.GetType("System.Int64"));
            dt.Columns.Add("days_expired", Type.GetType("System.Int64"));
            dt.Columns.Add("totalcomm", Type.GetType("System.Decimal"));
            dt.Columns.Add("wallet_renewal", Type.GetType("System.String"));
            dt.Columns.Add("wallet_product", Type.GetType("System.String"));
            dt.Columns.Add("wallet_bal", Type.GetType("System.Decimal"));

            decimal nWalletRenewalPV = 0; decimal nWalletProductPV = 0;
            decimal nWalletRenewalPTS = 0; decimal nWalletProductPTS = 0;

            DataRow dr = null;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = null;

                // datediff(day, expdate, getdate()) counts the days from expiry to now: an expiry
                // 10 days ago gives 10, and one due in 30 days gives -30. gv_accounts_RowDataBound
                // colours rows by this number.
                cSql = "SELECT svrdate, mdate, expdate, datediff(day,expdate,getdate()) as days_expired, idno, recip, endbal_a, endbal_b, get_flag FROM member_h WHERE primaryid=@idno  ORDER BY autoid";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = primaryid.ToString().Trim();

                cn.Open();

                SqlDataReader dr2 = null;

                dr2 = cm.ExecuteReader();

                try
                {
                    // With no accounts the method returns before binding, so gv_accounts keeps
                    // whatever it showed before.
                    if (!dr2.HasRows)
                    {
                        cm.Dispose();
                        dr2.Dispose();
                        cn.Close();

                        return;
                    }

                    if (dr2.HasRows)
                    {
                        while (dr2.Read())
                        {
                            activationdt = Convert.ToDateTime(dr2["mdate"]);

                            expirationdt = Convert.ToDateTime(dr2["expdate"]);

                            nWalletRenewalPV = Dashboard.WebClass1.GetWalletPVBalance_Renewal(dr2["idno"].ToString().Trim());

                            nWalletProductPV = Dashboard.WebClass1.GetWalletPVBalance_Product(dr2["idno"].ToString().Trim());

                            // PV balances are divided by 1440, and Convert.ToInt64 later rounds
                            // the result half to even: 2880 gives 2 Pts, 2160 (1.5) gives 2, and
                            // 3600 (2.5) gives 2.
                            nWalletRenewalPTS = nWalletRenewalPV / 1440;

                            nWalletProductPTS = nWalletProductPV / 1440;

                            // When get_flag is false and mdate falls exactly on the constant date
                            // in the condition, the displayed expiry is replaced by one year after
                            // that activation date.
                            if (Convert.ToBoolean(dr2["get_flag"]) == false && activationdt.Date == new DateTime(1900, 1, 1))
                            {
                                expirationdt = activationdt.AddYears(1);
                            }

                            dr = dt.NewRow();
                            // Dates are stored as short date strings and parsed back with
                            // Convert.ToDateTime in gv_accounts_RowDataBound, so both steps depend
                            // on the same culture.
                            dr["svrdate"] = activationdt.ToShortDateString().Trim();
                            dr["expdate"] = expirationdt.ToShortDateString().Trim();
                            dr["idno"] = dr2["idno"].ToString().Trim();
                            dr["recip"] = dr2["recip"].ToString().Trim();
                            dr["endbal_a"] = Convert.ToInt64(dr2["endbal_a"]);
                            dr["endbal_b"] = Convert.ToInt64(dr2["endbal_b"]);
                            dr["totalcomm"] = Dashboard.WebClass1.GetTotalCommission(dr2["idno"].ToString().Trim());
                            dr["wallet_renewal"] = Convert.ToInt64(nWalletRenewalPTS).ToString() + " " + "Pts";
                            dr["wallet_product"] = Convert.ToInt64(nWalletProductPTS).ToString() + " " + "Pts";
                            dr["days_expired"] = Convert.ToInt64(dr2["days_expired"]);
                            dr["wallet_bal"] = Dashboard.WebClass1.GetWalletBalance(dr2["idno"].ToString().Trim());

                            dt.Rows.Add(dr);
                        }
                    }
                }
                finally
                {
                    cm.Dispose();
                    dr2.Dispose();
                    cn.Close();
                }
            }

            // Binding raises gv_accounts_RowDataBound for each row and then for the footer.
            gv_accounts.DataSource = dt;
            gv_accounts.DataBind();
            dt.Dispose();
        }

        protected void gv_weeklycomm_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Colours each data row by days_expired and adds its totalcomm and wallet_bal to the
        /// footer totals. The ranges are: -90 to 0 orange, 1 to 90 red, above 90 bold
        /// struck-through grey, and -1000 to -91 light green. So -30 is orange, 45 is red, 120 is
        /// grey, -200 is green, and anything below -1000 keeps the default look.
        /// </summary>
        protected void gv_accounts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            DateTime activationdt = dSvrDate;
            DateTime expirationdt = dSvrDate;
            int nDays = 0;

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                activationdt = Convert.ToDateTime(DataBinder.Eval(e.Row.DataItem, "svrdate"));

                expirationdt = Convert.ToDateTime(DataBinder.Eval(e.Row.DataItem, "expdate"));

                nDays = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "days_expired"));

                nTotalCommission = nTotalCommission + Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "totalcomm"));

                nTotalWalletBalance = nTotalWalletBalance + Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "wallet_bal"));

                DataRowView drv = e.Row.DataItem as DataRowView;

                if (nDays >= Convert.ToInt16(-90) && nDays <= Convert.ToInt16(0))
                {
                    e.Row.ForeColor = Color.Black;
                    e.Row.BackColor = Color.Orange;
                }
                else if (nDays >= 1 && nDays <= 90)
                {
                    e.Row.ForeColor = Color.Black;
                    e.Row.BackColor = Color.Red;
                }
                else if (nDays > 90)
                {
                    e.Row.Font.Bold = true;
                    e.Row.Font.Strikeout = true;
                    e.Row.ForeColor = Color.Black;
                    e.Row.BackColor = Color.LightGray;
                }
                else if (nDays >= Convert.ToInt16(-1000) && nDays <= Convert.ToInt16(-91))
                {
                    e.Row.ForeColor = Color.Black;
                    e.Row.BackColor = Color.LightGreen;
                }
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Cell indexes 5 and 8 must match the positions of the commission and wallet
                // balance columns in the grid markup.
                e.Row.Cells[5].Text = String.Format("{0:N}", nTotalCommission);
                e.Row.Cells[5].Font.Bold = true;
                e.Row.Cells[5].HorizontalAlign = HorizontalAlign.Center;

                e.Row.Cells[8].Text = String.Format("{0:N}", nTotalWalletBalance);
                e.Row.Cells[8].Font.Bold = true;
                e.Row.Cells[8].HorizontalAlign = HorizontalAlign.Center;
            }
        }
    }
}
