/*
 * Shows a points history for one of the member's accounts. Page_Load fills the account list once
 * from the session ID number. A change of account or of the option list reloads the history
 * through LoadWallettDetails. That method picks a query by option, turns each amount into grid
 * columns and a running balance, then reads both balances from WebClass1 and shows them divided by
 * 1440 and rounded. The "NON" placeholder marks that no account is chosen and stops loading.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using AjaxControlToolkit;
using Dashboard.Model;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class pts_report : System.Web.UI.Page
    {
        public bool bIsErr;
        public decimal nTotalAmt = 0;
        public string cnString = WebClass2.GetConnectionString();
        public string cMsg = "";
        public string cSessionCID = "";
        public DateTime dSvrDate = DateTime.Now;
        private int cMonth = DateTime.Now.Month;
        private int cDay = DateTime.Now.Day;
        private int cYear = DateTime.Now.Year;
        private int cLDOM = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                string cIDNo = "";
                string cSponsor = "";

                this.cSessionCID = WebClass1.GetSessionCID();

                cIDNo = WebClass1.GetSessionIDNo(this.cSessionCID);
                cSponsor = WebClass1.GetSessionIDNo(this.cSessionCID);

                DataTable mydata;

                mydata = WebClass1.GetMultipleAccounts(cIDNo.ToString().Trim());

                // The placeholder is added only when there is at least one account, so an empty
                // list stays empty.
                if (mydata.Rows.Count > 0)
                {
                    ListItem sele = new ListItem();
            
                    sele.Text = "Select account...";
                    sele.Value = "NON";
                    ddlaccounts.Items.Add(sele);
                }

                foreach (DataRow dr in mydata.Rows)
                {
                    ListItem li = new ListItem();

                    // The item text shows the ID number and the upper-cased member name, while the
                    // value keeps only the ID number.
                    li.Text = dr["idno"].ToString() + " - " + dr["memname"].ToString().ToUpper();
                    li.Value = dr["idno"].ToString();
                    ddlaccounts.Items.Add(li);
                }

                mydata.Dispose();
            }
        }

        /// <summary>
        /// Both dropdown handlers do the same work, so changing either list redraws the grid for
        /// the current account and option.
        /// </summary>
        protected void ddlaccounts_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddlaccounts.SelectedValue != "NON")
            {
                this.cMsg = "";
                LoadWallettDetails(ddlaccounts.SelectedValue.ToString().Trim());
            }
            else
            {
                this.cMsg = "Invalid Account";
            }     
        }

        protected void ddloption_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ddlaccounts.SelectedValue != "NON")
            {
                this.cMsg = "";
                LoadWallettDetails(ddlaccounts.SelectedValue.ToString().Trim());
            }
            else
            {
                this.cMsg = "Invalid Account";
            }
        }
        

        /// <summary>
        /// Builds the history table row by row from one query chosen by ddloption, binds it, then
        /// sets the three balance labels.
        /// </summary>
        protected void LoadWallettDetails(string idno)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("trantype", typeof(String));
            dt.Columns.Add("idno", typeof(String));
            dt.Columns.Add("trandate", typeof(String));
            dt.Columns.Add("trandesc", typeof(String));
            dt.Columns.Add("source_account", typeof(String));
            dt.Columns.Add("refno", typeof(String));
            dt.Columns.Add("in_amt", typeof(Int32));
            dt.Columns.Add("out_amt", typeof(Int32));
            dt.Columns.Add("in", typeof(Decimal));
            dt.Columns.Add("out", typeof(Decimal));
            dt.Columns.Add("wtax", typeof(Decimal));
            dt.Columns.Add("pfee", typeof(Decimal));
            dt.Columns.Add("nTotAmt", typeof(Decimal));
            dt.Columns.Add("bal_amt", typeof(Decimal));
            dt.Columns.Add("bal_pts", typeof(Decimal));

            DataRow dr = null;
            
            int nRow = 0;
            string trandate = "";
            string cTranType = "";
            string cDescription = "";
            string cSourceAccount = "";
            decimal nIn = 0.00M;
            decimal nOut = 0.00M;

            decimal nInAmt = 0.00M;
            decimal nOutAmt = 0.00M;

            decimal nValue = 0.00M;
            decimal nInValue = 0.00M;
            decimal nOutValue = 0.00M;

            decimal nComa = 0.00M;

            decimal nDebitAdjusment = 0.00M;
            decimal nCreditAdjusment = 0.00M;

            decimal nWTax = 0.00M;
            decimal nPF = 0.00M;

            decimal nTotAmt = 0.00M;
            decimal nBalAmt = 0.00M;

            decimal nBalPointsR = 0.00M;
            decimal nBalPointsP = 0.00M;

            decimal ncPointsR = 0.00M;
            decimal ncPointsP = 0.00M;

            string cQRY = "";

            // Option 0 combines wallet_pv rows used as R with all wallet_pv_p rows. Option 1 takes
            // only the R rows of wallet_pv. Option 2 combines wallet_pv rows used as P with
            // wallet_pv_p rows of trantype 201. Any other value leaves cQRY empty.
            if (ddloption.SelectedValue == "0")
            {
                cQRY = @"SELECT trandate, refno, idno, trantype, trandesc, amt FROM (SELECT trandate, refno, idno, trantype, trandesc, amt FROM wallet_pv WHERE idno=@idno and use_as='R' and iscancel=0 UNION ALL SELECT trandate, refno, idno, trantype, trandesc, amt FROM wallet_pv_p WHERE iscancel=0 and idno=@idno) t1 ORDER BY trandate";
            }
            else if (ddloption.SelectedValue == "1")
            {
                cQRY = @"SELECT trandate, refno, idno, trantype, trandesc, amt FROM wallet_pv WHERE idno=@idno and iscancel=0 and use_as ='R' ORDER by trandate";
            }
            else if (ddloption.SelectedValue == "2")
            {
                cQRY = @"SELECT trandate, refno, idno, trantype, trandesc, amt FROM (SELECT trandate, refno, idno, trantype, trandesc, amt FROM wallet_pv WHERE idno=@idno and use_as='P' and iscancel=0 UNION ALL SELECT trandate, refno, idno, trantype, trandesc, amt FROM wallet_pv_p WHERE iscancel=0 and idno=@idno and trantype = '201') t1 ORDER BY trandate";
            }


            using (SqlConnection myCon = new SqlConnection(cnString))
            {
                SqlCommand myCmd = new SqlCommand(cQRY, myCon);
                myCmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                myCon.Open();
                SqlDataReader myReader = myCmd.ExecuteReader();


                // With no rows the grid is cleared here, then bound again to the empty table after
                // the block.
                if (!myReader.HasRows)
                {
                    gv_wallethistory.DataSource = null;
                    gv_wallethistory.DataBind();

                }
                else
                {
                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            trandate = myReader["trandate"].ToString().Trim();
                            cDescription = myReader["trandesc"].ToString().Trim();
                            cTranType = myReader["trantype"].ToString().Trim();

                            //start-description for wallet renewal and wallet product
                            if (ddloption.SelectedValue == "1" && cTranType == "0")
                            {
                                // Descriptions are replaced only for these option and trantype
                                // pairs. Other rows keep their stored description, which is
                                // upper-cased when stored.
                                cDescription = "FIFTH PAIR Renewal Points";
                            }
                            else if (ddloption.SelectedValue == "1" && cTranType == "203")
                            {
                                cDescription = "ACCOUNT RENEWAL";
                            }
                            else if (ddloption.SelectedValue == "2" && cTranType == "0")
                            {
                                cDescription = "FIFTH PAIR Product Points";
                            }
                            else if (ddloption.SelectedValue == "2" && cTranType == "201")
                            {
                                cDescription = "PRODUCT PURCHASE";
                            }

                            // The sign of amt decides the columns: a positive or zero amount fills
                            // in_amt and in, a negative one fills out_amt and out. For example,
                            // 2880 gives in_amt 2 and in 2880, while -1440 gives out_amt -1 and
                            // out -1440.
                            nComa = Convert.ToDecimal(myReader["amt"]);

                            if (nComa >= 0.00M)
                            {
                                nValue = nComa;

                                nInAmt = 0.00M;
                                nOutAmt = nComa / 1440.00M;

                                nInValue = nComa;
                                nOutValue = 0.00M;
                            }
                            else
                            {
                                nOutValue = nComa;
                                nInValue = 0.00M;

                                nInAmt = nComa;
                                nValue = 0.00M;

                                nOutAmt = nComa / 1440.00M;
                            }

                            // Running sum of all amounts in query order, so each row's balance
                            // includes every earlier row.
                            nTotAmt = nTotAmt + nComa;

                            dr = dt.NewRow();

                            dr["refno"] = myReader["refno"].ToString();
                            dr["idno"] = myReader["idno"].ToString();
                            dr["trandate"] = trandate;
                            dr["trandesc"] = cDescription.ToString().ToUpper().Trim();
                            dr["in_amt"] = nValue / 1440.00M;
                            dr["out_amt"] =  nInAmt / 1440.00M;
                            dr["in"] = nInValue;
                            dr["out"] = nOutValue;

                            // Only zero or negative amounts are copied to nTotAmt; positive ones
                            // show 0.
                            if (Convert.ToDecimal(myReader["amt"]) <= 0.00M)
                            {
                                dr["nTotAmt"] = Convert.ToDecimal(myReader["amt"]);
                            }
                            else
                            {
                                dr["nTotAmt"] = 0;
                            }
                            
                            // Convert.ToInt32 rounds to the nearest whole number with ties to
                            // even. A running total of 2160 (1.5) shows 2, and 3600 (2.5) also
                            // shows 2.
                            dr["bal_amt"] = Convert.ToInt32(nTotAmt / 1440.00M);

                            dt.Rows.Add(dr);
                        }
                    }
                }

                myCmd.Dispose();
                myReader.Dispose();
                myCon.Close();

                // These balances come from WebClass1, independent of the running total computed
                // from the rows above.
                nBalPointsR = WebClass1.GetWalletPVBalance_Renewal(idno);
                nBalPointsP = WebClass1.GetWalletPVBalance_Product(idno);

                ncPointsR = nBalPointsR / 1440.00M;
                ncPointsP = nBalPointsP / 1440.00M;

                lblrpts.Text = Convert.ToString(Convert.ToInt32(ncPointsR));
                lblppts.Text = Convert.ToString(Convert.ToInt32(ncPointsP));
                // Each balance is rounded before adding. Two balances of 2160 show 2 and 2 with a
                // total of 4, not the 3 that rounding their sum would give.
                totpts.Text = Convert.ToString(Convert.ToInt32(ncPointsR) + Convert.ToInt32(ncPointsP));
            }

            nRow = dt.Rows.Count;

            // The grid is bound to the table even when it is empty.
            gv_wallethistory.DataSource = dt;
            gv_wallethistory.DataBind();

            dt.Dispose();
        }

        protected void gv_wallethistory_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
    }
}
