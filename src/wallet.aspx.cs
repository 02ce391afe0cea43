/*
 * Lets a signed-in member pick one of their accounts, see its e-wallet balance, choose an
 * encashment type and amount, and record the withdrawal as a negative entry in profit_wallet. On
 * the first request Page_Load reads the session ID, fills the account, transaction type and
 * check-location lists, and calls GetWalletBalance; after that, dropdown postbacks move the member
 * through the form. Choosing a type creates a reference number and, for bank-style types, loads
 * the member's verified bank accounts; choosing a bank fills in the account number and name.
 * btnSubmit_Click runs ValidateFields and then ValidateEncashment, works out tax, fee and net
 * amount, and shows them on the confirmation view; btnConfirm_Click checks the reference and the
 * balance again before inserting. The fields bIsErr and cMsg pass error state between helpers
 * within one request, and each handler ends by copying cMsg into lblMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class wallet : System.Web.UI.Page
    {
        /// <summary>
        /// Read once for each page instance; every query method opens and closes its own connection
        /// with this string.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Filled by the validation and lookup helpers, often overwritten by a later check, and
        /// copied into lblMsg by the handler. It starts empty on every request because a new page
        /// object serves each postback.
        /// </summary>
        public string cMsg = "";
        public string cSessionCID = "";
        /// <summary>
        /// Time on the web server when the page object was created; used for the weekday check in
        /// ValidateFields and for all four date columns written by btnConfirm_Click.
        /// </summary>
        public DateTime dSvrDate = DateTime.Now;

        private int cMonth = DateTime.Now.Month;
        private int cDay = DateTime.Now.Day;
        private int cYear = DateTime.Now.Year;
        /// <summary>
        /// Days in the current month, for example 29 for February of a leap year.
        /// </summary>
        private int cLDOM = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
        public string cSelectedFrame = "";
        public string cIDNO = "";
        public string cPrimaryid = "";
        /// <summary>
        /// Starts false on every request. Each check in ValidateFields runs only while it is still
        /// false, and GetWalletBalance skips its balance logic when it is already true.
        /// </summary>
        public bool bIsErr; // if error = TRUE, else FALSE;
        protected ScriptManager ScriptManager1;
        protected Panel pnl_header;
        protected Label lblMsg;
        protected DropDownList ddlaccounts;
        protected Panel pnl_main;
        protected Panel pnl_wallet;
        /// <summary>
        /// Index 0 shows View1, the entry form; index 1 shows View2, the read-only confirmation
        /// with Edit and Confirm buttons.
        /// </summary>
        protected MultiView MultiView1;
        protected View View1;
        protected TextBox txtIDNumber;
        protected TextBox txtAvailableBalance;
        protected TextBox txtReferenceNo;
        protected DropDownList ddlTransactionType;
        protected Panel pnl_bank_details;
        protected DropDownList ddlbanklist;
        protected Label txtaccountno;
        protected Label txtaccountname;
        protected TextBox txtAmount;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RegularExpressionValidator RegularExpressionValidator2;
        protected Panel pnl_checklocation;
        protected DropDownList ddlLocationToClaimCheck;
        protected Button btnSubmit;
        protected View View2;
        protected Label lblConfirmReferenceNo;
        protected Label lblConfirmSelectedAccount;
        protected Label lblConfirmTransactionType;
        protected Label lblConfirmAmount;
        protected Label lblConfirmWTax;
        protected Label lblConfirmProcessingFee;
        protected Label lblConfirmNetAmount;
        protected Panel pnl_confirmchecklocation;
        protected Label lblLocationToClaimCheck;
        protected Button btnEdit;
        protected Button btnConfirm;
        protected Panel pnl_footer;
        protected TextBox txtprimaryid;

        /// <summary>
        /// Fills the check pickup list from active wa_groups rows whose business_level is '1' or
        /// '3', sorted by area name. Each item shows the trimmed, upper-cased name and uses the
        /// area code as its value.
        /// </summary>
        protected void LoadLocationOfChecks()
        {
            // Cleared first so that calling this again does not add the areas twice.
            ddlLocationToClaimCheck.Items.Clear();

            using (SqlConnection cn30 = new SqlConnection(cnString))
            {
                SqlCommand com30 = new SqlCommand("select areacode,areaname from wa_groups where business_level in ('1','3') and stat=1 order by areaname", cn30);
                cn30.Open();
                SqlDataReader dr30 = com30.ExecuteReader();

                while (dr30.Read())
                {
                    ListItem Item30 = new ListItem();
                    Item30.Text = dr30["areaname"].ToString().Trim().ToUpper();
                    Item30.Value = dr30["areacode"].ToString();

                    ddlLocationToClaimCheck.Items.Add(Item30);
                }
                com30.Dispose();
                dr30.Dispose();
            }

            // Makes area code "000" the default pickup location; btnConfirm_Click writes the
            // selected value as areacode for every transaction type.
            ddlLocationToClaimCheck.SelectedValue = "000";

            return;
        }

        /// <summary>
        /// Runs an UPDATE against profit_wallet rows with trantype 200 and an empty refno; the
        /// finally block releases the command and connection even if the statement throws.
        /// </summary>
        protected void UpdateRefNo2()
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand com = new SqlCommand("update profit_wallet set refno=refno where trantype=@trantype and refno=''", cn);
                com.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = 200;
                try
                {
                    cn.Open();
                    com.ExecuteNonQuery();
                }
                finally
                {
                    com.Dispose();
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Reads the non-cancelled wallet ledger for the account in txtIDNumber and builds one
        /// table row per group with split in/out amounts and a running balance. Rows are summed per
        /// date range, date, type, description and reference, and ordered by dateto, so the balance
        /// accumulates in that order.
        /// </summary>
        protected void LoadEncashmentDetails()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("commtyp", typeof(string));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("trandate", typeof(DateTime));
            dt.Columns.Add("trandesc", typeof(string));
            dt.Columns.Add("source_account", typeof(string));
            dt.Columns.Add("refno", typeof(string));
            dt.Columns.Add("in_amt", typeof(string));
            dt.Columns.Add("out_amt", typeof(string));
            dt.Columns.Add("in", typeof(decimal));
            dt.Columns.Add("out", typeof(decimal));
            dt.Columns.Add("bal_amt", typeof(decimal));
            DataRow dRow = null;

            int dRowCount = 0;
            string cDate1 = "";
            string cDate2 = "";
            string cTrandesc = "";
            string cIn_amt = "";
            string cOut_amt = "";
            decimal cIn = 0;
            decimal cOut = 0;
            decimal cBalAmt = 0;
            decimal cAmt = 0;
            // A divisor of 1 leaves the amounts unchanged.
            decimal cDivisor = 1;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand com = new SqlCommand("select datefrom,dateto,trandate,trantype,trandesc,idno,refno,sum(amt) as amt from profit_wallet where idno=@idno and iscancel=0 group by datefrom,dateto,trandate,trantype,trandesc,idno,refno order by dateto", cn);
                com.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNumber.Text.ToString().Trim();
                cn.Open();
                SqlDataReader dr = com.ExecuteReader();

                while (dr.Read())
                {
                    // ToShortDateString drops the time of day, so each row's trandate keeps only
                    // the date part.
                    cDate1 = Convert.ToDateTime(dr["trandate"]).ToShortDateString();
                    cTrandesc = dr["trandesc"].ToString();
                    cAmt = Convert.ToDecimal(dr["amt"]) / cDivisor;
                    // Zero or positive sums count as money in and negative sums as money out. For
                    // sums of 500 and then -200, the rows hold in 500 / out 0 with balance 500,
                    // then in 0 / out -200 with balance 300; out_amt keeps the minus sign, as
                    // "-200.00".
                    if (cAmt >= 0)
                    {
                        cIn_amt = string.Format("{0:N}", (cAmt));
                        cOut_amt = "";
                        cIn = cAmt;
                        cOut = 0;
                    }
                    else
                    {
                        cOut = cAmt;
                        cIn = 0;
                        cOut_amt = string.Format("{0:N}", (cAmt));
                        cIn_amt = "";
                    }
                    cBalAmt += cAmt;

                    dRow = dt.NewRow();
                    dRow["commtyp"] = "";
                    dRow["idno"] = dr["idno"].ToString();
                    dRow["trandate"] = cDate1;
                    dRow["trandesc"] = cTrandesc;
                    dRow["refno"] = dr["refno"].ToString();
                    dRow["in_amt"] = cIn_amt;
                    dRow["out_amt"] = cOut_amt;
                    dRow["in"] = cIn;
                    dRow["out"] = cOut;
                    dRow["bal_amt"] = cBalAmt;
                    dt.Rows.Add(dRow);
                }
                com.Dispose();
                dr.Dispose();
            }

            dRowCount = dt.Rows.Count;

            dt.Dispose();
        }

        /// <summary>
        /// Runs the entry-form checks in a fixed order. Each check after the first runs only if
        /// nothing has failed yet, so cMsg holds the first failure. The weekday check at the end
        /// can also clear an earlier state, because it sets bIsErr itself.
        /// </summary>
        protected void ValidateFields()
        {
            decimal cMinEncashment = 0;
            decimal cAmount = 0;

            // Parses with the current culture; text such as "abc" or an empty box fails here and
            // stops the later checks.
            bool isConverted = decimal.TryParse(txtAmount.Text, out cAmount);
            if (isConverted == false)
            {
                cMsg = "Invalid amount";
                bIsErr = true;
            }

            if ((bIsErr == false) && (txtIDNumber.Text.Length <= 0))
            {
                cMsg = "Invalid transaction type";
                bIsErr = true;
            }

            if ((bIsErr == false) && (txtReferenceNo.Text.Trim().Length <= 0))
            {
                cMsg = "Invalid Reference Number";
                bIsErr = true;
            }

            if (bIsErr == false)
            {
                // Uses the minimum for the chosen encashment type. With a minimum of 500, an
                // amount of 499.99 fails and 500 passes.
                decimal cMinEnc = WebClass1.GetMinimumEncashment(ddlTransactionType.SelectedValue);

                if (cAmount < cMinEnc)
                {
                    cMsg = "Minimum encashment is " + string.Format("{0:N}", (cMinEnc)) + " pesos";
                    bIsErr = true;
                }
            }

            if (bIsErr == false)
            {
                // DayOfWeek casts to 0 for Sunday through 6 for Saturday, so a day_id in
                // encashment_schedule matches only if it uses the same numbering.
                int c1 = (int)dSvrDate.DayOfWeek;
                short c2 = -1;
                string cDays = "";
                DataTable dt = new DataTable();
                dt.Columns.Add("dayid", typeof(short));
                DataRow dRow = null;
                using (SqlConnection cn = new SqlConnection(cnString))
                {
                    int cCtr = 0;
                    SqlCommand com = new SqlCommand("select * from encashment_schedule where isavailable=1 and stat=1 order by autoid", cn);
                    cn.Open();
                    SqlDataReader dr = com.ExecuteReader();

                    while (dr.Read())
                    {
                        cCtr += 1;
                        // The first day name is taken as it is and each later one is added with "
                        // and ", so rows for Monday and Thursday give "Monday and Thursday".
                        if (cCtr >= 2)
                        {
                            cDays = cDays + " and " + dr["day_of_week"].ToString().Trim();
                        }
                        else
                        {
                            cDays = dr["day_of_week"].ToString();
                        }
                        c2 = Convert.ToInt16(dr["day_id"]);
                        dRow = dt.NewRow();
                        dRow["dayid"] = c2;
                        dt.Rows.Add(dRow);
                    }
                    com.Dispose();
                }

                // Every schedule row that does not match today disables the amount box and Submit
                // and sets the error. A matching row turns them back on, clears the message and
                // stops the loop. If no schedule rows are active, the loop body never runs and
                // this check passes.
                foreach (DataRow drow in dt.Rows)
                {
                    if (c1 != Convert.ToInt16(drow[0]))
                    {
                        txtAmount.Enabled = false;
                        btnSubmit.Enabled = false;
                        cMsg = "Encashment is open every " + cDays + ".";
                        bIsErr = true;
                    }
                    else
                    {
                        txtAmount.Enabled = true;
                        btnSubmit.Enabled = true;
                        cMsg = "";
                        bIsErr = false;
                        // Stopping here keeps later non-matching rows from overwriting the success
                        // state.
                        break;
                    }
                }

                dt.Dispose();
            }
        }

        /// <summary>
        /// All setup happens only on the first request. Postbacks rely on view state to keep the
        /// lists and text boxes, and on the event handlers to change them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack == false)
            {
                // This local shadows the cIDNO field, which is why the next assignments use
                // this.cIDNO to set the field.
                string cIDNO = "";
                bool cIDNOValidated = false;

                cSessionCID = WebClass1.GetSessionCID();
                cIDNO = WebClass1.GetSessionIDNo(cSessionCID);
                this.cIDNO = WebClass1.GetSessionIDNo(cSessionCID);
                cPrimaryid = WebClass1.GetSessionIDNo(cSessionCID);
                // The primary ID is kept in a text box so it survives postbacks;
                // GetMemberBankDetails reads it from here, because fields reset on every request.
                txtprimaryid.Text = cIDNO;

                // A hidden holder for the account currently chosen.
                // ddlIDNumber_SelectedIndexChanged replaces it, and ValidateFields,
                // ValidateEncashment and the insert read it.
                txtIDNumber.Text = cIDNO;
                txtIDNumber.Visible = false;
                cIDNOValidated = WebClass1.GetAccountIsValidated(cIDNO);

                cMsg = "";

                ddlTransactionType.Focus();

                pnl_main.Enabled = true;

                DataTable dt = Controller.AccountController.GetAccountList(cPrimaryid, 2);
                // The "NON" placeholder is added only when accounts exist, which puts it at index
                // 0; GetWalletBalance treats SelectedIndex > 0 as a real account.
                if (dt.Rows.Count > 0)
                {
                    ListItem item = new ListItem();
                    item.Text = "Select account...";
                    item.Value = "NON";
                    ddlaccounts.Items.Add(item);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    ListItem item = new ListItem();
                    // Each item shows the account ID followed by its balance as returned by
                    // WebClass1.GetWalletBalance; the value is the bare ID.
                    item.Text = dr["idno"].ToString() + " - " + WebClass1.GetWalletBalance(dr["idno"].ToString().ToUpper());
                    item.Value = dr["idno"].ToString();
                    ddlaccounts.Items.Add(item);
                }
                dt.Dispose();

                MultiView1.ActiveViewIndex = 0;
                // Transaction type, amount and Submit stay disabled until an account with a
                // positive balance is chosen.
                ddlTransactionType.Enabled = false;
                txtAmount.Enabled = false;
                btnSubmit.Enabled = false;

                using (SqlConnection cn = new SqlConnection(cnString))
                {
                    SqlCommand com = new SqlCommand("select * from encashment_type where commtyp=@commtyp and stat=1", cn);
                    com.Parameters.Add("@commtyp", SqlDbType.Char).Value = "BIN";
                    cn.Open();
                    SqlDataReader dr = com.ExecuteReader();
                    // The "0" placeholder is added only when BIN types exist, so index 0 means no
                    // type is chosen and the type handler acts only on SelectedIndex > 0.
                    if (dr.HasRows)
                    {
                        ListItem item = new ListItem();
                        item.Text = "Select transaction";
                        item.Value = "0";
                        ddlTransactionType.Items.Add(item);
                        while (dr.Read())
                        {
                            ListItem item2 = new ListItem();
                            item2.Text = dr["encashment_type"].ToString();
                            item2.Value = dr["encashment_id"].ToString();
                            ddlTransactionType.Items.Add(item2);
                        }
                    }
                    com.Dispose();
                    dr.Dispose();
                }

                UpdateRefNo2();
                LoadLocationOfChecks();
                // No account is selected yet at this point, so GetWalletBalance takes its "Select
                // Account" branch and resets the type list.
                GetWalletBalance();
                // The pickup location panel stays hidden until type 200 is chosen.
                pnl_checklocation.Visible = false;
                lblMsg.Text = cMsg;
            }
        }

        /// <summary>
        /// Runs when the account dropdown changes. The balance loads unless the account is expired
        /// and the system status read from GetSystemStatus is true; that one combination only shows
        /// "Expired Account!".
        /// </summary>
        protected void ddlIDNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool cIsAccountExpired = false;
            bool cLift = WebClass1.GetSystemStatus(13);
            if (ddlaccounts.SelectedValue != "NON")
            {
                txtIDNumber.Text = ddlaccounts.SelectedValue.ToString().Trim();
                cIsAccountExpired = WebClass1.GetAcctExpirationStatus(txtIDNumber.Text.ToString().Trim());

                if ((cIsAccountExpired == true) && (cLift != false))
                {
                    cMsg = "Expired Account!";
                }
                else if (((cIsAccountExpired == false) && (cLift == false)) || ((cIsAccountExpired == true) && (cLift == false)) || ((cIsAccountExpired == false) && (cLift == true)))
                {
                    cMsg = "";
                    GetWalletBalance();
                }
            }
            else
            {
                cMsg = "Invalid ID Number!";
            }

            lblMsg.Text = cMsg.ToString().Trim();
            return;
        }

        /// <summary>
        /// Sets the form's enabled state from the balance of the selected account. The balance is
        /// read from ddlaccounts, not from txtIDNumber.
        /// </summary>
        protected void GetWalletBalance()
        {
            decimal cCashBack = 0;

            if (bIsErr == false)
            {
                if (ddlaccounts.SelectedIndex > 0)
                {
                    ddlTransactionType.Enabled = true;
                    cCashBack = WebClass1.GetEwalletBalance(ddlaccounts.SelectedValue.ToString().Trim());

                    txtAvailableBalance.Text = string.Format("{0:N}", (cCashBack));

                    // A zero balance disables the type list and the footer panel. A negative
                    // balance only sets a message and leaves the controls as they were.
                    if (cCashBack <= 0)
                    {
                        if (cCashBack == 0)
                        {
                            cMsg = "Insufficient balance";
                            bIsErr = true;
                            ddlTransactionType.Enabled = false;
                            pnl_footer.Enabled = false;
                        }
                        else if (cCashBack < 0)
                        {
                            cMsg = "Invalid amount. Please consult admin";
                            bIsErr = true;
                        }
                    }
                    else
                    {
                        ddlTransactionType.Enabled = true;
                        pnl_footer.Enabled = true;
                    }
                }
                else
                {
                    ddlTransactionType.SelectedIndex = 0;
                    ddlTransactionType.Enabled = false;
                    txtAvailableBalance.Text = "";
                    txtAmount.Text = "";
                    cMsg = "Select Account";
                    bIsErr = true;
                }
            }

            // Runs whether or not an error was found above.
            LoadEncashmentDetails();

            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Enables amount and Submit only for a real type. Type 200 shows the pickup location
        /// panel. Types 201, 202 and 203 show the bank panel, filtered by bank_type 0, 2 and 1 in
        /// that order; for example, 202 loads banks of type 2.
        /// </summary>
        protected void ddlTransactionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtAmount.Enabled = (ddlTransactionType.SelectedIndex > 0);
            btnSubmit.Enabled = (ddlTransactionType.SelectedIndex > 0);
            short cbank_type = 0;
            if(ddlTransactionType.SelectedValue == "200")
            {
                pnl_checklocation.Visible = true;
            }
            else
            {
                pnl_checklocation.Visible = false;
            }

            if (ddlTransactionType.SelectedValue == "203")
            {
                cbank_type = 1;
            }
            else if (ddlTransactionType.SelectedValue == "202")
            {
                cbank_type = 2;
            }
            if (ddlTransactionType.SelectedIndex > 0)
            {
                // A new reference number is created every time a real type is chosen, so going
                // back with Edit and picking a type again changes the reference.
                string cReferenceNo = WebClass1.CreateReferenceNumber(11);
                txtReferenceNo.Text = cReferenceNo;
                if ((ddlTransactionType.SelectedValue == "201") || (ddlTransactionType.SelectedValue == "202") || (ddlTransactionType.SelectedValue == "203"))
                {
                    pnl_bank_details.Visible = true;
                    pnl_bank_details.Enabled = true;
                    // The member ID is read again from the session here rather than taken from
                    // txtprimaryid.
                    LoadMemberBankAccounts(WebClass1.GetSessionIDNo(WebClass1.GetSessionCID()), cbank_type);
                }
                else
                {
                    pnl_bank_details.Visible = false;
                    pnl_bank_details.Enabled = false;
                    // Clearing the account fields means ValidateEncashment rejects any type other
                    // than 200 that takes this branch, since it requires account text longer than
                    // one character.
                    txtaccountno.Text = null;
                    txtaccountname.Text = null;
                }
            }

            return;
        }

        /// <summary>
        /// Lists only verified accounts whose bank has the requested bank_type, oldest svrdate
        /// first. A "0" placeholder comes first only when at least one row exists.
        /// </summary>
        protected void LoadMemberBankAccounts(string idno, int bank_type)
        {
            ddlbanklist.Items.Clear();
            using (SqlConnection cn19 = new SqlConnection(cnString))
            {
                SqlCommand com19 = new SqlCommand("SELECT m.primaryid, m.bankid, b.bank_name, m.account_no, m.account_name, m.isprimary FROM member_bank_info m, banks b WHERE m.bankid = b.bankid and m.primaryid=@idno and b.bank_type=@bank_type and m.isbank_verified=1 ORDER BY m.svrdate", cn19);
                com19.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                com19.Parameters.Add("@bank_type", SqlDbType.SmallInt).Value = bank_type;
                cn19.Open();
                SqlDataReader dr19 = com19.ExecuteReader();
                if (dr19.HasRows)
                {
                    ListItem Item19 = new ListItem();
                    Item19.Text = "Select Bank";
                    Item19.Value = "0";
                    ddlbanklist.Items.Add(Item19);
                    while (dr19.Read())
                    {
                        ListItem Item20 = new ListItem();
                        Item20.Text = dr19["bank_name"].ToString();
                        // The item value is the bank ID, so two accounts at the same bank share
                        // one value; GetMemberBankDetails then ends up showing the one with the
                        // latest svrdate.
                        Item20.Value = dr19["bankid"].ToString();
                        ddlbanklist.Items.Add(Item20);
                    }
                }

                com19.Dispose();
                dr19.Dispose();
                cn19.Close();
            }
        }

        /// <summary>
        /// The placeholder "0" stops here with an error. Any real bank goes on to the detail
        /// lookup, since bIsErr is still false at the start of a postback.
        /// </summary>
        protected void ddlbanklist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlbanklist.SelectedValue == "0")
            {
                bIsErr = true;
                cMsg = "Invalid Bank or Mobile Wallet Details!";
                lblMsg.Text = cMsg;
                return;
            }
            else
            {
                if ((ddlbanklist.SelectedValue != "0") && (bIsErr == false))
                {

                    bIsErr = false;
                    GetMemberBankDetails(txtprimaryid.Text.ToString().Trim());
                }
            }
            return;
        }

        /// <summary>
        /// Loads the account number and name for the selected bank ID and the primary ID in
        /// txtprimaryid. Each matching row overwrites the labels, so the last row in svrdate order
        /// wins.
        /// </summary>
        protected void GetMemberBankDetails(string idno)
        {
            using (SqlConnection cn23 = new SqlConnection(cnString))
            {
                SqlCommand com23 = new SqlCommand("SELECT m.primaryid, m.bankid, b.bank_name, m.account_no, m.account_name, m.isprimary FROM member_bank_info m, banks b WHERE m.bankid = b.bankid and m.bankid=@bankid and m.primaryid=@idno ORDER BY m.svrdate", cn23);
                com23.Parameters.Add("@idno", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                // Convert.ToInt16 throws on a non-numeric value; the placeholder "0" never gets
                // this far because the caller returns first.
                com23.Parameters.Add("@bankid", SqlDbType.SmallInt).Value = Convert.ToInt16(ddlbanklist.SelectedValue);
                cn23.Open();
                SqlDataReader dr23 = com23.ExecuteReader();
                try
                {
                    while (dr23.Read())
                    {
                        // A row whose bank ID is not in the list clears the selection and the
                        // labels, and disables amount and Submit.
                        if (ddlbanklist.Items.FindByValue(dr23["bankid"].ToString().Trim()) != null)
                        {
                            ddlbanklist.SelectedValue = dr23["bankid"].ToString().Trim();
                            txtaccountno.Text = dr23["account_no"].ToString().Trim();
                            txtaccountname.Text = dr23["account_name"].ToString().Trim();

                            txtAmount.Enabled = true;
                            btnSubmit.Enabled = true;
                        }
                        else
                        {
                            cMsg = "Invalid Bank or Mobile Wallet Details!";
                            ddlbanklist.SelectedValue = "";
                            txtaccountname.Text = "";
                            txtaccountno.Text = "";
                            txtAmount.Enabled = false;
                            btnSubmit.Enabled = false;
                        }
                    }
                }
                finally
                {
                    com23.Dispose();
                    dr23.Dispose();
                    cn23.Close();
                    txtaccountname.Focus();
                }
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Runs the balance and bank-detail checks used by both Submit and Confirm. Both checks
        /// always run, so when both fail the bank-details message is the one shown.
        /// </summary>
        protected void ValidateEncashment()
        {
            decimal cEwalletBalance = WebClass1.GetEwalletBalance(txtIDNumber.Text.ToString().Trim());
            // Convert.ToDecimal throws on text that is not a number; from btnSubmit_Click this
            // runs only after ValidateFields has parsed the amount.
            decimal cAmountValue = Convert.ToDecimal(txtAmount.Text);
            // An amount equal to the balance passes; for example, a balance of 1,000.00 and an
            // amount of 1,000.00 is allowed.
            if (cEwalletBalance < cAmountValue)
            {
                cMsg = "Insuficient fund...";
                bIsErr = true;
            }
            // Every type except 200 needs an account number and an account name longer than one
            // character.
            if (((ddlTransactionType.SelectedValue != "200") && (txtaccountno.Text.Length <= 1)) || ((ddlTransactionType.SelectedValue != "200") && (txtaccountname.Text.Length <= 1)))
            {
                cMsg = "Invalid Bank Account Details...";
                bIsErr = true;
            }

            lblMsg.Text = cMsg;
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            ValidateFields();

            if (bIsErr == false)
            {
                ValidateEncashment();

                if (bIsErr == false)
                {

                    // Switches to the confirmation view before the figures are filled in; all the
                    // labels below are set in this same request.
                    MultiView1.ActiveViewIndex = 1;

                    decimal cOrigAmt = Convert.ToDecimal(txtAmount.Text);
                    decimal cAmount = 0;
                    decimal cMinEncashment = 0;
                    decimal cWTax = 0;
                    decimal WTax = 0;
                    decimal pfee = 0;
                    using (SqlConnection cn = new SqlConnection(cnString))
                    {
                        SqlCommand com = new SqlCommand("select * from encashment_type where encashment_id=@encashment_id", cn);
                        com.Parameters.Add("@encashment_id", SqlDbType.SmallInt).Value = ddlTransactionType.SelectedValue;
                        cn.Open();
                        SqlDataReader dr = com.ExecuteReader();
                        while (dr.Read())
                        {
                            cMinEncashment = Convert.ToDecimal(dr["min_encashment"]);
                            WTax = Convert.ToDecimal(dr["wtax"]);
                            pfee = Convert.ToDecimal(dr["pfee"]);
                            // Type 200 keeps the fee from encashment_type. Every other type
                            // replaces it with the fee returned for the selected bank ID.
                            if (ddlTransactionType.SelectedValue == "200")
                            {
                                pfee = Convert.ToDecimal(dr["pfee"]);
                            }
                            else if (ddlTransactionType.SelectedValue != "200")
                            {
                                pfee = WebClass1.GetBankProcessingFee(Convert.ToInt16(ddlbanklist.SelectedValue));
                            }
                        }
                        com.Dispose();
                        dr.Dispose();
                        cn.Close();
                    }
                    // Tax is the gross amount times the wtax rate, and net is gross minus tax and
                    // fee. For an amount of 1,000, wtax 0.10 and a fee of 50, tax is 100 and net
                    // is 850.
                    cWTax = cOrigAmt * WTax;
                    cAmount = cOrigAmt - (cWTax + pfee);

                    lblConfirmReferenceNo.Text = txtReferenceNo.Text;
                    lblConfirmSelectedAccount.Text = txtIDNumber.Text.ToString().Trim();
                    lblConfirmTransactionType.Text = ddlTransactionType.SelectedItem.Text;
                    // The labels use N formatting, with group separators and two decimals;
                    // btnConfirm_Click parses the fee, tax and net back from these labels.
                    lblConfirmAmount.Text = string.Format("{0:N}", (Convert.ToDecimal(txtAmount.Text)));
                    lblConfirmWTax.Text = string.Format("{0:N}", (cWTax));
                    lblConfirmProcessingFee.Text = string.Format("{0:N}", (pfee));
                    lblConfirmNetAmount.Text = string.Format("{0:N}", (cAmount));
                    lblLocationToClaimCheck.Text = ddlLocationToClaimCheck.SelectedItem.Text;
                }
            }

            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Returns to the entry form; its controls still hold their values from view state.
        /// </summary>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            MultiView1.ActiveViewIndex = 0;

        }

        /// <summary>
        /// Rechecks the reference number and the balance, then inserts the encashment with all
        /// amounts made negative. On success it sends a message through SMS_Controller and
        /// redirects to the home page.
        /// </summary>
        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            string cRefno = null;
            string cCommtyp = "BIN";
            int cRecordCount = 0;
            bool cHasInserted = false;
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // The reference number is looked up in the wallet table; any existing row stops
                // the confirmation.
                SqlCommand com = new SqlCommand("select count(refno) as cnt from wallet where refno=@refno", cn);
                com.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                cn.Open();
                object Item = com.ExecuteScalar();
                // The scalar is compared with DBNull before it is converted.
                if (Item != System.DBNull.Value)
                {
                    cRecordCount = Convert.ToInt16(Item);
                }
                com.Dispose();
                cn.Close();
            }

            if (cRecordCount > 0)
            {
                cMsg = "Reference number already exist";
                bIsErr = true;
            }
            else
            {
                // Validated again because the balance or the entered values may have changed
                // between Submit and Confirm.
                ValidateEncashment();

                if (bIsErr == false)
                {
                    decimal cMaxPayout = WebClass1.GetEwalletBalance(txtIDNumber.Text);
                    decimal cbAmount = Convert.ToDecimal(txtAmount.Text);
                    // A second balance read just before the insert; the insert runs only when the
                    // balance is at least the amount.
                    if (cMaxPayout >= cbAmount)
                    {
                        using (SqlConnection cn = new SqlConnection(cnString))
                        {
                            //'Encashment - add entry to profit_wallet
                            SqlCommand com = new SqlCommand("insert into profit_wallet (refno,idno,datefrom,dateto,svrdate,trandate,commtyp,trantype,trandesc,amt,process_fee,wtax,netamt,orig_amt,bankid,account_no,account_name,areacode) VALUES (@refno,@idno,@datefrom,@dateto,@svrdate,@trandate,@commtyp,@trantype,@trandesc,@amt,@process_fee,@wtax,@netamt,@orig_amt,@bankid,@account_no,@account_name,@areacode)", cn);

                            com.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                            com.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNumber.Text;
                            com.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = dSvrDate;
                            com.Parameters.Add("@dateto", SqlDbType.SmallDateTime).Value = dSvrDate;
                            com.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                            com.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                            com.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = ddlTransactionType.SelectedValue;
                            com.Parameters.Add("@trandesc", SqlDbType.VarChar).Value = ddlTransactionType.SelectedItem.Text;
                            com.Parameters.Add("@netcomm", SqlDbType.Decimal).Value = cbAmount * -1;
                            // Amounts are stored negative because this is money leaving the
                            // wallet. With the example above, amt and orig_amt are -1000,
                            // process_fee is -50 and netamt is -850.
                            com.Parameters.Add("@amt", SqlDbType.Decimal).Value = cbAmount * -1;
                            // The fee, tax and net come from the confirmation labels, so the
                            // values stored are the ones the member saw.
                            com.Parameters.Add("@process_fee", SqlDbType.Decimal).Value = Convert.ToDecimal(lblConfirmProcessingFee.Text) * -1;
                            // The tax is passed as a minus sign in front of the label text, for
                            // example "-100.00".
                            com.Parameters.Add("@wtax", SqlDbType.Decimal).Value ="-" + lblConfirmWTax.Text;
                            com.Parameters.Add("@netamt", SqlDbType.Decimal).Value = Convert.ToDecimal(lblConfirmNetAmount.Text)*-1;
                            com.Parameters.Add("@orig_amt", SqlDbType.Decimal).Value = cbAmount * -1;
                            com.Parameters.Add("@commtyp", SqlDbType.Char).Value = cCommtyp;
                            // Taken from the bank list whatever the type; for type 200 this is
                            // whatever value the list holds.
                            com.Parameters.Add("@bankid", SqlDbType.Char).Value = ddlbanklist.SelectedValue;
                            com.Parameters.Add("@account_no", SqlDbType.VarChar).Value = txtaccountno.Text.ToString().Trim();
                            com.Parameters.Add("@account_name", SqlDbType.VarChar).Value = txtaccountname.Text.ToString().Trim();
                            com.Parameters.Add("@areacode", SqlDbType.Char).Value = ddlLocationToClaimCheck.SelectedValue;

                            try
                            {
                                cn.Open();
                                int t = com.ExecuteNonQuery();

                                // t is the number of rows the insert affected; zero is reported as
                                // an error.
                                if (t > 0)
                                {
                                    cMsg = "Encashment successful...please wait..";
                                    lblMsg.CssClass = "alert-success";
                                    btnConfirm.Enabled = false;
                                    btnEdit.Enabled = false;
                                    cHasInserted = true;
                                    if (t > 0)
                                    {
                                        cRefno = SMS_Controller.CreateMessage("SMS", "SendSMS", "VELRARO", txtReferenceNo.Text.ToString().Trim(), txtIDNumber.Text.ToString().Trim(), 3);
                                    }

                                    // Response.Redirect ends the response here, so the success
                                    // message is never rendered. The finally block still closes
                                    // the connection.
                                    Response.Redirect("~/home.aspx");
                                }
                                else
                                {
                                    cMsg = "An error occurred. Please try again.";
                                    bIsErr = true;
                                }

                            }
                            finally
                            {
                                com.Dispose();
                                cn.Close();
                            }
                        }
                    }
                }
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Empty; grid rows get no extra handling when they are bound.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
        {
        }

        /// <summary>
        /// Sends the member to pv.aspx.
        /// </summary>
        protected void btnViewGenealogyGraphical_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/pv.aspx");
        }
    }
}
