/*
 * Shows the transaction history of one of the signed-in member's accounts. On first load the
 * account drop-down is filled from AccountController's list for the session's id number, headed by
 * a "Select account..." entry whose value "NON" means no choice. Picking an account posts back to
 * the selection handler. That handler rebuilds the grid from the account's non-cancelled
 * profit_wallet rows, splitting each amount into in and out columns and carrying a running
 * balance. Only the selection handler writes the message label.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;
using Dashboard.Model;

namespace Dashboard
{
    public partial class wallet_details : System.Web.UI.Page
    {
        /// <summary>
        /// A new page object serves each request, so these fields start fresh on every postback and
        /// cMsg begins empty.
        /// </summary>
        public string cnString = WebClass2.GetConnectionString();
        public bool bIsErr;
        public string cMsg = "";
        public string cSessionCID = "";
        public DateTime dSvrDate = DateTime.Now;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is filled only on the first GET. On postbacks the items and the selection
            // are kept by view state, and filling the list again would duplicate the entries.
            if(!IsPostBack)
            {
                string sessionidno = "";
                string memberidno = "";
                cSessionCID = WebClass1.GetSessionCID();
                sessionidno = WebClass1.GetSessionIDNo(cSessionCID);
                memberidno = WebClass1.GetSessionIDNo(cSessionCID);
                DataTable dt1 = new DataTable();
                dt1 = Dashboard.Controller.AccountController.GetAccountList(memberidno, 2);                
                // The placeholder is added only when there is at least one account, so a member
                // with none gets an empty list.
                if (dt1.Rows.Count > 0)
                {
                    ListItem item = new ListItem();
                    item.Text = "Select account...";
                    item.Value = "NON";
                    ddlaccounts.Items.Add(item);
                }
                foreach (DataRow dt1Row in dt1.Rows)
                {
                    ListItem item = new ListItem();
                    item.Text = dt1Row["idno"].ToString();
                    item.Value = dt1Row["idno"].ToString();
                    ddlaccounts.Items.Add(item);
                }
                dt1.Dispose();
            }
        }

        protected void ddlaccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // "NON" is the placeholder's value. Choosing it only shows "Invalid Account" and
            // leaves the grid showing whatever it held before.
            if (ddlaccounts.SelectedValue != "NON")
            {
                cMsg = "";
                LoadWallettDetails(ddlaccounts.SelectedValue.ToString().Trim());
            }
            else
            {
                cMsg = "Invalid Account";
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Builds an in-memory table shaped for the grid, with one row per transaction in autoid
        /// order. Example: amounts 100, -30 and 50 give in 100 / out 0 / bal 100, then in 0 / out
        /// -30 / bal 70, then in 50 / out 0 / bal 120.
        /// </summary>
        protected void LoadWallettDetails(String idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("commtyp", typeof(String));
            dt.Columns.Add("idno", typeof(String));
            dt.Columns.Add("trandate", typeof(String));
            dt.Columns.Add("trandesc", typeof(String));
            dt.Columns.Add("source_account", typeof(String));
            dt.Columns.Add("refno", typeof(String));
            dt.Columns.Add("in_amt", typeof(String));
            dt.Columns.Add("out_amt", typeof(String));
            dt.Columns.Add("in", typeof(decimal));
            dt.Columns.Add("out", typeof(decimal));
            dt.Columns.Add("wtax", typeof(decimal));
            dt.Columns.Add("pfee", typeof(decimal));
            dt.Columns.Add("nTotAmt", typeof(decimal));
            dt.Columns.Add("bal_amt", typeof(decimal));
            DataRow dr = null;
            int nCnt = 0;

            String trandate = "";
            String tranperiod = "";
            String trandesc = "";
            String row_in = "";
            String row_out = "";
            Decimal nIn = 0;
            Decimal nOut = 0;
            Decimal nAmt = 0;
            Decimal nBalAmt = 0;
            Decimal nTotIn = 0;
            Decimal nTotOut = 0;
            Decimal nTotBln = 0;

            String qstr = "";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                qstr = "select datefrom,dateto,trandate,trantype,trandesc,idno,refno, amt, wtax, process_fee, netamt from profit_wallet where idno=@idno and iscancel=0 ORDER BY autoid";
                using (SqlCommand cmd = new SqlCommand(qstr, cn))
                {
                    cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                    cn.Open();
                    using (SqlDataReader dri = cmd.ExecuteReader())
                    {
                        // With no rows the loop never runs, and the grid is bound to an empty
                        // table with the same columns.
                        if (dri.HasRows)
                        {
                            while (dri.Read())
                            {
                                trandate = dri["trandate"].ToString().Trim();
                                trandesc = dri["trandesc"].ToString();
                                nAmt = Convert.ToDecimal(dri["amt"]);
                                // Zero counts as incoming. Negative amounts stay negative in both
                                // the out column and its text, so -30 shows as "-30.00" under the
                                // current culture's N format.
                                if (nAmt >= 0)
                                {
                                    row_in = String.Format("{0:N}", nAmt);
                                    row_out = "";

                                    nIn = nAmt;
                                    nOut = 0;
                                }
                                else
                                {
                                    nOut = nAmt;
                                    nIn = 0;

                                    row_out = String.Format("{0:N}", nAmt);
                                    row_in = "";
                                }
                                // The running balance starts at 0 on every call and relies on the
                                // query's autoid ordering, so it covers only this account's
                                // non-cancelled rows.
                                nBalAmt += nAmt;

                                dr = dt.NewRow();
                                dr["commtyp"] = "";
                                dr["idno"] = dri["idno"].ToString();
                                dr["trandate"] = trandate;
                                dr["trandesc"] = trandesc;
                                dr["refno"] = dri["refno"].ToString();
                                dr["in_amt"] = row_in;
                                dr["out_amt"] = row_out;
                                dr["in"] = nIn;
                                dr["out"] = nOut;
                                dr["wtax"] = Convert.ToDecimal(dri["wtax"]);
                                dr["pfee"] = Convert.ToDecimal(dri["process_fee"]);
                                // nTotAmt keeps netamt only when it is zero or negative; any
                                // positive net amount is stored as 0.
                                if (Convert.ToDecimal(dri["netamt"]) <= 0)
                                {
                                    dr["nTotAmt"] = Convert.ToDecimal(dri["netamt"]);
                                }
                                else
                                {
                                    dr["nTotAmt"] = 0;
                                }
                                dr["bal_amt"] = nBalAmt;

                                dt.Rows.Add(dr);
                            }
                        }
                    }
                    cmd.Dispose();
                }
            }
            nCnt = dt.Rows.Count;
            // Binding replaces whatever rows the grid showed for a previously selected account.
            gv_wallethistory.DataSource = dt;
            gv_wallethistory.DataBind();
            dt.Dispose();
        }
        protected void gv_wallethistory_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }
    }
}
