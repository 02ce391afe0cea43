/*
 * Moves funds from one of the signed-in member's accounts to another through a three-view
 * MultiView: entry (0), confirmation (1) and success (2). btnSubmit validates the form and fills
 * the confirmation view with two new reference numbers. btnConfirm validates again and refuses a
 * confirmation number that is already stored. It then inserts a negative row for the source
 * account and, once that insert reports a row, a positive row for the destination plus an update
 * flagging the source row. The amount, remarks and reference numbers carry between postbacks only
 * in the page's controls.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Data;
using System.Data.SqlClient;

using Dashboard.Controller;
using Dashboard.Model;


namespace Dashboard
{
    public partial class wallet_transfer : System.Web.UI.Page
    {
        /// <summary>
        /// The fields are rebuilt on each request. dSvrDate is when this request's page object was
        /// created, and it is written to every date column of both transfer rows.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        public bool bIsErr;
        public string cMsg = "";
        public string cSessionCID = "";
        public DateTime dSvrDate = DateTime.Now;

        /// <summary>
        /// Writes the credit side of a transfer: a destination-account row with the transfer
        /// reference number, the positive amount, trantype 301 and "FUND RECEIVED". It rereads
        /// txtAmount and the reference labels, so it needs btnSubmit to have filled them and
        /// btnConfirm to have inserted the debit row. Example: 500 moved from A to B gives B a row
        /// with refno R2, amt, netamt and orig_amt 500, fee and tax 0.
        /// </summary>
        protected void SaveToDestinationAccount()
        {
            // Convert.ToDecimal throws on non-numeric text. This method runs only after
            // ValidateForm has accepted the amount in the same postback.
            Decimal txamt = Convert.ToDecimal(txtAmount.Text);
            String commtyp = "BIN";
            String qstr = "";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                qstr = "insert into profit_wallet (refno,idno,datefrom,dateto,svrdate,trandate,commtyp,trantype,trandesc,amt,process_fee,wtax,netamt,orig_amt,remrk) " +
                       "VALUES (@refno,@idno,@datefrom,@dateto,@svrdate,@trandate,@commtyp,@trantype,@trandesc,@amt,@process_fee,@wtax,@netamt,@orig_amt,@remrk)";

                using (SqlCommand cmd = new SqlCommand(qstr, cn))
                {
                    cmd.Parameters.Add("@refno", SqlDbType.Char).Value = lblTransferReferenceNo.Text;
                    cmd.Parameters.Add("@idno", SqlDbType.Char).Value = ddlDestinationIDNumber.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = dSvrDate;
                    cmd.Parameters.Add("@dateto", SqlDbType.SmallDateTime).Value = dSvrDate;
                    cmd.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                    cmd.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                    cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = 301;
                    cmd.Parameters.Add("@trandesc", SqlDbType.VarChar).Value = "FUND RECEIVED";
                    cmd.Parameters.Add("@netcomm", SqlDbType.Decimal).Value = txamt;
                    cmd.Parameters.Add("@amt", SqlDbType.Decimal).Value = txamt;
                    cmd.Parameters.Add("@process_fee", SqlDbType.Decimal).Value = 0;
                    cmd.Parameters.Add("@wtax", SqlDbType.Decimal).Value = 0;
                    cmd.Parameters.Add("@netamt", SqlDbType.Decimal).Value = txamt;
                    cmd.Parameters.Add("@orig_amt", SqlDbType.Decimal).Value = txamt;
                    cmd.Parameters.Add("@commtyp", SqlDbType.Char).Value = commtyp;
                    cmd.Parameters.Add("@remrk", SqlDbType.VarChar).Value = txtRemarks.Text.Trim();
                    try
                    {
                        cn.Open();
                        int nRow = cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd.Dispose();
                        cn.Close();
                    }

                    // The flag update runs on a second connection after the insert's connection is
                    // closed. It matches by the confirmation reference number, so it marks the
                    // debit row btnConfirm wrote for the source account, not the row inserted
                    // above.
                    using (SqlConnection con = new SqlConnection(cnString))
                    {
                        qstr = "update profit_wallet set istransferred=@istransferred, transfer_date=@transfer_date where refno=@refno";

                        using (SqlCommand cmdd = new SqlCommand(qstr, con))
                        {
                            cmdd.Parameters.Add("@istransferred", SqlDbType.Bit).Value = true;
                            cmdd.Parameters.Add("@transfer_date", SqlDbType.SmallDateTime).Value = dSvrDate;
                            cmdd.Parameters.Add("@refno", SqlDbType.Char).Value = lblConfirmReferenceNo.Text;
                         try
                         {
                             con.Open();
                             int nRow = cmdd.ExecuteNonQuery();
                         }
                         finally
                         {
                             cmdd.Dispose();
                             con.Close();
                         }
                        }
                   } //using (SqlConnection con = new SqlConnection(cnString))
                }
            }
        }



        /// <summary>
        /// Checks run in a fixed order, and each later group runs only while bIsErr is still false,
        /// so the message shown is from the first failure. Example: amount "0" parses, then fails
        /// the above-zero test with "Invalid Amount!", and the destination and balance checks are
        /// skipped. bIsErr is never cleared here.
        /// </summary>
        protected void ValidateForm()
        {
            decimal xDecimal;
            // TryParse uses the current culture, like the Convert.ToDecimal calls later on the
            // page, so text accepted here converts the same way there.
            bool isDecimal = decimal.TryParse(txtAmount.Text, out xDecimal);

            if (!isDecimal)
            {
                cMsg = "Amount is invalid!";
                bIsErr = true;
            }
            else
            {
                if (xDecimal <= 0)
                {
                    cMsg = "Invalid Amount!";
                    bIsErr = true;
                }
            }
            if (!bIsErr)
            {
                if (ddlDestinationIDNumber.SelectedValue.Trim().Length <= 0)
                {
                    cMsg = "Please enter ID Number";
                    bIsErr = true;
                }
                else
                {
                    // An empty member name is taken as an unknown id number, and the submit button
                    // stays disabled until a later validation finds a name.
                    string cMemName = WebClass1.GetMemberName(ddlDestinationIDNumber.SelectedValue.ToString().Trim());
                    if (cMemName.Trim().Length <= 0)
                    {
                        btnSubmit.Enabled = false;
                        cMsg = "ID Number not found!";
                        bIsErr = true;
                    }
                    else
                    {
                        btnSubmit.Enabled = true;
                    }
                }
            }
            if (!bIsErr)
            {
                // Compares against WebClass1's e-wallet balance for the source account. An equal
                // amount passes: with a balance of 500, an amount of 500 is accepted and 500.01
                // fails with "Insuficient Fund!".
                Decimal ewalletbalance = WebClass1.GetEwalletBalance(ddlaccounts.SelectedValue.ToString().Trim());
                Decimal dSuggestedAmt = Convert.ToDecimal(txtAmount.Text);
                if (ewalletbalance < dSuggestedAmt)
                {
                    cMsg = "Insuficient Fund!";
                    bIsErr = true;
                }
            }
            lblMsg.Text = cMsg;
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // On the first GET only, the page starts on the entry view and both drop-downs are
            // filled from the same account list, so both source and destination are the member's
            // own accounts.
            if (!IsPostBack)
            {
                string sessionidno = "";
                string memberidno = "";
                cSessionCID = WebClass1.GetSessionCID();
                sessionidno = WebClass1.GetSessionIDNo(cSessionCID);
                memberidno = WebClass1.GetSessionIDNo(cSessionCID);

                ddlDestinationIDNumber.SelectedValue = sessionidno;
                txtprimaryid.Visible = false;
                MultiView1.ActiveViewIndex = 0;

                DataTable dt1 = new DataTable();
                dt1 = AccountController.GetAccountList(memberidno, 2);
                int nCnt = dt1.Rows.Count;
                foreach (DataRow dt1Row in dt1.Rows)
                {
                    ListItem item = new ListItem();
                    // Each entry shows the id number followed by WebClass1's wallet balance. The
                    // id is uppercased for that lookup, while the item value keeps the stored
                    // form.
                    item.Text = dt1Row["idno"].ToString() + " - " + WebClass1.GetWalletBalance(dt1Row["idno"].ToString().ToUpper());
                    item.Value = dt1Row["idno"].ToString();
                    ddlaccounts.Items.Add(item);
                    ddlDestinationIDNumber.Items.Add(item);
                }
                dt1.Dispose();
                // Fills the available-balance box for the account selected after filling, the same
                // path a later selection change takes.
                GetWAlletBalance(ddlaccounts.SelectedValue.ToString().Trim());

            }
        }

       protected void ddlaccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetWAlletBalance(ddlaccounts.SelectedValue.ToString().Trim());
        }

       /// <summary>
       /// Shows WebClass2's summed profit_wallet balance and enables submit only when it is above
       /// zero. Example: a sum of 0.00 or below disables the button with "Insufficient Balance".
       /// When the selected value is "NON", nothing is updated.
       /// </summary>
       protected void GetWAlletBalance(string idno)
        {
            if (ddlaccounts.SelectedValue != "NON")
            {

                Decimal walletbalance = WebClass2.GetWalletBalance(idno);
                txtAvailableBalance.Text = String.Format("{0:N}", walletbalance);
                if (walletbalance <= 0)
                {
                    btnSubmit.Enabled = false;
                    cMsg = "Insufficient Balance";

                }
                else if (walletbalance > 0)
                {
                    btnSubmit.Enabled = true;
                    cMsg = "";
                }
                lblMsg.Text = cMsg;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
           
            ValidateForm();
            // This test runs after ValidateForm and replaces its message, so choosing the same
            // account for both sides always ends with "Invalid Transfer Fund" and stays on the
            // entry view.
            if (ddlDestinationIDNumber.SelectedValue == ddlaccounts.SelectedValue)
            {
                bIsErr = true;
                cMsg = "Invalid Transfer Fund";
            }
            else if (!bIsErr)
            {
                MultiView1.ActiveViewIndex = 1;

                // Two numbers are generated. The confirmation number goes on the source debit row,
                // and the transfer number goes on the destination credit row and in the debit
                // row's tx_refno. Going back with btnEdit and submitting again creates a new pair.
                String ReferenceNumber = WebClass1.CreateReferenceNumber(11);
                lblConfirmReferenceNo.Text = ReferenceNumber;

                String ReferenceNumber2 = WebClass1.CreateReferenceNumber(11);
                lblTransferReferenceNo.Text = ReferenceNumber2;

                Decimal dSuggestedAmt = Convert.ToDecimal(txtAmount.Text);
                lblConfirmAmount.Text = String.Format("{0:N}", dSuggestedAmt);

                lblConfirmDestinationIDNnumber.Text = ddlDestinationIDNumber.SelectedValue.ToString().Trim();
                lblConfirmDestinationMemName.Text = WebClass1.GetMemberName(ddlDestinationIDNumber.SelectedValue.ToString().Trim());
                lblConfirmRemarks.Text = txtRemarks.Text.Trim();
            }
            lblMsg.Text = cMsg;
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            MultiView1.ActiveViewIndex = 0;
        }

        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            ValidateForm();
            // lblMessageSuccess starts styled as an error and switches to alert-success only when
            // the debit insert reports a row. cMesg feeds that label, while cMsg feeds lblMsg.
            lblMessageSuccess.Attributes.Add("class", "alert-danger");
            string cMesg = "";
            if (!bIsErr)
            {
                //To avoid redundancy in record in terms of reference number when refreshing the page
                int nCount = 0;
                // btnConfirm writes the confirmation number on the debit row, so any count above
                // zero means this transfer was already saved, and nothing more is written.
                string ifExist = "SELECT count(refno) as cnt FROM profit_Wallet WHERE refno=@refno";
                using (SqlConnection Econn = new SqlConnection(cnString))
                {
                    using (SqlCommand cmd = new SqlCommand(ifExist, Econn))
                    {
                        cmd.Parameters.Add("@refno", SqlDbType.Char).Value = lblConfirmReferenceNo.Text;                       
                        Econn.Open();
                        Object o = cmd.ExecuteScalar();
                        if (o != DBNull.Value)
                        {
                            nCount = Convert.ToInt16(o);
                        }
                        cmd.Dispose();
                        Econn.Close();
                    }
                }
                if (nCount > 0)
                {
                    cMsg = "Reference number already exist!";
                    bIsErr = true;
                }
            }
            if (!bIsErr)
            {
                String commtyp = "BIN";
                Decimal ewalletbalance = WebClass1.GetEwalletBalance(ddlaccounts.SelectedValue.ToString().Trim());
                Decimal dSuggestedAmt = Convert.ToDecimal(txtAmount.Text);
                if (ewalletbalance < dSuggestedAmt)
                {
                    cMsg = "Insuficient fund";
                    bIsErr = true;
                }
                else
                {

                    String qstr = "";
                    using (SqlConnection cn = new SqlConnection(cnString))
                    {
                        // Debit row for the source account: trantype 300, "FUND TRANSFER", with
                        // amt, netamt and orig_amt negated. tx_amt, tx_idno and tx_refno hold the
                        // positive amount, the destination id and the transfer reference, linking
                        // the two rows. Example: 500 from A to B writes amt -500, tx_amt 500,
                        // tx_idno B, tx_refno R2.
                        qstr = "INSERT INTO profit_wallet (refno,idno,datefrom,dateto,svrdate,trandate,commtyp,trantype,trandesc,amt,process_fee,wtax,netamt,orig_amt,remrk,tx_amt,tx_idno,tx_refno) " +
                               "VALUES (@refno,@idno,@datefrom,@dateto,@svrdate,@trandate,@commtyp,@trantype,@trandesc,@amt,@process_fee,@wtax,@netamt,@orig_amt,@remrk,@tx_amt,@tx_idno,@tx_refno)";

                        using (SqlCommand cmd = new SqlCommand(qstr, cn))
                        {
                            cmd.Parameters.Add("@refno", SqlDbType.Char).Value = lblConfirmReferenceNo.Text;
                            cmd.Parameters.Add("@idno", SqlDbType.Char).Value = ddlaccounts.SelectedValue.Trim().Trim();
                            cmd.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = dSvrDate;
                            cmd.Parameters.Add("@dateto", SqlDbType.SmallDateTime).Value = dSvrDate;
                            cmd.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                            cmd.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                            cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = 300;
                            cmd.Parameters.Add("@trandesc", SqlDbType.VarChar).Value = "FUND TRANSFER";
                            cmd.Parameters.Add("@netcomm", SqlDbType.Decimal).Value = dSuggestedAmt * (-1);
                            cmd.Parameters.Add("@amt", SqlDbType.Decimal).Value = dSuggestedAmt * (-1);
                            cmd.Parameters.Add("@process_fee", SqlDbType.Decimal).Value = 0;
                            cmd.Parameters.Add("@wtax", SqlDbType.Decimal).Value = 0;
                            cmd.Parameters.Add("@netamt", SqlDbType.Decimal).Value = dSuggestedAmt * (-1);
                            cmd.Parameters.Add("@orig_amt", SqlDbType.Decimal).Value = dSuggestedAmt * (-1);
                            cmd.Parameters.Add("@remrk", SqlDbType.VarChar).Value = txtRemarks.Text.Trim();
                            cmd.Parameters.Add("@commtyp", SqlDbType.Char).Value = commtyp;
                            cmd.Parameters.Add("@tx_amt", SqlDbType.Decimal).Value = dSuggestedAmt;
                            cmd.Parameters.Add("@tx_idno", SqlDbType.Char).Value = ddlDestinationIDNumber.SelectedValue.ToString().Trim();
                            cmd.Parameters.Add("@tx_refno", SqlDbType.Char).Value = lblTransferReferenceNo.Text;                            
                            
                            try
                            {
                                cn.Open();
                                Int32 nRow = cmd.ExecuteNonQuery();
                                // The credit row and flag update run only when this insert reports
                                // an affected row. Otherwise the page stays on the confirmation
                                // view with a retry message.
                                if (nRow > 0)
                                {
                                    SaveToDestinationAccount();
                                    lblMessageSuccess.Attributes.Add("class", "alert-success");
                                    cMesg = "Fund Transfer Successful...";
                                    // View 2 is the success screen, whose buttons either leave for
                                    // wallet.aspx or reload this page.
                                    MultiView1.ActiveViewIndex = 2;
                                }
                                else
                                {
                                    cMesg = "Error occured. Please try again later!";
                                    bIsErr = true;
                                }
                            }
                            finally
                            {
                                cmd.Dispose();
                                cn.Close();
                            }

                        } // using (SqlCommand cmd = new SqlCommand(qstr, cn))

                    } //using (SqlConnection cn = new SqlConnection(cnString))
                }
            }
            lblMessageSuccess.Text = cMesg;
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Looks up the destination drop-down's value and keeps submit disabled unless that id
        /// number is registered. It shows the member's name, or an empty name when the id is not
        /// found.
        /// </summary>
        protected void txtDestinationIDNumber_TextChanged(object sender, EventArgs e)
        {
            btnSubmit.Enabled = false;
            string cMemName = "";
            bool isRegistered = WebClass1.IsIDNumberRegistered(ddlDestinationIDNumber.SelectedValue.ToString().Trim());
            if (!isRegistered)
            {
                cMsg = "ID Number not found!";
                bIsErr = true;
            }
            else
            {
                cMemName = WebClass1.GetMemberName(ddlDestinationIDNumber.SelectedValue.ToString().Trim());
                btnSubmit.Enabled = true;
            }
            lblMemberName.Text = cMemName;
            lblMsg.Text = cMsg;
        }

        protected void btnSubmit3_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/wallet.aspx");
        }
        protected void btnSubmit4_Click(object sender, EventArgs e)
        {
            // The redirect issues a fresh GET, so Page_Load's first-load branch runs again and
            // starts a new transfer on view 0.
            Response.Redirect("~/wallet_transfer.aspx");
        }
    }
}
