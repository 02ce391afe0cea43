/*
 * Runs a multi-step form for placing a package order and recording its payment, keeping its
 * working values in postback control state and Session because a new page object is built for
 * every request. The first GET fills the package, branch and payment-mode lists, loads the account
 * named by the session, and issues a reference number. The MultiView then moves from branch choice
 * (view 0) to order details and payment (view 1) to a confirmation summary (view 2). The summary's
 * submit button writes the order row. Uploading a proof image stores its path in Session, which
 * the add-payment step later requires and writes with the payment rows.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.IO;

namespace Dashboard
{
    public partial class order_package : System.Web.UI.Page
    {
        /// <summary>
        /// Read when each page object is created, so every request gets its own connection string
        /// value; each query below opens and closes its own connection with it.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Taken once per request when the page object is built, so the svrdate and trandate
        /// columns of one insert always hold the same instant.
        /// </summary>
        public DateTime dSvrDate = DateTime.Now;
        /// <summary>
        /// Message for the current request; handlers set it and then copy it into lblMsg, so an
        /// empty value clears the visible message.
        /// </summary>
        public string cMsg = "";
        public string cSessionCID = "";
        public string dDatefrom = DateTime.Now.ToShortDateString();
        public string dDateto = DateTime.Now.ToShortDateString();
        /// <summary>
        /// Starts empty on every request; the primary ID that survives postbacks lives in
        /// txtprimaryid, which Page_Load fills once.
        /// </summary>
        public string cIDNO = "";
        public string cPrimaryID = "";

        /// <summary>
        /// Scratch values that only GetBranchDetails fills from a branch row and then copies into
        /// labels; they reset to empty on each request.
        /// </summary>
        public string cAreacod = "";
        public string cFullname = "";
        public string cAreaName ="";
        public string cCountry = "";
        public string cProvince = "";
        public string cCity = "";
        public string cBrgy = "";
        public string cZipCode = "";
        public string cHubAddress = "";
        public string cHubEmail = "";
        public string cHubContactNo = "";
        /// <summary>
        /// Error flag shared within one request by ValidatePayment, btnUpload_Click and
        /// btnAddPayment_Click; btnSubmit_Click and btnvv3_Click declare their own local of the
        /// same name, which hides this field.
        /// </summary>
        public bool bIsErr = false;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first GET; postbacks keep list contents, the reference number
            // and the primary ID through control state instead of reloading them.
            if (!IsPostBack)
            {
                // Clears any proof-of-payment image left in Session by an earlier order, so
                // ValidatePayment rejects payments until a new image is uploaded.
                Session["filename"] = null;
                Session["filepath"] = null;

                // The session CID is resolved to a primary ID, and later handlers read that ID
                // back from txtprimaryid.
                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);

                // Starts the user on the branch-selection view.
                MultiView.ActiveViewIndex = 0;
                txtprimaryid.Text = cPrimaryID.ToString().Trim();

                LoadPackageList();
                // The account type dropdown's value at this point decides whether
                // GetAccountInformation copies the account's names into the form or clears them.
                GetAccountInformation(txtprimaryid.Text.ToString().Trim());
                LoadBranch();
                PopulatePaymentMode();


                // A reference number is generated only when the box is empty; because it persists
                // across postbacks, the order and all of its payments share one number until a new
                // transaction reloads the page.
                if (txtRefno.Text == "" || txtRefno.Text == null)
                {
                    txtRefno.Text = WebClass1.GetTransactionID(22);
                }
            }
        }

        #region [PREREQUISITE]
        /// <summary>
        /// Fills the payment-mode dropdown from active modes, using payid as each item's value;
        /// ValidatePayment treats the "NON" placeholder as no choice.
        /// </summary>
        protected void PopulatePaymentMode()
        {
            ddlPaymentMode.Items.Clear();
            string cSql = "SELECT paymod, payid FROM wa_paymode WHERE d_stat=1 ORDER BY paymod";

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand comm = new SqlCommand(cSql, conn);
                conn.Open(); SqlDataReader dr = comm.ExecuteReader();
                // With no active modes the dropdown is disabled and left without items, so not
                // even the placeholder is added.
                ddlPaymentMode.Enabled = dr.HasRows;
                if (dr.HasRows)
                {
                    ListItem lists1 = new ListItem();
                    lists1.Text = "Select payment mode...";
                    lists1.Value = "NON";
                    ddlPaymentMode.Items.Add(lists1);

                    while (dr.Read())
                    {
                        ListItem lists2 = new ListItem();
                        lists2.Text = dr["paymod"].ToString().Trim();
                        lists2.Value = dr["payid"].ToString().Trim();
                        ddlPaymentMode.Items.Add(lists2);
                    }
                }
                comm.Dispose();
                dr.Dispose();
                conn.Close();
            }
        }
        protected void ddllocation_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Fills the package dropdown from active packages, with pkagecod as the value that the
        /// amount lookup and the order insert use.
        /// </summary>
        protected void LoadPackageList()
        {
            ddlpackage.Items.Clear();
            string cSql = "";
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                cSql = "SELECT pkagecod, des FROM pkage WHERE stat=1 ORDER BY pkagecod";
                SqlCommand comm = new SqlCommand(cSql, conn);
                conn.Open(); SqlDataReader dr = comm.ExecuteReader();
                // The "NON" placeholder is added only when at least one package exists; with none
                // the list stays empty.
                if (dr.HasRows)
                {
                    ListItem lists = new ListItem();
                    lists.Text = "Select package...";
                    lists.Value = "NON";
                    ddlpackage.Items.Add(lists);

                    while (dr.Read())
                    {
                        ListItem list = new ListItem();
                        list.Text = dr["des"].ToString().Trim();
                        list.Value = dr["pkagecod"].ToString();
                        ddlpackage.Items.Add(list);
                    }
                    comm.Dispose();
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Choosing a real package shows its amount and reloads its inclusions; choosing the
        /// placeholder leaves the previous amount and inclusion list as they were.
        /// </summary>
        protected void ddlpackage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlpackage.SelectedValue != "NON")
            {
                // The "N" format adds group separators and two decimals, so an amount of 1500
                // shows as "1,500.00" under an en-US culture.
                lblpkageamt.Text = string.Format("{0:N}", WebClass1.GetPackageAmount(ddlpackage.SelectedValue.ToString().Trim()));
                LoadPackageInclusions(ddlpackage.SelectedValue.ToString().Trim());
            }
        }
        /// <summary>
        /// Rebuilds the inclusion list for one package code; the old items are cleared first, so
        /// inclusions from a previously chosen package never linger.
        /// </summary>
        protected void LoadPackageInclusions(string pkagecod)
        {
            ddlpackageincl.Items.Clear();
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                string cSql = "SELECT pkageid, partic FROM pkage_options WHERE pkagecod=@pkagecod and stat=1";
                SqlCommand comm = new SqlCommand(cSql, conn);
                comm.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                conn.Open(); SqlDataReader dr = comm.ExecuteReader();
                try
                {
                    if (dr.HasRows)
                    {
                        ListItem lists = new ListItem();
                        lists.Text = "Select Inclusion";
                        // "000" marks the placeholder, and both btnSubmit_Click and btnvv3_Click
                        // reject it as an inclusion choice.
                        lists.Value = "000";
                        ddlpackageincl.Items.Add(lists);

                        while (dr.Read())
                        {
                            ListItem list = new ListItem();
                            // The display text is upper-cased, and the summary view later copies
                            // this upper-cased text.
                            list.Text = dr["partic"].ToString().Trim().ToUpper();
                            list.Value = dr["pkageid"].ToString();
                            ddlpackageincl.Items.Add(list);
                        }
                    }
                }
                finally
                {
                    comm.Dispose();
                    dr.Dispose();
                    conn.Close();
                }
            }
        }
        protected void ddlpackageincl_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Repeats the checks from btnvv3_Click on the confirmation view before writing the order,
        /// and the first failing check decides the message and the focused control.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // This local hides the page-level bIsErr, so nothing set here is visible to other
            // methods.
            bool bIsErr = false;
            if (ddlpackage.SelectedValue == "NON")
            {
                bIsErr = true;
                ddlpackage.Focus();
                cMsg = "Invalid Package Selection!";
            }
            else if (ddlpackageincl.SelectedValue == "000")
            {
                bIsErr = true;
                ddlpackageincl.Focus();
                cMsg = "Invalid Package Inclusion!";
            }
            else if (txtfname.Text.Length <= 2 || txtlname.Text.Length <= 0)
            {
                // Runs when the untrimmed first name has two characters or fewer or the last name
                // is empty; for example "Al" is rejected and "Ann" is accepted.
                bIsErr = true;
                txtfname.Focus();
                cMsg = "Invalid Customer Name!";
            }
            else if (txtfname.Text != "" && txtlname.Text != "" && ddlpackage.SelectedValue != "NON" && ddlpackageincl.SelectedValue != "000" && bIsErr == false)
            {
                // Once the earlier checks have failed to match, every clause of this condition
                // holds, so this branch works as a plain else.
                cMsg = "";
                bIsErr = false;
                SaveData();
            }

            // Overwrites whatever SaveData displayed with the message it left in cMsg.
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Inserts the order header keyed by the reference number shown on the summary view, and
        /// only when no row with that number exists yet.
        /// </summary>
        protected void SaveData()
        {
            string cSql = ""; int nRec = 0; int nRecCnt = 0; string cMobileNo = null;
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                // Counts existing orders with this reference, so a second submit of the same
                // number does not insert another row.
                SqlCommand comm = new SqlCommand("SELECT count(refno) as cnt FROM member_p_order WHERE refno=@refno", conn);
                comm.Parameters.Add("@refno", SqlDbType.Char).Value = lblcrefno.Text.ToString().Trim();
                conn.Open(); Object result = comm.ExecuteScalar();
                if (result != System.DBNull.Value)
                {
                    // COUNT always yields one value, so the DBNull check only guards the
                    // conversion.
                    nRecCnt = Convert.ToInt16(result);
                }
                comm.Dispose(); conn.Close();
            }

            // When a row already exists, nothing is written, cMsg stays empty and the message
            // label is cleared.
            if (nRecCnt <= 0)
            {
                cSql = "INSERT INTO member_p_order (refno, svrdate, trandate, status, dealer_idno, soldto, fname, sname, mname, acc_type, pkagecod, pkageid, amt, areacode) VALUES (@refno, @svrdate, @trandate, @status, @dealer_idno, @soldto, @fname, @sname, @mname,  @acc_type, @pkagecod, @pkageid, @amt, @areacode)";

                using (SqlConnection conn = new SqlConnection(cnString))
                {
                    SqlCommand comm = new SqlCommand(cSql, conn);
                    comm.Parameters.Add("@refno", SqlDbType.Char).Value = lblcrefno.Text.ToString().Trim();
                    // Server and transaction date both take the request's timestamp.
                    comm.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                    comm.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                    // The smallint parameters here and for pkageid are given strings, which
                    // ADO.NET converts when the command runs; a non-numeric inclusion value fails
                    // at that point.
                    comm.Parameters.Add("@status", SqlDbType.SmallInt).Value = "0";
                    comm.Parameters.Add("@dealer_idno", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                    // The seller name is looked up from the logged-in primary ID, separately from
                    // the customer names typed into the form.
                    comm.Parameters.Add("@soldto", SqlDbType.VarChar).Value = WebClass1.GetMemberName(txtprimaryid.Text.ToString().Trim());
                    comm.Parameters.Add("@fname", SqlDbType.Char).Value = txtfname.Text.ToString().Trim();
                    comm.Parameters.Add("@sname", SqlDbType.Char).Value = txtlname.Text.ToString().Trim();
                    comm.Parameters.Add("@mname", SqlDbType.Char).Value = txtmname.Text.ToString().Trim();
                    comm.Parameters.Add("@acc_type", SqlDbType.Char).Value = ddlacctype.SelectedValue.ToString().Trim();
                    comm.Parameters.Add("@pkagecod", SqlDbType.Char).Value = ddlpackage.SelectedValue.ToString().Trim();
                    comm.Parameters.Add("@pkageid", SqlDbType.SmallInt).Value = ddlpackageincl.SelectedValue.ToString().Trim();
                    // The amount is fetched again from the package code rather than taken from the
                    // displayed label.
                    comm.Parameters.Add("@amt", SqlDbType.Decimal).Value = WebClass1.GetPackageAmount(ddlpackage.SelectedValue.ToString().Trim());
                    // The area code comes from the branch picked on the first view, whose
                    // selection survives the view changes.
                    comm.Parameters.Add("@areacode", SqlDbType.Char).Value = ddlocation.SelectedValue.ToString().Trim();

                    try
                    {
                        conn.Open();
                        nRec = comm.ExecuteNonQuery();
                    }
                    finally
                    {
                        // This block runs even when the insert throws: the form is locked and the
                        // "placed" message set, and the exception then continues upward with nRec
                        // still 0.
                        comm.Dispose();
                        conn.Close();
                        cMsg = "Your Order Package Already Placed!";
                        btnSubmit.Enabled = false;
                        btnnewtrans.Enabled = true;
                        btnvv4.Enabled = false;
                        ddlpackage.Enabled = false;
                        ddlpackageincl.Enabled = false;
                        pnl_memberinfo.Enabled = false;

                        // The SMS step runs only when the insert reports at least one affected
                        // row.
                        if (nRec > 0)
                        {
                            cMobileNo = SMS_Controller.CreateMessage("SMS", "SendSMS", "VELRARO", lblcrefno.Text.ToString().Trim(), txtprimaryid.Text.ToString().Trim(), 5);
                        }

                    }
                }
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// "NEW" clears and unlocks the name fields for a new customer; "ADD" locks them and
        /// refills them from the logged-in account.
        /// </summary>
        protected void ddlacctype_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlacctype.SelectedValue == "NEW")
            {
                txtidno.Visible = false;
                txtfname.Text = "";
                txtlname.Text = "";
                txtmname.Text = "";

                pnl_memberinfo.Enabled = true;
            }
            else if (ddlacctype.SelectedValue == "ADD")
            {
                txtidno.Visible = false;
                // The hidden ID box takes the primary ID, tying the order to the logged-in member.
                txtidno.Text = txtprimaryid.Text.ToString().Trim();

                pnl_memberinfo.Enabled = false;
                GetAccountInformation(txtprimaryid.Text.ToString().Trim());
            }
        }
        /// <summary>
        /// Loads the member's names and sets the name captions according to the account type; when
        /// no member row matches, it only sets an error message.
        /// </summary>
        protected void GetAccountInformation(string idno)
        {
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                // Rows come back in autoid order and each one overwrites the text boxes, so with
                // several matches the last row's names remain.
                SqlCommand comm = new SqlCommand("SELECT fname,sname,mname,recip FROM member_h WHERE idno=@idno ORDER BY autoid", conn);
                comm.Parameters.Add("@idno", SqlDbType.Char).Value = idno.ToString().Trim();
                conn.Open();
                SqlDataReader dr = comm.ExecuteReader();
                try
                {
                    if (!dr.HasRows)
                    {
                        cMsg = "Invalid Primaryid ID Details!";
                    }
                    else if (dr.HasRows)
                    {
                        cMsg = "";
                        while (dr.Read())
                        {
                            // Only "ADD" copies stored names; any other account type clears the
                            // boxes and shows the new-name caption.
                            if (ddlacctype.SelectedValue == "ADD")
                            {
                                lblcname.Text = "Enterpriser Name";
                                lblcnamesub.Text = "Input Enterpriser Name";
                                txtfname.Text = dr["fname"].ToString().Trim();
                                txtlname.Text = dr["sname"].ToString().Trim();
                                txtmname.Text = dr["mname"].ToString().Trim();
                            }
                            else
                            {
                                lblcname.Text = "New Enterpriser Name";
                                lblcnamesub.Text = "Input Enterpriser Name";
                                txtfname.Text = "";
                                txtlname.Text = "";
                                txtmname.Text = "";
                            }
                        }
                    }
                }
                finally
                {
                    comm.Dispose(); dr.Dispose(); conn.Close();
                }
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Redirecting to the same page starts a fresh GET, so Page_Load issues a new reference
        /// number and clears the uploaded image from Session.
        /// </summary>
        protected void btnnewtrans_Click(object sender, EventArgs e)
        {
            Response.Redirect("order_package.aspx");
        }
        /// <summary>
        /// Fills the branch dropdown from active groups, sorted by area name, with areacode as each
        /// item's value.
        /// </summary>
        protected void LoadBranch()
        {
            ddlocation.Items.Clear();
            string cSql = "";
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                cSql = "SELECT areacode,areaname FROM wa_groups WHERE stat=1 ORDER BY areaname";
                SqlCommand comm = new SqlCommand(cSql, conn);
                conn.Open(); SqlDataReader dr = comm.ExecuteReader();
                try
                {
                    {
                        // Unlike the other lists, the "NONE" placeholder is added even when no
                        // branches come back.
                        ListItem lists = new ListItem();
                        lists.Text = "Select Branch";
                        lists.Value = "NONE";
                        ddlocation.Items.Add(lists);

                        while (dr.Read())
                        {
                            ListItem list = new ListItem();
                            list.Text = dr["areaname"].ToString().Trim().ToUpper();
                            list.Value = dr["areacode"].ToString();
                            ddlocation.Items.Add(list);
                        }
                    }
                }
                finally
                {
                    comm.Dispose();
                    dr.Dispose();
                    conn.Close();
                }
            }
        }
        /// <summary>
        /// Moves on to the order view only when a real branch is chosen; with the placeholder the
        /// view stays and the message is cleared.
        /// </summary>
        protected void btnvv2_Click(object sender, EventArgs e)
        {
            if (ddlocation.SelectedValue == "NONE")
            {
                cMsg = "";
            }
            else
            {
                MultiView.ActiveViewIndex = 1;
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Validates the order view and, on success, copies the chosen values into the summary
        /// labels and shows the confirmation view.
        /// </summary>
        protected void btnvv3_Click(object sender, EventArgs e)
        {
            // A local flag that hides the page-level bIsErr, as in btnSubmit_Click.
            bool bIsErr = false;
            if (ddlpackage.SelectedValue == "NON")
            {
                bIsErr = true;
                ddlpackage.Focus();
                cMsg = "Invalid Package Selection!";
            }
            else if (ddlpackageincl.SelectedValue == "000")
            {
                bIsErr = true;
                ddlpackageincl.Focus();
                cMsg = "Invalid Package Inclusion!";
            }
            else if (txtfname.Text.Length <= 2 || txtlname.Text.Length <= 0)
            {
                bIsErr = true;
                txtfname.Focus();
                cMsg = "Invalid Customer Name!";
            }
            else if (txtfname.Text != "" && txtlname.Text != "" && ddlpackage.SelectedValue != "NON" && ddlpackageincl.SelectedValue != "000" && bIsErr == false)
            {
                cMsg = "";
                bIsErr = false;

                // Copies the reference into the summary when the label is empty or eight
                // characters or shorter; a longer reference already in the label is kept.
                if (lblcrefno.Text == "" || lblcrefno.Text == null || lblcrefno.Text.Length <= 8)
                {
                    lblcrefno.Text = txtRefno.Text.ToString().Trim();
                }
                // Joins first, middle and last names with single spaces, so an empty middle name
                // leaves a double space, as in "Ana  Cruz".
                lblcSoldTo.Text = txtfname.Text.ToString().Trim() + " " + txtmname.Text.ToString().Trim() + " " + txtlname.Text.ToString().Trim();
                lblcpackage.Text = ddlpackage.SelectedItem.Text.ToString().Trim();
                lblcInclusion.Text = ddlpackageincl.SelectedItem.Text.ToString().Trim();

                // View 2 is the confirmation view with the submit button.
                MultiView.ActiveViewIndex = 2;
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Refreshes the branch detail labels each time the branch selection changes.
        /// </summary>
        protected void ddlocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetBranchDetails(ddlocation.SelectedValue);
        }
        protected void GetBranchDetails(string areacode)
        {
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand comm = new SqlCommand("SELECT * FROM wa_groups WHERE areacode=@areacode and stat=1", conn);
                // The query is filtered by the dropdown's current value, not by the areacode
                // argument.
                comm.Parameters.Add("@areacode", SqlDbType.Char).Value = ddlocation.SelectedValue;
                conn.Open();
                SqlDataReader dr = comm.ExecuteReader();
                // Each row overwrites the fields, so the last matching row wins; with no match,
                // such as the "NONE" placeholder, the fields keep their empty defaults and the
                // labels go blank.
                while (dr.Read())
                {
                    cFullname = dr["owner"].ToString().Trim();
                    cAreacod = dr["areacode"].ToString().Trim();
                    cCountry = dr["country"].ToString().Trim();
                    cProvince = dr["province"].ToString().Trim();
                    cCity = dr["city"].ToString().Trim();
                    cZipCode = dr["zipcode"].ToString().Trim();
                    cAreaName = dr["areaname"].ToString().Trim();
                    cHubAddress = dr["title1"].ToString().Trim();
                    cHubEmail = dr["email"].ToString().Trim();
                    cHubContactNo = dr["conno"].ToString().Trim();
                }
                comm.Dispose(); dr.Dispose(); conn.Close();
            }
            // The first group of labels belongs to the branch view and the lblc labels to the
            // confirmation view, so one lookup fills both.
            lblcountry.Text = cCountry;
            lblprovince.Text = cProvince;
            lblcity.Text = cCity;
            // cBrgy is never read from the row, so both Brgy labels receive its initial empty
            // value.
            lblbrgy.Text = cBrgy;
            lbladdress.Text = cHubAddress;
            lblemail.Text = cHubEmail;
            lblconno.Text = cHubContactNo;

            // The summary branch name is the dropdown's upper-cased display text.
            lblcBranch.Text = ddlocation.SelectedItem.Text;
            lblcCountry.Text = cCountry;
            lblcProvince.Text = cProvince;
            lblcCity.Text = cCity;
            lblcBrgy.Text = cBrgy;
            lblcAddress.Text = cHubAddress;
            lblcEmail.Text = cHubEmail;
            lblcContactNo.Text = cHubContactNo;
        }
        /// <summary>
        /// Returns to branch selection; values already entered stay in their controls.
        /// </summary>
        protected void btnback_Click(object sender, EventArgs e)
        {
            MultiView.ActiveViewIndex = 0;
        }

        /// <summary>
        /// Returns from the confirmation view to the order and payment view.
        /// </summary>
        protected void btnvv4_Click(object sender, EventArgs e)
        {
            MultiView.ActiveViewIndex = 1;
        }

        protected void ddlPaymentMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlPaymentMode.SelectedValue != "")
            {
            }
        }
        /// <summary>
        /// Saves the uploaded proof image under a newly generated name and records its name and
        /// full path in Session for ValidatePayment and btnAddPayment_Click.
        /// </summary>
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // Every click makes a new name ending in ".jpg", whatever the uploaded file's type, so
            // a new upload leaves the earlier file on disk and replaces only the Session entry.
            string images = WebClass1.GetTransactionID(26) + ".jpg";
            string path = Server.MapPath(WebClass1.GetSystemPath(103));
            // No separator is added between folder and name, so the mapped folder path must end
            // with one for the file to land inside it.
            string filepath = path + Path.GetFileName(images);

            // Creates the folder before validation runs; the call does nothing when the folder
            // already exists.
            Directory.CreateDirectory(path);
            if (ddlPaymentMode.SelectedValue == "NON")
            {
                bIsErr = true;
                ddlPaymentMode.Focus();
                cMsg = "Invalid Payment Mode!";
            }
            else if (string.IsNullOrEmpty(FileUpload.FileName))
            {
                bIsErr = true;
                Session["filename"] = null;
                Session["filepath"] = null;
                cMsg = "Please Select Image to Upload!";
            }
            else if (bIsErr == false)
            {
                // On a fresh request the bIsErr field is false, so this branch runs whenever a
                // payment mode and a file are both given.
                FileUpload.SaveAs(path + Path.GetFileName(images));
                Session["filename"] = images.ToString().Trim();
                Session["filepath"] = filepath.ToString().Trim();
                // The preview URL is built separately from the GetSystemPath folder, so the two
                // must refer to the same location for the preview to show the saved file.
                img_payment.ImageUrl = "~/images/payments/" + images;
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Records one payment for the current reference number: it validates, skips a mode already
        /// used for this reference, then writes a tmp_or_details row and, if that succeeds, a
        /// member_order_payment row.
        /// </summary>
        protected void btnAddPayment_Click(object sender, EventArgs e)
        {
            var nRecCnt = 0;
            // ValidatePayment sets the page-level bIsErr and the message label, so an invalid
            // entry ends the handler here with its message already shown.
            ValidatePayment(); 
            if (bIsErr)
            {
                return;
            }

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                // Only one payment per mode per reference is accepted; a repeat finds a count
                // above zero and saves nothing, with an empty message.
                SqlCommand comm = new SqlCommand("SELECT count(orno) as cnt FROM tmp_or_details WHERE orno=@orno and payid=@payid", conn);
                 comm.Parameters.Add("@orno", SqlDbType.Char).Value = txtRefno.Text.ToString().Trim();
                // The "NON" placeholder was already rejected, so the selected value here is a
                // payid from wa_paymode.
                comm.Parameters.Add("@payid", SqlDbType.SmallInt).Value = Convert.ToInt16(ddlPaymentMode.SelectedValue);
                try
                {
                    conn.Open(); Object result = comm.ExecuteScalar();
                    if (result != System.DBNull.Value)
                    {
                        nRecCnt = Convert.ToInt16(result);
                    }
                }
                finally
                {
                    comm.Dispose(); conn.Close();
                }
            }
            if (nRecCnt <= 0 && bIsErr==false)
            {
                var nRec = 0;
                using (SqlConnection conn = new SqlConnection(cnString))
                {

                    // The two inserts run on separate connections with no shared transaction, and
                    // the second runs only after the first reports an affected row.
                    SqlCommand comm = new SqlCommand("INSERT INTO tmp_or_details (orno,payrefno,payid,paycode,filepath,amt)  VALUES (@orno,@payrefno,@payid,@paycode,@filepath,@amt)", conn);
                    comm.Parameters.Add("@orno", SqlDbType.Char).Value = txtRefno.Text.ToString().Trim();
                    comm.Parameters.Add("@payrefno", SqlDbType.Char).Value = txtTranno.Text.ToString().Trim();
                    comm.Parameters.Add("@payid", SqlDbType.SmallInt).Value = Convert.ToInt16(ddlPaymentMode.SelectedValue);
                    comm.Parameters.Add("@paycode", SqlDbType.VarChar).Value = ddlPaymentMode.SelectedItem.Text.ToString().Trim();
                    comm.Parameters.Add("@amt", SqlDbType.Decimal).Value = Convert.ToDecimal(txtAmount.Text);
                    // The path stored by btnUpload_Click; ValidatePayment has already confirmed
                    // that it is present in Session.
                    comm.Parameters.Add("@filepath", SqlDbType.VarChar).Value = Session["filepath"].ToString().Trim();

                    try
                    {
                        conn.Open();
                        nRec = comm.ExecuteNonQuery();
                    }
                    finally
                    {
                        comm.Dispose();
                        conn.Close();
                        // bIsErr cannot have changed since the check at the top, so this depends
                        // only on the first insert's row count.
                        if (nRec > 0 && bIsErr == false)
                        {
                            using (SqlConnection conn2 = new SqlConnection(cnString))
                            {
                                SqlCommand comm2 = new SqlCommand("INSERT INTO member_order_payment (refno, payid, tranno, filepath, amt)  VALUES (@refno, @payid, @tranno, @filepath, @amt)", conn2);
                                comm2.Parameters.Add("@refno", SqlDbType.Char).Value = txtRefno.Text.ToString().Trim();
                                comm2.Parameters.Add("@payid", SqlDbType.SmallInt).Value = Convert.ToInt16(ddlPaymentMode.SelectedValue);
                                comm2.Parameters.Add("@tranno", SqlDbType.Char).Value = txtTranno.Text.ToString().Trim();
                                comm2.Parameters.Add("@amt", SqlDbType.Decimal).Value = Convert.ToDecimal(txtAmount.Text);
                                comm2.Parameters.Add("@filepath", SqlDbType.VarChar).Value = Session["filepath"].ToString().Trim();
                                try
                                {
                                    conn2.Open();
                                    comm2.ExecuteNonQuery();
                                }
                                finally
                                {
                                    comm2.Dispose();
                                    conn2.Close();
                                    // Set in a finally block, so it is assigned even when the
                                    // second insert throws; the exception then skips the label
                                    // update below.
                                    cMsg = "Payment Successfuly Saved!";

                                }
                            }
                        }
                    }
                }
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Checks the payment inputs in a fixed order and stops at the first failure, setting
        /// bIsErr, focus and the message; it sets bIsErr to false only when every check passes.
        /// </summary>
        protected void ValidatePayment()
        {
            decimal nPkgAmt; 
            
            // Looks up the price of the package currently selected on the order view, which
            // becomes the minimum payment.
            nPkgAmt = WebClass1.GetPackageAmount(ddlpackage.SelectedValue.ToString().Trim());

            // Order of checks: payment mode, uploaded proof in Session, transaction number and
            // amount, then enough money to cover the package.
            if (ddlPaymentMode.SelectedValue == "NON")
            {
                bIsErr = true;
                ddlPaymentMode.Focus();
                cMsg = "Invalid payment method!";
            }
            else if (Session["filename"] == null || Session["filepath"] == null)
            {
                bIsErr = true;
                FileUpload.Focus();
                cMsg = "Invalid payment proof!";
            }
            else if (txtTranno.Text.Length <= 5 || txtTranno.Text == null || !decimal.TryParse(txtAmount.Text, out decimal nAmount) || nAmount <= 0)
            {
                // The transaction number needs at least six characters ("12345" fails), and the
                // amount must parse as a decimal greater than zero.
                bIsErr = true;
                txtTranno.Focus();
                cMsg = "Invalid Transaction Number or Amount!";
            }
            else if (nPkgAmt > Convert.ToDecimal(txtAmount.Text))
            {
                // Payment must be at least the package price; with a price of 1500, 1499.99 is
                // rejected while 1500 or 2000 passes.
                bIsErr = true;
                txtAmount.Focus();
                cMsg = "insufficient payment. Check your payment amount!";
            }
            else
            {
                // Clears the flag only when every check passes, so a later handler in the same
                // request sees the result of this run.
                bIsErr = false;
            }
            lblMsg.Text = cMsg;
        }
        #endregion
    }
}
