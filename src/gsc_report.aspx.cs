/*
 * Shows a member's pairing records for one period, with a summed amount column. On the first
 * request the session CID is turned into a primary ID. The coverage list then gets every distinct
 * non-cancelled weekhst period, newest first, and the account list is filled from
 * WebClass1.GetMultipleAccounts. When either list changes and both hold a real choice,
 * GetWeeklyCommission reads pairpts for that account and period start, adds a name, package and
 * amount to each row through WebClass1 lookups, and binds the grid. GridView1_RowDataBound sums
 * the amounts into nAmt and writes the total into the footer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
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
    public partial class gsc_report : Page
    {
        public bool bIsErr = false;
        public string cnString = Dashboard.WebClass1.GetConnectionString();
        public DateTime dSvrDate = System.DateTime.Now;
        public string cMsg = "";
        public string cSessionCID = "";
        public string dDatefrom = System.DateTime.Now.ToShortDateString();
        public string dDateto = System.DateTime.Now.ToShortDateString();
        public string cIDNO = "";
        public string cPrimaryID = "";
        /// <summary>
        /// Running total of the amt column, added to by GridView1_RowDataBound during one bind;
        /// each request gets a new page instance, so it starts at zero every time.
        /// </summary>
        public decimal nAmt = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The lists are filled only on the first request; on postbacks their items and
            // selections come back from view state, and rebuilding them here would reset the
            // user's choice.
            if (!IsPostBack)
            {
                // The ID must be stored in cPrimaryID before GetPeriodCovered runs, because that
                // method reads the field rather than its idno argument.
                cSessionCID = Dashboard.WebClass1.GetSessionCID();
                cPrimaryID = Dashboard.WebClass1.GetSessionIDNo(cSessionCID);

                GetPeriodCovered(cPrimaryID);

                ddlaccounts.Items.Clear();
                DataTable dt = Dashboard.WebClass1.GetMultipleAccounts(cPrimaryID);

                foreach (DataRow r in dt.Rows)
                {
                    ListItem list = new ListItem();
                    // The text joins the id, the upper-cased name and the package: idno "100",
                    // memname "abc" and package "P1" give "100 ABC - P1". The value stays "100",
                    // which GetWeeklyCommission sends as @idno.
                    list.Text = r["idno"].ToString() + " " + r["memname"].ToString().ToUpper() + " - " + r["package"].ToString();
                    list.Value = r["idno"].ToString();

                    ddlaccounts.Items.Add(list);
                }

                dt.Clear();
                dt.Dispose();
            }
        }

        /// <summary>
        /// Fills ddlPeriodCovered with one entry per distinct datefrom/dateto pair among
        /// non-cancelled weekhst rows, newest start first; the SQL has no member condition, so
        /// every member sees the same list.
        /// </summary>
        protected void GetPeriodCovered(string idno)
        {
            String cMemberRegistrationDate = Dashboard.WebClass1.GetMembersRegistrationDate(cPrimaryID);

            ddlPeriodCovered.Items.Clear();

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string cSql = "SELECT datefrom,dateto FROM weekhst WHERE iscancel=0 GROUP BY datefrom,dateto order by datefrom desc";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = cPrimaryID.ToString().Trim();

                cn.Open();

                SqlDataReader dr = null;

                dr = cm.ExecuteReader();

                // With no rows only the message is set, and the list stays empty without even the
                // placeholder.
                if (!dr.HasRows)
                {
                    cMsg = "No records found...";
                }
                else
                {
                    // The placeholder sits at index 0 with an empty value, and both change
                    // handlers treat SelectedIndex 0 as no choice.
                    ListItem list = new ListItem();
                    list.Text = "Select coverage";
                    list.Value = "";
                    ddlPeriodCovered.Items.Add(list);

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            ListItem list2 = new ListItem();
                            // The text shows the whole range, but the value keeps only the start
                            // date as a short date string in the server culture;
                            // GetWeeklyCommission sends it back as @datefrom, so it must parse as
                            // a date again.
                            list2.Text = Convert.ToDateTime(dr["datefrom"]).ToShortDateString() + " - " + Convert.ToDateTime(dr["dateto"]).ToShortDateString();
                            list2.Value = Convert.ToDateTime(dr["datefrom"]).ToShortDateString();
                            ddlPeriodCovered.Items.Add(list2);
                        }
                    }
                }

                cm.Dispose();
                dr.Dispose();
                cn.Close();
            }

            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Both selection handlers share this guard, so changing either list refreshes the grid
        /// once both hold a choice.
        /// </summary>
        protected void ddlPeriodCovered_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the placeholder, and the account value "NON" is refused as well; in
            // either case the grid is not rebound and only "Invalid selection" is shown.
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

        /// <summary>
        /// Builds an in-memory table from the selected account's pairpts rows for the chosen
        /// period, fills it row by row from a reader and binds it to gv_commission, showing "No
        /// Record Found!" when the query returns nothing.
        /// </summary>
        protected void GetWeeklyCommission()
        {
            DataTable dt = new DataTable();
            // Seeded at 1, the auto-increment numbers the rows 1, 2, 3 in reading order; as an
            // Int16 it cannot pass 32767.
            DataColumn Aco = new DataColumn("autoid", Type.GetType("System.Int16"));
            Aco.AutoIncrement = true;
            Aco.AutoIncrementSeed = 1;
            dt.Columns.Add(Aco);
            dt.Columns.Add("svrdate", Type.GetType("System.String"));
            dt.Columns.Add("refno", Type.GetType("System.String"));
            dt.Columns.Add("member_idno", Type.GetType("System.String"));
            dt.Columns.Add("member_name", Type.GetType("System.String"));
            dt.Columns.Add("pkagedesc", Type.GetType("System.String"));
            dt.Columns.Add("grp_a", Type.GetType("System.Int32"));
            dt.Columns.Add("grp_b", Type.GetType("System.Int32"));
            dt.Columns.Add("begbal_a", Type.GetType("System.Int32"));
            dt.Columns.Add("begbal_b", Type.GetType("System.Int32"));
            dt.Columns.Add("curbal_a", Type.GetType("System.Int32"));
            dt.Columns.Add("curbal_b", Type.GetType("System.Int32"));
            dt.Columns.Add("endbal_a", Type.GetType("System.Int32"));
            dt.Columns.Add("endbal_b", Type.GetType("System.Int32"));
            dt.Columns.Add("pairs", Type.GetType("System.Int32"));
            dt.Columns.Add("fifth", Type.GetType("System.Int32"));
            dt.Columns.Add("netpairs", Type.GetType("System.Int32"));
            dt.Columns.Add("amt", Type.GetType("System.Decimal"));

            DataRow dr = null;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Takes only the non-cancelled rows of the chosen account and period start, in
                // autoid order, so the grid follows the order in which the rows were stored.
                string cSql = "SELECT svrdate, refno, member_idno, grp_a, grp_b, begbal_a, begbal_b, curbal_a, curbal_b, endbal_a, endbal_b, pairs, fifth, netpairs, begbal, endbal, levelno, rollupno, isflushout FROM pairpts WHERE idno=@idno and datefrom=@datefrom and iscancel=0 ORDER BY autoid";

                SqlCommand cm = new SqlCommand(cSql, cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = ddlaccounts.SelectedValue;
                // SelectedValue is the short date string built in GetPeriodCovered; the parameter
                // converts it to a SmallDateTime.
                cm.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = ddlPeriodCovered.SelectedValue;

                cn.Open();

                SqlDataReader dt2 = null;

                // The reader is opened before the try block, so if ExecuteReader throws the
                // finally block is skipped, but the using block still closes the connection.
                dt2 = cm.ExecuteReader();

                try
                {
                    if (!dt2.HasRows)
                    {
                        // When rows exist cMsg keeps its earlier value, which on a postback is the
                        // empty initial value of the new page instance.
                        cMsg = "No Record Found!";
                    }

                    if (dt2.HasRows)
                    {
                        while (dt2.Read())
                        {
                            dr = dt.NewRow();
                            dr["svrdate"] = Convert.ToDateTime(dt2["svrdate"]);
                            dr["refno"] = dt2["refno"].ToString();
                            dr["member_idno"] = Convert.ToString(dt2["member_idno"]);
                            // Each row costs four more WebClass1 calls (name, package code,
                            // package description and group sales), so a period with 50 rows makes
                            // 200 extra lookups.
                            dr["member_name"] = Dashboard.WebClass1.GetMemberName(Convert.ToString(dt2["member_idno"]).ToString().Trim());
                            dr["pkagedesc"] = Dashboard.WebClass1.GetMemberPackage(Dashboard.WebClass1.GetMembersPackageCode(Convert.ToString(dt2["member_idno"])));
                            dr["grp_a"] = Convert.ToInt32(dt2["grp_a"]);
                            dr["grp_b"] = Convert.ToInt32(dt2["grp_b"]);
                            dr["begbal_a"] = Convert.ToInt32(dt2["begbal_a"]);
                            dr["begbal_b"] = Convert.ToInt32(dt2["begbal_b"]);
                            dr["curbal_a"] = Convert.ToInt32(dt2["curbal_a"]);
                            dr["curbal_b"] = Convert.ToInt32(dt2["curbal_b"]);
                            dr["endbal_a"] = Convert.ToInt32(dt2["endbal_a"]);
                            dr["endbal_b"] = Convert.ToInt32(dt2["endbal_b"]);
                            dr["pairs"] = Convert.ToInt32(dt2["pairs"]);
                            dr["fifth"] = Convert.ToInt32(dt2["fifth"]);
                            dr["netpairs"] = Convert.ToInt32(dt2["netpairs"]);
                            // amt comes from a group-sales lookup keyed by the row's refno and the
                            // selected account, not from pairpts, and it is the value the footer
                            // totals.
                            dr["amt"] = Dashboard.WebClass1.GetMemberGroupSales(dt2["refno"].ToString(), ddlaccounts.SelectedValue.ToString().Trim());
                            dt.Rows.Add(dr);
                        }
                    }
                }
                finally
                {
                    cm.Dispose();
                    dt2.Dispose();
                    cn.Close();
                }
            }

            // DataBind raises GridView1_RowDataBound for each data row and then for the footer, so
            // nAmt is complete by the time the footer is written.
            gv_commission.DataSource = dt;
            gv_commission.DataBind();
            dt.Dispose();

            lblMsg.Text = cMsg.ToString().Trim();
        }

        /// <summary>
        /// Adds each data row's amt to nAmt and, on the footer, writes the total into cell index 17
        /// (the 18th column), which must be where the amount column sits in the markup.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                nAmt = nAmt + Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "amt"));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // "{0:N}" gives grouped digits with two decimals; amounts of 1234.5 and 100 show
                // as "1,334.50" in a culture with comma groups and dot decimals.
                e.Row.Cells[17].Text = String.Format("{0:N}", nAmt);
                e.Row.Cells[17].Font.Bold = true;
                e.Row.Cells[17].HorizontalAlign = HorizontalAlign.Right;
            }
        }
    }
}
