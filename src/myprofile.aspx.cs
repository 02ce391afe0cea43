/*
 * Runs a member's self-service profile page. On the first load it fills the lookup drop-downs,
 * gets the signed-in member's id through WebClass1, and binds that member's personal data, bank
 * accounts and identification cards from SQL Server. Postbacks then update personal data or the
 * password, or add a bank account or ID card. The lookup lists must be filled before
 * GetMemberInformation sets their SelectedValue, so Page_Load and GetSessionID load them first.
 * Adding a bank account or card takes two steps: an upload handler saves the image and leaves its
 * paths in Session, and the add handler reads those keys when it inserts the row, after which a
 * redirect reloads the page. Handlers share the cMsg and bIsErr fields for their outcome, and
 * those that report a result write cMsg into their own section's label.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Dashboard
{
    public partial class myprofile : System.Web.UI.Page
    {
        /// <summary>
        /// Set when the page object is built, so once per request. It becomes the svrdate value of
        /// every bank and ID row inserted here.
        /// </summary>
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Message buffer shared by the handlers and loaders. Whichever method writes it last
        /// before a label is assigned decides what the user sees, and the two grid loaders reset it
        /// to empty when the member has no rows.
        /// </summary>
        public string cMsg = "";
        /// <summary>
        /// Starts false on every request because the page object is new each time. Validation
        /// branches set it, and btnaddbank_Click and SaveBankDetails go on only while it stays
        /// false.
        /// </summary>
        public bool bIsErr = false;
        public string cSessionCID = "";
        public string cFname = "", cSname = "", cFullname = "";
        public string cIDNo = "";
        /// <summary>
        /// Holds the server date until GetMemberInformation parses the stored birth date into it.
        /// </summary>
        public DateTime cBdate = WebClass1.GetSeverDate();

        /// <summary>
        /// Prefix joined to the saved bank image name to form the img_front_fullpath session value,
        /// which SaveBankDetails stores as the account's filepath.
        /// </summary>
        public string fullpath_storage = "https://login.portal.example/images/member_atm/";
        public string fullpath_idstorage = "https://login.portal.example/images/member_cardid/";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on a GET, which includes the fresh request after the redirect that follows
            // a successful bank or ID insert. Postbacks skip this block and keep control state
            // through view state.
            if (!IsPostBack)
            {
                // Must come before GetSessionID, because the member lookup selects the stored
                // mobile country code and the DropDownList setter throws when no item holds that
                // value.
                LoadCountryMobileCode();
                GetSessionID();
                // Clearing the upload keys here means an image uploaded before a reload cannot be
                // attached to a later bank account or card; each add needs a new upload.
                Session["img_front"] = null;
                Session["img_back"] = null;
                Session["img_passbook"] = null;
                Session["img_idcfront"] = null;
                Session["img_idcback"] = null;
                Session["img_front_fullpath"] = null;
                Session["img_idcfront_fullpath"] = null;

                Session["temp_filepath_front"] = null;
                Session["temp_filepath_back"] = null;
                Session["temp_idcfilepath_front"] = null;
                Session["temp_idcfilepath_back"] = null;
                // Stays off until ddlbanklist_SelectedIndexChanged sees a real bank chosen, or
                // until btnaddbank_Click passes its checks.
                btnaddbank.Enabled = false;
            }
        }

        /// <summary>
        /// Builds the mobile country code list from the country table. A row ("Spain", "34") gives
        /// the text "SPAIN - 34" and the value "34".
        /// </summary>
        protected void LoadCountryMobileCode()
        {
            dllCountryCode.Items.Clear();
            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT country, country_code FROM country", con);
                con.Open();
                SqlDataReader myreader = cmd.ExecuteReader();
                try
                {
                    if (myreader.HasRows)
                    {
                        while (myreader.Read())
                        {
                            ListItem myitem = new ListItem();
                            myitem.Text = myreader["country"].ToString().ToUpper().Trim() + " - " + myreader["country_code"].ToString().Trim();
                            myitem.Value = myreader["country_code"].ToString();
                            dllCountryCode.Items.Add(myitem);
                        }
                    }
                }
                finally
                {
                    // The finally block runs even if reading fails. The default selection is
                    // applied only when the table returned rows, and the DropDownList setter then
                    // requires an item with value "63" or it throws.
                    if (myreader.HasRows)
                    {
                        dllCountryCode.SelectedValue = "63";
                    }
                    cmd.Dispose();
                    myreader.Dispose();
                    con.Close();
                }
            }
        }

        /// <summary>
        /// Order matters here: nationality items must exist before GetMemberInformation selects
        /// one, and the bank and ID lookups are filled before the member's saved accounts and cards
        /// are bound into the grids.
        /// </summary>
        protected void GetSessionID()
        {
            LoadNationality();

            cSessionCID = WebClass1.GetSessionCID();
            // The member id comes from WebClass1, not from form input. It is shown in the
            // read-only txtprimaryid label, which every later query in this class uses as its key.
            cIDNo = WebClass1.GetSessionIDNo(cSessionCID);
            txtprimaryid.Text = cIDNo.ToString().Trim();
            GetMemberInformation(txtprimaryid.Text.ToString().Trim());
            LoadBankList();
            LoadValidID();

            if (txtprimaryid.Text != null)
            {
                GetMemberBankList(txtprimaryid.Text.ToString().Trim());
                GetMemberIdentificationID(txtprimaryid.Text.ToString().Trim());
            }
        }

        /// <summary>
        /// Loads active ID types ordered by idcode. A "Select ID" item with value "0" goes first,
        /// but only when rows exist, and ddlidlist_SelectedIndexChanged and
        /// btn_idcfrontupload_Click treat "0" as no choice. An empty table leaves the list with no
        /// items at all.
        /// </summary>
        protected void LoadValidID()
        {
            ddlidlist.Items.Clear();
            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT idcode, iddetails FROM id_list WHERE stat=1 ORDER BY idcode", con);
                con.Open();
                SqlDataReader myreader = cmd.ExecuteReader();

                if (myreader.HasRows)
                {
                    ListItem myitem2 = new ListItem();
                    myitem2.Text = "Select ID";
                    myitem2.Value = "0";
                    ddlidlist.Items.Add(myitem2);

                    while (myreader.Read())
                    {
                        ListItem myitem = new ListItem();
                        myitem.Text = myreader["iddetails"].ToString();
                        myitem.Value = myreader["idcode"].ToString();
                        ddlidlist.Items.Add(myitem);
                    }
                }
                cmd.Dispose();
                myreader.Dispose();
                con.Close();
            }
        }

        /// <summary>
        /// Follows the same pattern for active banks ordered by name. The "0" placeholder is the
        /// value that ddlbanklist_SelectedIndexChanged, btnaddbank_Click and btn_uploadfront_Click
        /// test against.
        /// </summary>
        protected void LoadBankList()
        {
            ddlbanklist.Items.Clear();
            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT bankid, bank_name FROM banks WHERE d_stat=1 ORDER BY bank_name", con);
                con.Open();
                SqlDataReader myreader = cmd.ExecuteReader();

                if (myreader.HasRows)
                {
                    ListItem myitem2 = new ListItem();
                    myitem2.Text = "Select Bank";
                    myitem2.Value = "0";
                    ddlbanklist.Items.Add(myitem2);

                    while (myreader.Read())
                    {
                        ListItem myitem = new ListItem();
                        myitem.Text = myreader["bank_name"].ToString();
                        myitem.Value = myreader["bankid"].ToString();
                        ddlbanklist.Items.Add(myitem);
                    }
                }
                cmd.Dispose();
                myreader.Dispose();
                con.Close();
            }
        }

        /// <summary>
        /// Fills the gender list from active member_gender rows without a placeholder, so the first
        /// row by id becomes the default selection.
        /// </summary>
        protected void LoadGender()
        {
            ddlgender.Items.Clear();
            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT id, [desc] FROM member_gender WHERE stat=1 ORDER BY id", con);
                con.Open();
                SqlDataReader myreader = cmd.ExecuteReader();

                if (myreader.HasRows)
                {
                    while (myreader.Read())
                    {
                        ListItem myitem = new ListItem();
                        myitem.Text = myreader["desc"].ToString();
                        myitem.Value = myreader["id"].ToString();
                        ddlgender.Items.Add(myitem);
                    }
                }
                cmd.Dispose();
                myreader.Dispose();
                con.Close();
            }
        }

        /// <summary>
        /// Fills ddlnationality the way LoadNationality does but without the empty placeholder, so
        /// the first nationality by autoid is selected by default.
        /// </summary>
        protected void LoadCountry()
        {
            ddlnationality.Items.Clear();
            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT autoid, country, nationality FROM nationality WHERE stat=1 ORDER BY autoid", con);
                con.Open();
                SqlDataReader myreader = cmd.ExecuteReader();

                if (myreader.HasRows)
                {
                    while (myreader.Read())
                    {
                        ListItem myitem = new ListItem();
                        myitem.Text = myreader["nationality"].ToString();
                        myitem.Value = myreader["autoid"].ToString();
                        ddlnationality.Items.Add(myitem);
                    }
                }
                cmd.Dispose();
                myreader.Dispose();
                con.Close();
            }
        }

        /// <summary>
        /// The placeholder here has the value "" rather than "0". A NULL or empty stored
        /// nationality therefore selects the placeholder when GetMemberInformation assigns it.
        /// </summary>
        protected void LoadNationality()
        {
            ddlnationality.Items.Clear();
            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT autoid, country, nationality FROM nationality WHERE stat=1 ORDER BY autoid", con);
                con.Open();
                SqlDataReader myreader = cmd.ExecuteReader();

                if (myreader.HasRows)
                {
                    ListItem myitem2 = new ListItem();
                    myitem2.Text = "Select Nationality";
                    myitem2.Value = "";
                    ddlnationality.Items.Add(myitem2);

                    while (myreader.Read())
                    {
                        ListItem myitem = new ListItem();
                        myitem.Text = myreader["nationality"].ToString();
                        myitem.Value = myreader["autoid"].ToString();
                        ddlnationality.Items.Add(myitem);
                    }
                }
                cmd.Dispose();
                myreader.Dispose();
                con.Close();
            }
        }

        /// <summary>
        /// Reads one member by joining member_h, member_o and web_users on idno, copies the values
        /// into the personal section, and decides which panels are editable. The result reaches
        /// callers only through the controls, cMsg and cBdate.
        /// </summary>
        protected void GetMemberInformation(string primaryid)
        {
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("select a.primaryid, a.bdate, b.nationality, b.cstat, a.recip, a.pkagecod, b.sex, b.mobile_countrycode, b.mobileno, b.emailadd, b.tinno, b.homadd, b.contactno_emerg, b.contactper_emerg, c.usrname from member_h a, member_o b, web_users c where a.idno = b.idno and a.idno = c.idno and a.idno=@primaryid", conn);
                // The id is sent as a char parameter, so the value is not placed into the SQL
                // text.
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = primaryid;

                conn.Open();
                SqlDataReader myreader = cmd.ExecuteReader();
                if (myreader.HasRows)
                {
                    try
                    {
                        // If the join yields several rows, each one overwrites the controls, so
                        // the last row read wins.
                        while (myreader.Read())
                        {
                            txtrecip.Text = myreader["recip"].ToString().Trim();
                            txtpackage.Text = WebClass1.GetPackageName(myreader["pkagecod"].ToString().Trim());
                            // Each SelectedValue assignment throws ArgumentOutOfRangeException
                            // when the stored code has no matching item. The lists must therefore
                            // be loaded already and must contain every stored value.
                            ddlnationality.SelectedValue = myreader["nationality"].ToString().Trim();
                            dllCountryCode.SelectedValue = myreader["mobile_countrycode"].ToString().Trim();
                            txtmobileno.Text = myreader["mobileno"].ToString().Trim();
                            // A NULL bdate reads as an empty string, which Convert.ToDateTime
                            // rejects with a FormatException. Both the parse and ToShortDateString
                            // follow the server's current culture.
                            cBdate = Convert.ToDateTime(myreader["bdate"].ToString().Trim());
                            txtbdate.Text = cBdate.ToShortDateString().Trim();
                            txtemailadd.Text = myreader["emailadd"].ToString().Trim();
                            txtaddress.Text = myreader["homadd"].ToString().Trim();
                            txtemcontactperson.Text = myreader["contactper_emerg"].ToString().Trim();
                            txtemmobileno.Text = myreader["contactno_emerg"].ToString().Trim();
                            ddlgender.SelectedValue = myreader["sex"].ToString().Trim();
                            ddlcivilstat.SelectedValue = myreader["cstat"].ToString().Trim();
                            txtusername.Text = myreader["usrname"].ToString().Trim();

                            // The identification panel opens only when the stored row, not the
                            // form, has email, mobile, a birth date other than 1 January 1900,
                            // both emergency fields and a home address.
                            if (myreader["emailadd"].ToString() != "" &&
                                myreader["mobileno"].ToString() != "" &&
                                cBdate.Date != new DateTime(1900, 1, 1) &&
                                myreader["contactper_emerg"].ToString() != "" &&
                                myreader["contactno_emerg"].ToString() != "" &&
                                myreader["homadd"].ToString() != "")
                            {
                                cMsg = "";
                                pnl_identification.Enabled = true;
                            }
                            else
                            {
                                cMsg = "";
                                pnl_identification.Enabled = false;
                            }
                        }
                    }
                    finally
                    {
                        cmd.Dispose();
                        myreader.Dispose();
                        conn.Close();
                    }
                }
                else if (!myreader.HasRows)
                {
                    // With no matching member the controls keep their earlier values and only cMsg
                    // records the failure. The label that shows it is set by whichever method next
                    // writes cMsg out.
                    cmd.Dispose();
                    myreader.Dispose();
                    conn.Close();
                    cMsg = "Invalid Primary ID!";
                }
            }
            // Locks the personal panel once the profile is complete. The birth date test compares
            // text, so it matches only when the culture's short date shows 1 January 1900 as
            // "01/01/1900". The mobile number needs at least 9 characters: "912345678" passes,
            // while "91234567" leaves the panel editable.
            if (ddlgender.SelectedValue != "0" && ddlcivilstat.SelectedValue != "0" && txtbdate.Text != "01/01/1900" && txtmobileno.Text.Length >= 9 && txtemailadd.Text != "" && txtemcontactperson.Text != "" && txtemmobileno.Text != "" && txtaddress.Text != "")
            {
                pnl_personalinfo.Enabled = false;
            }
            else
            {
                pnl_personalinfo.Enabled = true;
            }
        }

        protected void GetMemberBankDetails(string idno)
        {
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, focusing that
        /// control. Only when every check passes does UpdateInformation run, and the handler
        /// returns early because UpdateInformation writes lblpfMsg itself.
        /// </summary>
        protected void btnUpdateProfile_Click(object sender, EventArgs e)
        {
            bIsErr = false;
            if (txtmobileno.Text.Length <= 0)
            {
                bIsErr = true;
                txtmobileno.Focus();
                cMsg = "Invalid Mobile Number!";
            }
            else if (txtemailadd.Text.Length <= 0)
            {
                bIsErr = true;
                txtemailadd.Focus();
                cMsg = "Invalid Email Address!";
            }
            else if (txtaddress.Text.Length <= 0)
            {
                bIsErr = true;
                txtaddress.Focus();
                cMsg = "Invalid Home Address";
            }
            else if (txtemmobileno.Text.Length <= 0)
            {
                bIsErr = true;
                txtemmobileno.Focus();
                cMsg = "Invalid Contact Person Mobile Number!";
            }
            else if (txtemcontactperson.Text.Length <= 0)
            {
                bIsErr = true;
                txtemcontactperson.Focus();
                cMsg = "Invalid Contact Person Details!";
            }
            else if (ddlgender.SelectedValue == "0")
            {
                bIsErr = true;
                ddlgender.Focus();
                cMsg = "Invalid Gender!";
            }
            else if (txtbdate.Text == "01/01/1900" || !DateTime.TryParse(txtbdate.Text, out _))
            {
                // Text that DateTime.TryParse rejects under the current culture, or the exact text
                // "01/01/1900", is refused. The parsed value is thrown away, and UpdateInformation
                // sends the raw text.
                bIsErr = true;
                txtbdate.Focus();
                cMsg = "Invalid Birth Date!";
            }
            else if (!bIsErr)
            {
                UpdateInformation();
                return;
            }
            lblpfMsg.Text = cMsg;
        }

        /// <summary>
        /// Writes the form in two statements: the birth date to member_h, then contact data to
        /// member_o. Each runs on its own connection outside any transaction, so if the second
        /// throws, the first stays applied.
        /// </summary>
        protected void UpdateInformation()
        {
            try {
                using (SqlConnection conn = new SqlConnection(cnString))
                {
                    int iUpdated = 0;
                    SqlCommand cmd = new SqlCommand("UPDATE member_h SET bdate=@bdate WHERE idno=@primaryid", conn);
                    cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                    // The date is passed as text, and ADO.NET converts it to SmallDateTime when
                    // the command runs. Text that does not convert makes ExecuteNonQuery throw.
                    cmd.Parameters.Add("@bdate", SqlDbType.SmallDateTime).Value = txtbdate.Text.ToString().Trim();
                    try
                    {
                        conn.Open();
                        iUpdated = cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd.Dispose();
                        conn.Close();
                    }

                    // Zero rows means no member_h row had this idno. The message set here lasts
                    // only until the member_o result below overwrites both its colour and its
                    // text.
                    if (iUpdated > 0)
                    {
                        lblpfMsg.ForeColor = Color.Green;
                        cMsg = "Profile update successful...";
                        bIsErr = false;
                        txtmobileno.Focus();
                    }
                    else
                    {
                        lblpfMsg.ForeColor = Color.Red;
                        cMsg = "Update error, please try again.";
                        bIsErr = true;
                        txtmobileno.Focus();
                    }
                }

                using (SqlConnection conn = new SqlConnection(cnString))
                {
                    int iUpdated = 0;

                    SqlCommand cmd = new SqlCommand("UPDATE member_o SET mobile_countrycode=@mobile_countrycode, mobileno=@mobileno, emailadd=@emailadd, homadd=@homadd, nationality=@nationality, cstat=@cstat, contactno_emerg=@contactno_emerg, contactper_emerg=@contactper_emerg WHERE idno=@primaryid", conn);
                    cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                    cmd.Parameters.Add("@mobile_countrycode", SqlDbType.Char).Value = dllCountryCode.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@mobileno", SqlDbType.Char).Value = txtmobileno.Text.ToString().Trim();
                    cmd.Parameters.Add("@emailadd", SqlDbType.Char).Value = txtemailadd.Text.ToString().Trim();
                    cmd.Parameters.Add("@homadd", SqlDbType.VarChar).Value = txtaddress.Text.ToString().Trim();
                    // Nationality and civil status are strings converted to SmallInt when the
                    // command runs. A value that cannot convert, such as the nationality
                    // placeholder's empty value, makes the member_o update throw.
                    cmd.Parameters.Add("@nationality", SqlDbType.SmallInt).Value = ddlnationality.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@cstat", SqlDbType.SmallInt).Value = ddlcivilstat.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@contactper_emerg", SqlDbType.VarChar).Value = txtemcontactperson.Text.ToString().Trim();
                    cmd.Parameters.Add("@contactno_emerg", SqlDbType.VarChar).Value = txtemmobileno.Text.ToString().Trim();
                    try
                    {
                        conn.Open();
                        iUpdated = cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd.Dispose();
                        conn.Close();
                    }
                    if (iUpdated > 0)
                    {
                        lblpfMsg.ForeColor = Color.Green;
                        cMsg = "Profile update successful...";
                        bIsErr = false;
                        txtmobileno.Focus();
                    }
                    else
                    {
                        lblpfMsg.ForeColor = Color.Red;
                        cMsg = "Update error, please try again.";
                        bIsErr = true;
                        txtmobileno.Focus();
                    }
                }
            }
            finally {
                // Runs even when an update throws: the label gets the last message, and
                // GetMemberInformation reloads the stored values and recomputes which panels are
                // enabled. With no catch, any exception still propagates afterwards.
                txtmobileno.Focus();
                lblpfMsg.Text = cMsg;
                GetMemberInformation(txtprimaryid.Text.ToString().Trim());
            }
        }

        /// <summary>
        /// Requires old, new and confirmation to be non-empty, then requires new to equal the
        /// confirmation. Only then does UpdatePassword run, with cMsg cleared first so its own
        /// outcome is the message shown.
        /// </summary>
        protected void btnupdatepassword_Click(object sender, EventArgs e)
        {
            if (txtoldpassword.Text.Length <= 0)
            {
                lblpwMsg.ForeColor = Color.Red;
                cMsg = "Invalid Password!";
                txtoldpassword.Focus();
            }
            else if (txtnewpassword.Text.Length <= 0)
            {
                lblpwMsg.ForeColor = Color.Red;
                cMsg = "Invalid New Password!";
                txtnewpassword.Focus();
            }
            else if (txtconfirmpassword.Text.Length <= 0)
            {
                lblpwMsg.ForeColor = Color.Red;
                cMsg = "Invalid Confirmation Password!";
                txtconfirmpassword.Focus();
            }
            else if (txtnewpassword.Text != txtconfirmpassword.Text)
            {
                lblpwMsg.ForeColor = Color.Red;
                cMsg = "Password not Match!";
                txtnewpassword.Focus();
            }
            else if (txtnewpassword.Text == txtconfirmpassword.Text)
            {
                cMsg = "";
                lblpwMsg.ForeColor = Color.Green;
                UpdatePassword();
            }
            // On the path that called UpdatePassword, this writes the same cMsg that
            // UpdatePassword already put in the label.
            lblpwMsg.Text = cMsg;
        }

        /// <summary>
        /// Checks the old password by looking for a web_users row with the given user name and the
        /// coded form of the old password, then changes it. In this method both passwords pass
        /// through WebClass1.StringToCodedValue before they reach the database.
        /// </summary>
        protected void UpdatePassword()
        {
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                string old_pword = "";
                old_pword = WebClass1.StringToCodedValue(txtoldpassword.Text.Trim());
                SqlCommand cmd = new SqlCommand("select * from web_users where usrname=@usrname and codedpword=@old_codedpword", conn);
                cmd.Parameters.Add("@usrname", SqlDbType.Char).Value = txtusername.Text.ToString().Trim();
                cmd.Parameters.Add("@old_codedpword", SqlDbType.VarChar).Value = old_pword;

                conn.Open();
                SqlDataReader myreader = cmd.ExecuteReader();
                // No match means the user name or the old password is wrong. The message does not
                // say which, and no update is tried.
                if (!myreader.HasRows)
                {
                    cMsg = "Invalid user name/password";
                    bIsErr = true;
                }
                else
                {
                    // A second connection is needed because the first still has myreader open, and
                    // a SqlConnection cannot run another command while one of its readers is open
                    // unless multiple active result sets are enabled.
                    using (SqlConnection conn2 = new SqlConnection(cnString))
                    {
                        int iUpdated = 0;
                        string new_pword = "";
                        new_pword = WebClass1.StringToCodedValue(txtnewpassword.Text.Trim());

                        // The update repeats the old-password condition. If the stored password
                        // changed between the check and this statement, no row matches and the
                        // error branch runs.
                        SqlCommand cmd2 = new SqlCommand("update web_users set codedpword=@new_codedpword where usrname=@usrname and codedpword=@old_codedpword", conn2);
                        cmd2.Parameters.Add("@new_codedpword", SqlDbType.Char).Value = new_pword;
                        cmd2.Parameters.Add("@usrname", SqlDbType.VarChar).Value = txtusername.Text.ToString().Trim();
                        cmd2.Parameters.Add("@old_codedpword", SqlDbType.Char).Value = WebClass1.StringToCodedValue(txtoldpassword.Text.Trim());
                        try
                        {
                            conn2.Open();
                            iUpdated = cmd2.ExecuteNonQuery();
                        }
                        finally
                        {
                            cmd2.Dispose();
                            conn2.Close();
                        }

                        if (iUpdated > 0)
                        {
                            lblpwMsg.ForeColor = Color.Green;
                            cMsg = "Change password successful...";
                            bIsErr = false;
                            txtnewpassword.Text = "";
                            txtoldpassword.Text = "";
                            txtconfirmpassword.Text = "";
                            txtoldpassword.Focus();
                        }
                        else
                        {
                            lblpwMsg.ForeColor = Color.Red;
                            cMsg = "Update error, please try again.";
                            bIsErr = true;
                            txtoldpassword.Focus();
                        }
                    }
                }
                // The reader and the first connection are closed only after the nested update,
                // since the reader stays open across it.
                cmd.Dispose();
                myreader.Dispose();
                conn.Close();
            }
            txtoldpassword.Focus();
            lblpwMsg.Text = cMsg;
            txtoldpassword.Focus();
        }

        /// <summary>
        /// Reacts to a bank choice. The placeholder "0" empties the account fields, hides the image
        /// panel and disables the add button. A real bank enables the add button and shows the
        /// image panel for bank type 1, hides it for type 2, and leaves it as it was for any other
        /// type.
        /// </summary>
        protected void ddlbanklist_SelectedIndexChanged(object sender, EventArgs e)
        {
            int bankType = 0;
            // GetBankType runs before the placeholder test. Convert.ToInt16 accepts "0" but throws
            // on text that is not a 16-bit integer, for example "40000".
            bankType = WebClass1.GetBankType(Convert.ToInt16(ddlbanklist.SelectedValue.ToString().Trim()));

            if (ddlbanklist.SelectedValue == "0")
            {
                txtaccountno.Text = "";
                txtaccountname.Text = "";
                txtaccountno.Focus();
                pnl_bank_image.Visible = false;
                pnl_bank_image.Enabled = false;
                btnaddbank.Enabled = false;
                return;
            }
            else
            {
                if (bankType == 1)
                {
                    pnl_bank_image.Visible = true;
                    pnl_bank_image.Enabled = true;
                    txtaccountno.Focus();
                }
                else if (bankType == 2)
                {
                    pnl_bank_image.Visible = false;
                    pnl_bank_image.Enabled = false;
                    txtaccountno.Focus();
                }
                btnaddbank.Enabled = true;
            }
        }
        
        /// <summary>
        /// Validates the bank form in order and sets bIsErr on the first failure. For bank type 1,
        /// an earlier btn_uploadfront_Click must have stored temp_filepath_front in Session, or the
        /// add is refused.
        /// </summary>
        protected void btnaddbank_Click(object sender, EventArgs e)
        {
            int bankType = 0;
            bankType = WebClass1.GetBankType(Convert.ToInt16(ddlbanklist.SelectedValue.ToString().Trim()));

            if (ddlbanklist.SelectedValue == "0")
            {
                // Every failure branch also disables btnaddbank. Only a later bank selection or a
                // passing run of these checks enables it again.
                bIsErr = true;
                cMsg = "Invalid Bank Selection!";
                ddlbanklist.Focus();
                btnaddbank.Enabled = false;
            }
            else if (txtaccountno.Text.Length <= 0 || txtaccountno.Text == "")
            {
                bIsErr = true;
                cMsg = "Invalid Bank Account Number!";
                txtaccountno.Focus();
                btnaddbank.Enabled = false;
            }
            else if (txtaccountname.Text.Length <= 0 || txtaccountno.Text == "")
            {
                bIsErr = true;
                cMsg = "Invalid Bank Account Name!";
                txtaccountname.Focus();
                btnaddbank.Enabled = false;
            }
            else if (bankType == 1 && (Session["temp_filepath_front"] == null))

            {
                bIsErr = true;
                cMsg = "Please Upload Card Image!";
                btn_uploadfront.Focus();
                btnaddbank.Enabled = false;
            }
            
            if (!bIsErr)
            {
                cMsg = "";
                btnaddbank.Enabled = true;
                // Requires a member id of at least two characters before anything is written.
                if (txtprimaryid.Text.Length > 1 && txtprimaryid.Text != null)
                {
                    SaveBankDetails(txtprimaryid.Text.ToString().Trim());
                }
            }
            lblbdmsg.Text = cMsg;
        }

        protected void CheckDuplicateRecord(string data)
        {
        }

        /// <summary>
        /// Inserts one member_bank_info row unless this member already has the same account number,
        /// and attaches whatever image paths the upload step left in Session.
        /// </summary>
        protected void SaveBankDetails(string idno)
        {
            string fPath = "";
            string fPath_full = "";
            string rPath = "";
            int duplicate = 0;

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                // Counts existing rows for this account number and member. COUNT returns 0 rather
                // than NULL when nothing matches, so duplicate ends as 0 or as the number of
                // matches.
                SqlCommand cmd = new SqlCommand("SELECT count(account_no) as cnt FROM member_bank_info WHERE account_no=@account_no and primaryid=@primaryid", conn);
                cmd.Parameters.Add("@account_no", SqlDbType.Char).Value = txtaccountno.Text;
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text;

                conn.Open();
                object result = cmd.ExecuteScalar();
                if (result != System.DBNull.Value)
                {
                    duplicate = Convert.ToInt16(result);
                }
                cmd.Dispose();
                conn.Close();
            }

            // The front image keys take precedence, and the back path is read only when no front
            // upload exists. A new row therefore gets either front or back paths, not both.
            if (Session["temp_filepath_front"] != null)
            {
                fPath_full = Session["img_front_fullpath"].ToString().Trim();
                fPath = Session["temp_filepath_front"].ToString().Trim();
            }
            else if (Session["temp_filepath_back"] != null)
            {
                rPath = Session["temp_filepath_back"].ToString().Trim();
            }

            // When btnaddbank_Click is the caller, bIsErr is false here, because that handler
            // calls this method only after its own checks pass.
            if (!bIsErr && duplicate == 0)
            {
                using (SqlConnection conn = new SqlConnection(cnString))
                {
                    string p2 = "INSERT INTO member_bank_info (svrdate,primaryid,bankid,account_no,account_name,img_front,filepath,img_back,isprimary) VALUES (@svrdate,@primaryid, @bankid, @account_no, @account_name, @img_front, @filepath, @img_back, @isprimary)";
                    SqlCommand cmd = new SqlCommand(p2, conn);
                    cmd.Parameters.Add("@svrdate", SqlDbType.SmallDateTime).Value = dSvrDate;
                    cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                    cmd.Parameters.Add("@bankid", SqlDbType.SmallInt).Value = ddlbanklist.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@account_no", SqlDbType.Char).Value = txtaccountno.Text.ToString().Trim();
                    cmd.Parameters.Add("@account_name", SqlDbType.VarChar).Value = txtaccountname.Text.ToString().ToUpper().Trim();
                    cmd.Parameters.Add("@img_front", SqlDbType.VarChar).Value = fPath.ToString().Trim();
                    cmd.Parameters.Add("@filepath", SqlDbType.VarChar).Value = fPath_full.ToString().Trim();
                    cmd.Parameters.Add("@img_back", SqlDbType.VarChar).Value = rPath.ToString().Trim();
                    // New accounts are always stored as not primary, and the account name is
                    // stored in upper case.
                    cmd.Parameters.Add("@isprimary", SqlDbType.Bit).Value = 0;
                    try
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd.Dispose();
                        conn.Close();
                    }
                    cMsg = "";

                    ddlbanklist.SelectedValue = "0";
                    txtaccountno.Text = null;
                    txtaccountname.Text = null;
                    GetMemberBankList(txtprimaryid.Text.ToString().Trim());
                    // Response.Redirect ends the current request and makes the browser send a
                    // fresh GET. Page_Load's first-load path then rebinds every list and grid and
                    // clears the upload session keys.
                    Response.Redirect(Request.Url.AbsoluteUri);
                    gv_bank_list.Focus();
                }
            }
            else if (duplicate > 0)
            {
                // On a duplicate, nothing is inserted and the message goes to lblbdmsg below.
                cMsg = "Duplicate Account Number!";
                txtaccountno.Focus();
            }
            lblbdmsg.Text = cMsg;
        }

        protected void btn_addidc_Click(object sender, EventArgs e)
        {
            // The condition comes down to both card number and name being non-empty: "A" and "B"
            // fail the length test but pass the second one. The ID type is not checked here;
            // ddlidlist_SelectedIndexChanged disables btn_addidc whenever the placeholder is
            // chosen.
            if ((txtidcnumber.Text.Length > 1 && txtidcname.Text.Length > 1) || (txtidcnumber.Text != "" && txtidcname.Text != ""))
            {
                bIsErr = false;
                cMsg = "try";
                SaveMemberIdentificationCard();
            }
            else
            {
                bIsErr = true;
                cMsg = "Invalid Card Details!";
            }
            lblmsgid.Text = cMsg;
        }

        /// <summary>
        /// Inserts a member_identification row unless this member already has the same id_number.
        /// The front image path comes from the upload step's session key, the back image is always
        /// empty, and status and isverified both start at 0.
        /// </summary>
        protected void SaveMemberIdentificationCard()
        {
            string fPath_full = "";
            string fPath = "";
            string rPath = "";
            int duplicate = 0;

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT count(id_number) as cnt FROM member_identification WHERE id_number=@id_number and primaryid=@primaryid", conn);
                cmd.Parameters.Add("@id_number", SqlDbType.Char).Value = txtidcnumber.Text;
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text;
                conn.Open();
                Object result = cmd.ExecuteScalar();
                if (result != System.DBNull.Value)
                {
                    duplicate = Convert.ToInt16(result);
                }
                cmd.Dispose();
                conn.Close();
            }

            // Without an earlier btn_idcfrontupload_Click, the card is saved with an empty image
            // path.
            if (Session["img_idcfront"] != null)
            {
                fPath_full = Session["img_idcfront_fullpath"].ToString().Trim();
            }

            if (duplicate == 0)
            {
                using (SqlConnection conn = new SqlConnection(cnString))
                {
                    string p2 = "INSERT INTO member_identification (svrdate,primaryid,idcode,id_number,id_name,img_front,img_back,status,isverified) VALUES (@svrdate,@primaryid,@idcode,@id_number,@id_name,@img_front,@img_back,@status,@isverified)";
                    SqlCommand cmd = new SqlCommand(p2, conn);
                    cmd.Parameters.Add("@svrdate", SqlDbType.SmallDateTime).Value = dSvrDate;
                    cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                    cmd.Parameters.Add("@idcode", SqlDbType.SmallInt).Value = ddlidlist.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@id_number", SqlDbType.Char).Value = txtidcnumber.Text.ToString().Trim();
                    cmd.Parameters.Add("@id_name", SqlDbType.VarChar).Value = txtidcname.Text.ToString().ToUpper().Trim();
                    cmd.Parameters.Add("@img_front", SqlDbType.VarChar).Value = fPath_full.ToString().Trim();
                    cmd.Parameters.Add("@img_back", SqlDbType.VarChar).Value = "";
                    cmd.Parameters.Add("@status", SqlDbType.Bit).Value = 0;
                    cmd.Parameters.Add("@isverified", SqlDbType.Bit).Value = 0;
                    try
                    {
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd.Dispose();
                        conn.Close();
                    }
                    cMsg = "TAGINA";
                    ddlidlist.SelectedValue = "0";
                    txtidcnumber.Text = null;
                    txtidcname.Text = null;
                    GetMemberIdentificationID(txtprimaryid.Text);
                    // As in SaveBankDetails, the redirect brings a fresh GET that rebinds the card
                    // grid and clears the upload keys.
                    Response.Redirect(Request.Url.AbsoluteUri);
                    ddlidlist.Focus();
                }
            }
            else if (duplicate > 0)
            {

                cMsg = "Duplicate Card Number!";
                txtidcnumber.Focus();
            }
            lblmsgid.Text = cMsg;
        }

        /// <summary>
        /// Rebuilds the ID card grid from scratch. Each member_identification row for the member
        /// becomes a DataTable row, numbered by the auto-increment autoid column from 1 in svrdate
        /// order, so three cards get 1, 2 and 3.
        /// </summary>
        protected void GetMemberIdentificationID(string idno)
        {
            DataTable myTable = new DataTable();
            DataColumn myColumn = new DataColumn("autoid", Type.GetType("System.Int16"));
            myColumn.AutoIncrement = true;
            myColumn.AutoIncrementSeed = 1;
            myTable.Columns.Add(myColumn);

            myTable.Columns.Add("idcode", typeof(string));
            myTable.Columns.Add("details", typeof(string));
            myTable.Columns.Add("id_number", typeof(string));
            myTable.Columns.Add("id_name", typeof(string));
            myTable.Columns.Add("img_front", typeof(string));
            myTable.Columns.Add("img_back", typeof(string));

            DataRow myRow = null;

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT svrdate,primaryid,idcode,id_number,id_name,img_front,img_back,status,isverified FROM member_identification WHERE primaryid=@idno ORDER BY svrdate", conn);
                // The filter value is read from txtprimaryid, which is also what every caller here
                // passes as idno.
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                conn.Open();
                SqlDataReader myreader = cmd.ExecuteReader();
                try
                {
                    if (!myreader.HasRows)
                    {
                        cMsg = "";
                    }
                    else if (myreader.HasRows)
                    {
                        while (myreader.Read())
                        {
                            myRow = myTable.NewRow();
                            // The display name for the card type comes from WebClass1.GetIDName,
                            // while the table's idcode column stays empty.
                            myRow["details"] = WebClass1.GetIDName(myreader["idcode"].ToString().Trim());
                            myRow["id_number"] = myreader["id_number"].ToString().Trim();
                            myRow["id_name"] = myreader["id_name"].ToString().Trim();
                            myRow["img_front"] = myreader["img_front"].ToString().Trim();
                            myRow["img_back"] = myreader["img_back"].ToString().Trim();
                            myTable.Rows.Add(myRow);
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    myreader.Dispose();
                    conn.Close();
                }
            }
            gv_member_id.DataSource = myTable;
            gv_member_id.DataBind();
            myTable.Dispose();
            // Whatever cMsg holds after the read is written to the ID label; when the member has
            // no rows it has just been cleared.
            lblmsgid.Text = cMsg.ToString().Trim();
        }

        /// <summary>
        /// Uses the same DataTable pattern for bank accounts, joined to banks for the name. An
        /// account whose bankid has no banks row is therefore left out of the grid.
        /// </summary>
        protected void GetMemberBankList(string idno)
        {
            DataTable myTable = new DataTable();
            DataColumn myColumn = new DataColumn("autoid", Type.GetType("System.Int16"));
            myColumn.AutoIncrement = true;
            myColumn.AutoIncrementSeed = 1;
            myTable.Columns.Add(myColumn);

            myTable.Columns.Add("bankid", typeof(string));
            myTable.Columns.Add("bank", typeof(string));
            myTable.Columns.Add("bank_account_no", typeof(string));
            myTable.Columns.Add("bank_account_name", typeof(string));
            myTable.Columns.Add("img_front", typeof(string));
            myTable.Columns.Add("img_back", typeof(string));
            DataRow myRow = null;

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT m.bankid, b.bank_name, m.account_no, m.account_name, m.isprimary, m.img_front, m.img_back FROM member_bank_info m, banks b WHERE  m.bankid = b.bankid and m.primaryid=@idno ORDER BY m.svrdate", conn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                conn.Open();
                SqlDataReader myreader = cmd.ExecuteReader();
                try
                {
                    if (!myreader.HasRows)
                    {
                        cMsg = "";
                    }
                    else if (myreader.HasRows)
                    {
                        while (myreader.Read())
                        {
                            myRow = myTable.NewRow();
                            myRow["bankid"] = myreader["bankid"].ToString().Trim();
                            myRow["bank"] = myreader["bank_name"].ToString().Trim();
                            myRow["bank_account_no"] = myreader["account_no"].ToString().Trim();
                            myRow["bank_account_name"] = myreader["account_name"].ToString().Trim();
                            myRow["img_front"] = myreader["img_front"].ToString().Trim();
                            myRow["img_back"] = myreader["img_back"].ToString().Trim();
                            myTable.Rows.Add(myRow);
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    myreader.Dispose();
                    conn.Close();
                }
            }
            // Binding raises gv_bank_list_RowDataBound once for each data row, and that handler
            // wires up the image links.
            gv_bank_list.DataSource = myTable;
            gv_bank_list.DataBind();
            myTable.Dispose();
            lblbdmsg.Text = cMsg.ToString().Trim();
        }

        /// <summary>
        /// Points the row's thumbnail, link and path label at the stored img_front value. The
        /// template must hold gv_img_front and hyp_front in cell 1 and lblFP_front in cell 4; if
        /// FindControl returns null, the property assignment throws.
        /// </summary>
        protected void gv_bank_list_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string imgRef = DataBinder.Eval(e.Row.DataItem, "img_front").ToString().Trim();
                string urlRef = DataBinder.Eval(e.Row.DataItem, "img_front").ToString().Trim();

                System.Web.UI.WebControls.Image my_image = (System.Web.UI.WebControls.Image)e.Row.Cells[1].FindControl("gv_img_front");
                my_image.ImageUrl = imgRef;

                HyperLink my_hyperlink = (HyperLink)e.Row.Cells[1].FindControl("hyp_front");
                my_hyperlink.NavigateUrl = urlRef;

                Label lblPath = (Label)e.Row.Cells[4].FindControl("lblFP_front");
                lblPath.Text = urlRef;
            }
        }

        /// <summary>
        /// Works like gv_bank_list_RowDataBound for the ID grid, using the idcfront control names
        /// in the same cells.
        /// </summary>
        protected void gv_member_id_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string imgRef = DataBinder.Eval(e.Row.DataItem, "img_front").ToString().Trim();
                string urlRef = DataBinder.Eval(e.Row.DataItem, "img_front").ToString().Trim();

                System.Web.UI.WebControls.Image my_image = (System.Web.UI.WebControls.Image)e.Row.Cells[1].FindControl("gv_img_idcfront");
                my_image.ImageUrl = imgRef;

                HyperLink my_hyperlink = (HyperLink)e.Row.Cells[1].FindControl("hyp_idcfront");
                my_hyperlink.NavigateUrl = urlRef;

                Label lblPath = (Label)e.Row.Cells[4].FindControl("lblFP_idcfront");
                lblPath.Text = urlRef;
            }
        }

        /// <summary>
        /// First step of adding a bank account: it validates the form, saves the card image to disk
        /// and records the image's paths in Session for SaveBankDetails. It writes nothing to the
        /// database.
        /// </summary>
        protected void btn_uploadfront_Click(object sender, EventArgs e)
        {
            string origFilename = "";
            string download_path = WebClass1.GetSystemPath(100); // 100 is Bank Image Path
            int duplicate = 0;

            // The duplicate count runs before validation, so it queries even when the account
            // number is empty.
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT count(account_no) as cnt FROM member_bank_info WHERE account_no=@account_no and primaryid=@primaryid", conn);
                cmd.Parameters.Add("@account_no", SqlDbType.Char).Value = txtaccountno.Text;
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text;
                conn.Open();
                Object result = cmd.ExecuteScalar();
                if (result != System.DBNull.Value)
                {
                    duplicate = Convert.ToInt16(result);
                }
                cmd.Dispose();
                conn.Close();
            }

            // Account number and name each need at least five characters: "1234" is rejected and
            // "12345" passes.
            if (txtaccountno.Text.Length < 5 || txtaccountno.Text == null)
            {
                bIsErr = true;
                cMsg = "Invalid Account Number!";
                txtaccountno.Focus();
                btnaddbank.Enabled = false;
            }
            else if (txtaccountname.Text.Length < 5 || txtaccountname.Text == null)
            {
                bIsErr = true;
                cMsg = "Invalid Account Name!";
                txtaccountname.Focus();
                btnaddbank.Enabled = false;
            }
            else if (ddlbanklist.SelectedValue == "0")
            {
                bIsErr = true;
                cMsg = "Invalid Bank";
                ddlbanklist.Focus();
                btnaddbank.Enabled = false;
            }
            else if (duplicate > 0)
            {
                bIsErr = true;
                cMsg = "Duplicate Account Number!";
                txtaccountno.Focus();
                btnaddbank.Enabled = false;
            }
            else if (!fileupload_front.HasFile)
            {
                bIsErr = true;
                cMsg = "Please Upload Card Image!";
                btnaddbank.Enabled = false;
            }
            else if (ddlbanklist.SelectedValue != "0" && txtaccountno.Text.Length > 4 && txtaccountname.Text.Length > 4 && duplicate == 0)
            {
                // Reached only when a file is present and every earlier check has passed, since
                // the branch condition repeats those checks.
                origFilename = "";
                // The name is the member id, the account number and the upload's base name, joined
                // by underscores and forced to .jpg. Member "A01", account "12345" and "card.png"
                // give "A01_12345_card.jpg".
                string saveName = txtprimaryid.Text.ToString().Trim() + "_" + txtaccountno.Text.ToString().Trim() + "_" + Path.GetFileNameWithoutExtension(fileupload_front.PostedFile.FileName) + ".jpg";
                // Characters such as '/' or '\' in the account number make the name invalid, so
                // the upload is refused with an account number message.
                if (saveName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                {
                    bIsErr = true;
                    cMsg = "Invalid Account Number!";
                    txtaccountno.Focus();
                    btnaddbank.Enabled = false;
                }
                else
                {
                    // The posted file is kept in Session and read back a few lines later to call
                    // SaveAs.
                    Session["img_front"] = fileupload_front.PostedFile;
                    Stream strm = fileupload_front.PostedFile.InputStream;
                    BinaryReader br = new BinaryReader(strm);
                    // The whole upload is read into memory to build an inline data URL preview,
                    // whose MIME type is image/png whatever the file actually is.
                    byte[] buffer = br.ReadBytes((int)strm.Length);
                    string s = Convert.ToBase64String(buffer, 0, buffer.Length);

                    this.img_front.ImageUrl = "data:image/png;base64," + s;

                    HttpPostedFile postedFile = (HttpPostedFile)Session["img_front"];
                    // origFilename is the physical path on the server. The session keeps the
                    // virtual path for img_front and the prefixed URL for filepath.
                    origFilename = Server.MapPath(download_path) + saveName;
                    Session["temp_filepath_front"] = download_path + saveName;
                    Session["img_front_fullpath"] = fullpath_storage + saveName;
                    postedFile.SaveAs(origFilename);
                    cMsg = "";
                    ddlbanklist.Focus();
                }
            }
            lblbdmsg.Text = cMsg;
        }

        /// <summary>
        /// First step of adding an ID card, parallel to btn_uploadfront_Click. It validates the
        /// card fields, checks for a duplicate number, saves the image and records its path in
        /// Session for SaveMemberIdentificationCard.
        /// </summary>
        protected void btn_idcfrontupload_Click(object sender, EventArgs e)
        {
            string origFilename = "";
            string download_path = WebClass1.GetSystemPath(102);  // 102 is ID Image Path
            int duplicate = 0;

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT count(id_number) as cnt FROM member_identification WHERE id_number=@id_number and primaryid=@primaryid", conn);
                cmd.Parameters.Add("@id_number", SqlDbType.Char).Value = txtidcnumber.Text;
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text;
                conn.Open();
                Object result = cmd.ExecuteScalar();
                if (result != System.DBNull.Value)
                {
                    duplicate = Convert.ToInt16(result);
                }
                cmd.Dispose();
                conn.Close();
            }
            // Check Values

            if (txtidcnumber.Text.Length < 5 || txtidcnumber.Text == null)
            {
                bIsErr = true;
                cMsg = "Invalid Card Number!";
                txtidcnumber.Focus();
                btn_addidc.Enabled = false;
            }
            else if (txtidcname.Text.Length < 5 || txtidcname.Text == null)
            {
                bIsErr = true;
                cMsg = "Invalid Card Name!";
                txtidcname.Focus();
                btn_addidc.Enabled = false;
            }
            else if (ddlidlist.SelectedValue == "0")
            {
                bIsErr = true;
                cMsg = "Invalid ID";
                ddlbanklist.Focus();
                btn_addidc.Enabled = false;
            }
            else if (duplicate > 0)
            {
                bIsErr = true;
                cMsg = "Duplicate Account Number!";
                txtaccountno.Focus();
                btn_addidc.Enabled = false;
            }
            else if (ddlidlist.SelectedValue != "0" && txtidcnumber.Text.Length > 4 && txtidcname.Text.Length > 4 && duplicate == 0)
            {
                origFilename = "";
                // The stored name is the reference that WebClass1.CreateReferenceNumber returns
                // for 24, plus ".jpg", so the member's own file name is not kept.
                string my_filename = WebClass1.CreateReferenceNumber(24);
                Session["img_idcfront"] = fileupload_idcfront.PostedFile;
                Stream strm = fileupload_idcfront.PostedFile.InputStream;
                BinaryReader br = new BinaryReader(strm);
                byte[] buffer = br.ReadBytes((int)strm.Length);
                string s = Convert.ToBase64String(buffer, 0, buffer.Length);

                this.img_idcfront.ImageUrl = "data:image/png;base64," + s;

                HttpPostedFile postedFile = (HttpPostedFile)Session["img_idcfront"];
                origFilename = Server.MapPath(download_path) + my_filename + ".jpg";
                // Here the session keeps the virtual path from GetSystemPath plus the name, and
                // SaveMemberIdentificationCard stores that value as img_front.
                Session["img_idcfront_fullpath"] = download_path + my_filename + ".jpg";
                postedFile.SaveAs(origFilename);
                cMsg = "";
                bIsErr = false;
                ddlbanklist.Focus();
            }

            lblmsgid.Text = cMsg;
        }
        protected void UploadFrontPreview(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The placeholder "0" empties the card fields, hides the card image panel and disables
        /// btn_addidc. Any real ID type shows the panel and enables the button.
        /// </summary>
        protected void ddlidlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlidlist.SelectedValue == "0")
            {
                txtidcnumber.Text = "";
                txtidcname.Text = "";
                txtidcnumber.Focus();
                pnl_card_image.Visible = false;
                pnl_card_image.Enabled = false;
                btn_addidc.Enabled = false;
                return;
            }
            else
            {
                pnl_card_image.Visible = true;
                pnl_card_image.Enabled = true;
                btn_addidc.Enabled = true;
                txtidcnumber.Focus();
            }
        }

        /// <summary>
        /// Country code "63" limits the mobile box to 10 characters, and any other code limits it
        /// to 20. MaxLength is rendered as the input's maxlength attribute, so it is checked in the
        /// browser only.
        /// </summary>
        protected void dllCountryCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (dllCountryCode.SelectedValue == "63")
            {
                txtmobileno.MaxLength = 10;
            }
            else {
                txtmobileno.MaxLength = 20;
            }
            // Changing the code always empties the mobile number.
            txtmobileno.Text = "";
        }
    }
}
