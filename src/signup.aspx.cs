/*
 * Registers new members in the registration table from a prepaid activation card, then marks that
 * card as taken. Postback handlers check each part of the form as it is filled in:
 * CheckCardDetails checks the card fields, CheckSponsorNo or GetSponsorDetails checks the sponsor,
 * and CheckBinary checks the binary placement by running a WebClass1 check and then
 * CheckBinaryUplineInRegistration. Every check writes its outcome into the shared per-request
 * fields cMsg and bIsErr, which later steps read before doing their own work. The register buttons
 * run the checks again in a fixed order and call SaveRegistration only while bIsErr is still
 * false. For a card worth 1, 3, 5 or 7 heads, SaveRegistration inserts that many rows (the
 * multi-head ones through SaveHeads), updates dealcard and redirects to the success page.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Linq;

namespace Dashboard
{
    public partial class signup : System.Web.UI.Page
    {
        /// <summary>
        /// These field initializers run when the page object is built, and ASP.NET builds a new
        /// page instance for every request, so each postback reads the connection string and server
        /// date afresh.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Every date this page writes (svrdate, trandate, regdate, the card's regdate) and the age
        /// check use this single value, so all rows written for one registration carry the same
        /// timestamp.
        /// </summary>
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        /// <summary>
        /// Holds the latest message for the user. Checks overwrite it in turn, so when several
        /// checks fail in one request, only the message written last reaches lblMsg.
        /// </summary>
        public string cMsg = "";
        public string cSessionCID = "";

        public DataTable dtMonth = new DataTable();
        public DataTable dtDay = new DataTable();
        public DataTable dtYear = new DataTable();
        /// <summary>
        /// Filled by the register handlers with the date string used in the age test.
        /// </summary>
        public string cBDate = "";
        /// <summary>
        /// Error flag shared by every check in one request. It starts false with each new page
        /// instance. Once it is set true, it blocks every later step guarded by bIsErr == false,
        /// including the NEW-card branch inside CheckCardDetails.
        /// </summary>
        public bool bIsErr;

        /// <summary>
        /// Unlocks the user name, password and confirmation boxes when WebClass1 counts at least
        /// one member_h entry with the same trimmed first, last and middle names. A count of zero
        /// changes nothing, so the boxes keep whatever enabled state they already had.
        /// </summary>
        protected void CountExistingName()
        {

            int cnt = WebClass1.CountMemberNameInMemberH(txtFirstName.Text.Trim(), txtLastName.Text.Trim(), txtMiddleName.Text.Trim());
            if (cnt > 0)
            {
                txtUserName.Enabled = true;
                txtPassword.Enabled = true;
                txtConfirmPassword.Enabled = true;
            }
        }

        /// <summary>
        /// Looks up the sponsor number through WebClass1.GetMemberName and treats an empty or
        /// whitespace result as "not found". On failure it locks the upline box and the submit
        /// button and sets the error. On success it unlocks the upline, group, name boxes and
        /// submit, then runs CountExistingName so credentials open for a repeat member. Later Focus
        /// calls replace earlier ones, so the upline box ends up focused after a success.
        /// </summary>
        protected void CheckSponsorNo()
        {
            txtSponsorNo.Focus();
            string cLastName = "";
            string cSponsorID = WebClass1.GetMemberName(txtSponsorNo.Text);
            if (cSponsorID.Trim().Length <= 0)
            {
                txtBinaryUplineNo.Enabled = false;
                txtSponsorNo.Focus();
                btnsubmit.Enabled = false;
                cMsg = "Invalid Sponsor Number";
                bIsErr = true;
            }
            else
            {
                txtBinaryUplineNo.Enabled = true;
                ddlBinaryGroup.Enabled = true;
                txtBinaryUplineNo.Focus();

                txtFirstName.Enabled = true;
                txtLastName.Enabled = true;
                txtMiddleName.Enabled = true;
                btnsubmit.Enabled = true;

                txtBinaryUplineNo.Focus();
                this.CountExistingName();

            }
            // Runs on both paths. The sponsor name box gets the uppercased lookup result, which is
            // empty when the sponsor was not found.
            txtSponsorName.Text = cSponsorID.ToUpper();
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Builds a one-row table with columns msg, binary_name and iserr. This is the same shape
        /// CheckBinary reads from WebClass1.CheckBinaryUpline, so one loop handles both results.
        /// The upline must exist in member_h, and the non-cancelled registration rows under it must
        /// not already fill both sides or the side requested. When every test passes, msg stays
        /// empty and iserr is false.
        /// </summary>
        private DataTable CheckBinaryUplineInRegistration(string uplno_m1, int group)
        {
            string sname = "";
            string nCount = "";
            int nHeads = 0;
            bool isErr = false;
            DataTable dtBinaryUpline = new DataTable();
            DataColumn column = new DataColumn("msg", typeof(System.String));
            DataColumn column1 = new DataColumn("binary_name", typeof(System.String));
            DataColumn column2 = new DataColumn("iserr", typeof(System.Boolean));
            dtBinaryUpline.Columns.Add(column);
            dtBinaryUpline.Columns.Add(column1);
            dtBinaryUpline.Columns.Add(column2);

            DataRow dr;
            dr = null;

            SqlConnection cn = new SqlConnection(WebClass1.GetConnectionString());
            cn.Open();

            // Fetches the upline's name parts. If several rows match, the loop keeps the last one.
            // binary_name is built as "sname, fname mname": for example, sname REYES, fname ANN
            // and mname LEE give "REYES, ANN LEE".
            SqlCommand cm = new SqlCommand(@"select idno,sname,fname,mname from member_h where idno = @uplno_m1", cn);
            cm.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;

            SqlDataReader dr1 = cm.ExecuteReader();
            // HasRows is tested before reading. A missing upline sets the error and the message,
            // and the registration count below is then skipped.
            if (dr1.HasRows == false)
            {
                isErr = true;
                sname = "Binary upline not found";
                nCount = "";
            }
            while (dr1.Read())
            {
                nCount = dr1["sname"].ToString().Trim() + ", " + dr1["fname"].ToString().Trim() + " " + dr1["mname"].ToString().Trim();
            }
            dr1.Dispose();
            cm.Dispose();

            if (isErr == false)
            {
                //checking in registration start here
                SqlCommand cr = new SqlCommand("select count(1) from registration where uplno_m1 = @uplno_m1 and iscancel=0", cn);
                cr.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;

                // SQL Server returns count(1) as int, so the direct cast matches the scalar type.
                // Worked cases: two or more pending rows fail at once, zero passes, and exactly
                // one goes on to the side test below.
                nHeads = (int)cr.ExecuteScalar();
                if (nHeads >= 2)
                {
                    isErr = true;
                    sname = "[R] Only two downlines are accepted";
                }
                else if (nHeads == 1)
                {
                    // A separate connection reads the single existing downline row so that its grp
                    // can be compared with the requested group.
                    SqlConnection cn1 = new SqlConnection(WebClass1.GetConnectionString());
                    cn1.Open();
                    SqlCommand cr1 = new SqlCommand("select idno,grp from registration where uplno_m1 = @uplno_m1 and iscancel=0", cn1);
                    cr1.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;

                    using (SqlDataReader dr2 = cr1.ExecuteReader())
                    {
                        if (dr2.HasRows && dr2.Read())
                        {
                            // Judging by the messages, group 1 is the left side and group 2 the
                            // right. For example, an existing grp 1 with requested group 1 fails
                            // with the left-side message, while an existing grp 1 with requested
                            // group 2 passes because the sides differ.
                            if (Convert.ToInt16(dr2["grp"]) == 1 && group == 1)
                            {
                                isErr = true;
                                sname = "[Reg] Left side already exist";
                            }
                            if (Convert.ToInt16(dr2["grp"]) == 2 && group == 2)
                            {
                                isErr = true;
                                sname = "[Reg] Right side already exist";
                            }
                        }
                        cr1.Dispose();
                        dr2.Dispose();
                        cn1.Close();
                    }
                }
                cr.Dispose();
            }
            cn.Close();
            // Create new DataRow objects and add create row
            dr = dtBinaryUpline.NewRow();
            // The row is added on every path, so this method always returns exactly one row
            // carrying the final message, name and flag.
            dr["msg"] = sname;
            dr["binary_name"] = nCount;
            dr["iserr"] = isErr;
            dtBinaryUpline.Rows.Add(dr);
            return dtBinaryUpline;
        }

        /// <summary>
        /// Checks the activation card against dealcard, requiring a non-cancelled row that matches
        /// the reference, activation, PIN and ID numbers together. Each row is tested in order:
        /// taken, cancelled, additional-account type, then a clean NEW card. Only the NEW case
        /// copies the card's names and reference into the form and enables the sponsor and control
        /// panels. The boxes are overwritten at the end of every call, so a failed check empties
        /// the names and the reference.
        /// </summary>
        private void CheckCardDetails()
        {
            string cLastName = "";
            string cFirstName = "";
            string cMiddleName = "";
            string cIDNumber = "";
            string cSponsorID = "";
            string cSponsorName = "";
            string cPrimaryID = "";
            string cRefNo = "";

            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                // The later branches read istaken, iscancel, account_type, refno, primaryid, idno
                // and the three name columns by name, and the wide select supplies all of them.
                SqlCommand cm = new SqlCommand("select * from dealcard" +
                    " where refno=@refno and activeno=@activeno and pinno=@pinno" +
                    " and idno=@idno and iscancel=0", cn);
                cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                cm.Parameters.Add("@activeno", SqlDbType.Char).Value = txtActivationNo.Text;
                cm.Parameters.Add("@pinno", SqlDbType.Char).Value = txtPinNo.Text;
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNo.Text;
                cn.Open();
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    // With no row matching all four values, the card is reported invalid and
                    // bIsErr is set. The form boxes are still cleared at the end of the method.
                    if (dr.HasRows == false)
                    {
                        cMsg = "Invalid Activation!";
                        bIsErr = true;
                    }


                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // The else-if chain applies only the first condition that matches each
                            // row. For example, a taken card of type ADD reports only "Card is
                            // already registered".
                            if (Convert.ToBoolean(dr["istaken"]) == true)
                            {
                                pnl_controlpanel.Enabled = false;
                                cMsg = "Card is already registered";
                                bIsErr = true;
                            }
                            else if (Convert.ToBoolean(dr["iscancel"]) == true)
                            {
                                pnl_controlpanel.Enabled = false;
                                cMsg = "Card is Canceled!";
                                bIsErr = true;
                            }
                            else if (Convert.ToString(dr["account_type"]) == "ADD")
                            {
                                pnl_controlpanel.Enabled = false;
                                cMsg = "This Activation Code is for Additional Account!";
                                bIsErr = true;
                            }
                            else if (Convert.ToBoolean(dr["istaken"]) == false &&
                                Convert.ToBoolean(dr["iscancel"]) == false &&
                                Convert.ToString(dr["account_type"])=="NEW" && !bIsErr)
                            {
                                // This branch also requires !bIsErr. So if any earlier step in the
                                // same request set the flag, even a valid NEW card leaves the name
                                // boxes empty and the panels unchanged. An account_type other than
                                // NEW or ADD matches no branch, which also leaves the fields empty
                                // without setting an error.
                                cMsg = "";
                                pnl_sponsor_info.Enabled = true;
                                cRefNo = dr["refno"].ToString();
                                cPrimaryID = dr["primaryid"].ToString();
                                cIDNumber = dr["idno"].ToString();
                                cLastName = dr["sname"].ToString();
                                cFirstName = dr["fname"].ToString();
                                cMiddleName = dr["mname"].ToString();
                                pnl_sponsor_info.Enabled = true;
                                pnl_controlpanel.Enabled = true;
                            }
                        }
                    }

                    cm.Dispose();
                    dr.Dispose();
                    cn.Close();

                }
            }
            // These assignments run whatever the outcome. cSponsorName is never assigned in this
            // method, so the sponsor name box is always cleared here and has to be filled again by
            // a sponsor check.
            txtLastName.Text = cLastName;
            txtFirstName.Text = cFirstName;
            txtMiddleName.Text = cMiddleName;
            txtReferenceNo.Text = cRefNo;

            txtSponsorName.Text = cSponsorName;
            txtSponsorNo.Focus();
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Returns the form to a blank state. It clears the sponsor, reference, name and email
        /// boxes, shows the credential boxes and locks the sponsor number box.
        /// </summary>
        protected void LoadInitialValues()
        {
            txtUserName.Visible = true;
            txtPassword.Visible = true;
            txtConfirmPassword.Visible = true;
            txtSponsorNo.Text = "";
            txtSponsorName.Text = "";
            txtReferenceNo.Text = "";
            txtFirstName.Text = "";
            txtLastName.Text = "";
            txtMiddleName.Text = "";
            txtEmailAddress.Text = "";
            txtSponsorNo.Enabled = false;
        }

        /// <summary>
        /// Writes the registration for the current card. It reads the package code, description and
        /// head count from the card's dealcard row by reference number, and refuses when
        /// registration already holds that reference. Otherwise it inserts rows by head count,
        /// marks the card taken, calls an optional auto-registration URL and redirects. Head counts
        /// other than 1, 3, 5 and 7 insert nothing and leave i at 0, so the card update and the
        /// redirect are skipped and only lblMsg is refreshed.
        /// </summary>
        protected void SaveRegistration()
        {
            // Only the first letter of the middle name goes into recip. For example, first Ann,
            // middle Lee and last Cole give "Ann L Cole". With no middle name the result keeps two
            // spaces: "Ann  Cole".
            string txtMN = "";
            if (txtMiddleName.Text.Trim().Length > 0)
            {
                txtMN = txtMiddleName.Text.Trim().Substring(0, 1);
            }

            string cRecip = txtFirstName.Text.Trim() + " " + txtMN + " " + txtLastName.Text.Trim();
            // Every insert branch passes this through Convert.ToDateTime, which throws
            // FormatException when the box holds text that does not parse as a date under the
            // current culture.
            string cBirthDate = txtbdate.Text.ToString().Trim();
            string cPackage = "";
            string cPackageDesc = "";
            string cPrimary_ID = "";
            int nHeads = 0;
            // Comes from the primary ID box. txtIDNo_TextChanged fills that box with either an
            // earlier member's idno for the same name or the card's own ID number.
            string primary_id = txtPrimaryID.Text;



            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                // top 1 limits the loop to at most one row. If no non-cancelled card row has this
                // reference, nHeads stays 0 and no insert branch runs.
                SqlCommand cm = new SqlCommand(@"select top 1 * from dealcard where refno=@refno and iscancel=0", cn);
                cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                cn.Open();
                using (SqlDataReader dr = cm.ExecuteReader())
                {

                    while (dr.Read())
                    {
                        // The head count picks the insert branch below. A NULL heads value makes
                        // Convert.ToInt16 throw InvalidCastException.
                        nHeads = Convert.ToInt16(dr["heads"]);
                        cPackage = dr["pkagecod"].ToString();
                        cPackageDesc = dr["pkage_desc"].ToString();
                        cPrimary_ID = dr["idno"].ToString();
                    }
                    cm.Dispose();
                    dr.Dispose();
                }
            }

            int nCount = 0;
            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                SqlCommand cr = new SqlCommand("select count(refno) as cnt from registration" +
                    " where refno=@refno", cn);
                cr.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                cn.Open();
                // count() always returns a row, so the DBNull test only guards against an
                // unexpected scalar. A count above 32767 would make Convert.ToInt16 throw
                // OverflowException.
                object sr = cr.ExecuteScalar();
                if (sr != DBNull.Value)
                {
                    nCount = Convert.ToInt16(sr);
                }
                cr.Dispose();
            }

            // An existing reference only sets the message and keeps submit enabled. No insert runs
            // and the card is left untouched.
            if (nCount > 0)
            {
                btnsubmit.Enabled = true;
                cMsg = "Code already registered!";
            }
            else
            {
                // Submit is disabled before any insert runs. On the success path the redirect then
                // leaves the page.
                btnsubmit.Enabled = false;

                int i = 0;
                // A one-head card makes a single wide insert that also writes the contact and
                // address columns. Most of those columns get empty strings or zero, head_ctr is 1
                // and ismultiple_head is false, since 1 > 1 is false.
                if (nHeads == 1)
                {
                    using (SqlConnection cn = new SqlConnection(this.cnString))
                    {
                        SqlCommand cm = new SqlCommand("insert into registration" +
                            " (svrdate,trandate,refno,spno,uplno_m1,grp,activeno,pinno" +
                            " ,idno,primaryid,fname,sname,mname,recip,bdate,birthplace" +
                            ", age,sex,cstat,nation,country,tinno,sssno,mobile_countrycode" +
                            ",mobileno,emailadd,homphon,zipcode,streetno,street,village,city,brgy,province,occupation,officeadd" +
                            ",officephon,spousename,spouse_mobileno" +
                            ",pkagecod,pkagedes,heads,regdate" +
                            ",usrname,codedpword,ismultiple_head,head_ctr,homadd)" +
                            " VALUES (@svrdate,@trandate,@refno,@spno,@uplno_m1,@grp,@activeno,@pinno" +
                            ",@idno,@primaryid,@fname,@sname,@mname,@recip,@bdate,@birthplace" +
                            ", @age,@sex,@cstat,@nation,@country,@tinno,@sssno,@mobile_countrycode" +
                            ",@mobileno,@emailadd,@homphon,@zipcode,@streetno,@street,@village,@city,@brgy,@province,@occupation,@officeadd" +
                            ",@officephon,@spousename,@spouse_mobileno" +
                            ",@pkagecod,@pkagedes,@heads,@regdate" +
                            ",@usrname,@codedpword,@ismultiple_head,@head_ctr,@homadd)", cn);
                        cm.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                        cm.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                        cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                        cm.Parameters.Add("@spno", SqlDbType.Char).Value = txtSponsorNo.Text.ToString().Trim();
                        cm.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = txtBinaryUplineNo.Text.ToString().Trim();
                        // The group goes in as the dropdown's string value. SqlClient converts it
                        // to smallint when the command runs, so a non-numeric value fails at
                        // ExecuteNonQuery.
                        cm.Parameters.Add("@grp", SqlDbType.SmallInt).Value = ddlBinaryGroup.SelectedValue;
                        cm.Parameters.Add("@activeno", SqlDbType.Char).Value = txtActivationNo.Text;
                        cm.Parameters.Add("@pinno", SqlDbType.Char).Value = txtPinNo.Text;
                        cm.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNo.Text;
                        cm.Parameters.Add("@primaryid", SqlDbType.Char).Value = primary_id;
                        cm.Parameters.Add("@fname", SqlDbType.VarChar).Value = txtFirstName.Text.Trim().ToUpper();
                        cm.Parameters.Add("@sname", SqlDbType.VarChar).Value = txtLastName.Text.Trim().ToUpper();
                        cm.Parameters.Add("@mname", SqlDbType.VarChar).Value = txtMiddleName.Text.Trim().ToUpper();
                        cm.Parameters.Add("@recip", SqlDbType.VarChar).Value = cRecip.ToUpper();
                        // The birth date is turned into a short date string and converted back to
                        // smalldatetime when sent. smalldatetime only holds 1900-01-01 through
                        // 2079-06-06, so dates outside that range make the insert fail.
                        cm.Parameters.Add("@bdate", SqlDbType.SmallDateTime).Value = Convert.ToDateTime(cBirthDate).ToShortDateString();
                        cm.Parameters.Add("@birthplace", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@age", SqlDbType.SmallInt).Value = 0;
                        cm.Parameters.Add("@sex", SqlDbType.SmallInt).Value = 0;
                        cm.Parameters.Add("@cstat", SqlDbType.SmallInt).Value = 1;
                        cm.Parameters.Add("@nation", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@country", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@tinno", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@sssno", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@mobile_countrycode", SqlDbType.VarChar).Value = dllCountryCode.SelectedValue.ToString().Trim();
                        cm.Parameters.Add("@mobileno", SqlDbType.VarChar).Value = txtmobileno.Text.ToString().Trim();
                        cm.Parameters.Add("@emailadd", SqlDbType.VarChar).Value = txtEmailAddress.Text.Trim();
                        cm.Parameters.Add("@homphon", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@zipcode", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@streetno", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@street", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@village", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@city", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@brgy", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@province", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@homadd", SqlDbType.VarChar).Value = txtaddress.Text.ToString().Trim();
                        cm.Parameters.Add("@occupation", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@officeadd", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@officephon", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@spousename", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@spouse_mobileno", SqlDbType.VarChar).Value = "";
                        cm.Parameters.Add("@pkagecod", SqlDbType.Char).Value = cPackage;
                        cm.Parameters.Add("@pkagedes", SqlDbType.VarChar).Value = cPackageDesc;
                        cm.Parameters.Add("@heads", SqlDbType.SmallInt).Value = nHeads;
                        cm.Parameters.Add("@regdate", SqlDbType.DateTime).Value = dSvrDate;
                        cm.Parameters.Add("@usrname", SqlDbType.VarChar).Value = txtUserName.Text.ToString().Trim();
                        // The password is stored only after WebClass1.StringToCodedValue; this row
                        // receives the coded value, not the typed text.
                        cm.Parameters.Add("@codedpword", SqlDbType.VarChar).Value = WebClass1.StringToCodedValue(txtPassword.Text.ToString().Trim());
                        cm.Parameters.Add("@ismultiple_head", SqlDbType.Bit).Value = (nHeads > 1);
                        cm.Parameters.Add("@head_ctr", SqlDbType.SmallInt).Value = 1;
                        cn.Open();
                        // i receives the affected-row count, 1 for a successful insert, and that
                        // count decides whether the card update below runs.
                        i = cm.ExecuteNonQuery();

                        cm.Dispose();
                        cn.Close();
                    }
                }
                else if (nHeads == 3)
                {
                    //1st Head -Qualifing Personal Head
                    string cLastName = txtLastName.Text.Trim();
                    // Three heads form a two-level binary tree. Head 1 is the member, placed under
                    // the chosen upline and side. Heads 2 and 3 get IDs from
                    // WebClass1.GenerateNewIDNumber and hang under head 1's card ID number as
                    // group 1 and group 2. Example with card ID A: A goes under the chosen upline,
                    // N1 under A on side 1, N2 under A on side 2, with head_ctr 1, 2 and 3.
                    string cFirstName = txtFirstName.Text.Trim();
                    string cMiddleName = txtMiddleName.Text.Trim();
                    // This one short-date string is used as bdate for every head written in this
                    // branch.
                    string cSessionBirthDate = Convert.ToDateTime(cBirthDate).ToShortDateString();
                    int nSessionAge = 0;
                    // All heads in this branch are written with age 0, sex 1, cstat 1 and an empty
                    // country. Only head 1 carries the typed user name.
                    int nSessionSex = 1;
                    string cSessionCountry = "";
                    string cSessionCountryMobileCode = dllCountryCode.SelectedValue.ToString().Trim();
                    string cSessionMobileNo = txtmobileno.Text.ToString().Trim();
                    string cSessionEmailAddress = txtEmailAddress.Text.Trim();
                    string cSessionHomeAddress = txtaddress.Text.ToString().Trim();
                    string cSessionUserName = txtUserName.Text.Trim();
                    string cSessionPassword = WebClass1.StringToCodedValue(txtPassword.Text.Trim());
                    bool bSessionIsMultipleHead = nHeads > 1;

                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , txtBinaryUplineNo.Text
                               , Convert.ToInt16(ddlBinaryGroup.SelectedValue)
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , txtIDNo.Text
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cSessionUserName
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 1
                               , cSessionHomeAddress);

                    //2nd Head -Qualifing Vertical Head
                    string cNewIDNumber = WebClass1.GenerateNewIDNumber();
                    // Head 2 keeps the typed sponsor, takes the card's ID number as upline on side
                    // 1, and uses its generated ID as both idno and the user name passed in.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , txtIDNo.Text
                               , 1
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 2
                               , cSessionHomeAddress);
                    //3rd Head -QualifingVertical Head
                    string cNewIDNumber2 = WebClass1.GenerateNewIDNumber();
                    // Head 3 mirrors head 2 on side 2 with its own generated ID.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , txtIDNo.Text
                               , 2
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber2
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber2
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 3
                               , cSessionHomeAddress);
                    // i is set to 1 without reading SaveHeads' return values. Each SaveHeads call
                    // uses its own connection with no shared transaction. If a later head throws,
                    // the rows already inserted stay, and the card update below never runs.
                    i = 1;
                }

                else if (nHeads == 5)
                {
                    //1st Head -Qualifing Personal Head
                    string cLastName = txtLastName.Text.Trim();
                    // Five heads start like the three-head tree and then add a third level under
                    // the two generated heads. Example: A goes under the chosen upline, N1 and N2
                    // under A, N4 under N1 on side 1 and N5 under N2 on side 2, with head_ctr 1 to
                    // 5. Every head keeps the typed sponsor number.
                    string cFirstName = txtFirstName.Text.Trim();
                    string cMiddleName = txtMiddleName.Text.Trim();
                    string cSessionBirthDate = Convert.ToDateTime(cBirthDate).ToShortDateString();
                    int nSessionAge = 0;
                    int nSessionSex = 1;
                    string cSessionCountry = "";
                    string cSessionCountryMobileCode = dllCountryCode.SelectedValue.ToString().Trim();
                    string cSessionMobileNo = txtmobileno.Text.ToString().Trim();
                    string cSessionEmailAddress = txtEmailAddress.Text.Trim();
                    string cSessionHomeAddress = txtaddress.Text.ToString().Trim();
                    string cSessionUserName = txtUserName.Text.Trim();
                    string cSessionPassword = WebClass1.StringToCodedValue(txtPassword.Text.Trim());
                    bool bSessionIsMultipleHead = nHeads > 1;
                    SaveHeads(dSvrDate.ToShortDateString(),
                                          txtReferenceNo.Text
                                          , txtSponsorNo.Text
                                          , txtBinaryUplineNo.Text
                                          , Convert.ToInt16(ddlBinaryGroup.SelectedValue)
                                          , txtActivationNo.Text
                                          , txtPinNo.Text
                                          , txtIDNo.Text
                                          , primary_id
                                          , cLastName
                                          , cFirstName
                                          , cMiddleName
                                          , cRecip
                                          , cSessionBirthDate
                                          , nSessionAge
                                          , nSessionSex
                                          , 1
                                          , cSessionCountry
                                          , cSessionCountryMobileCode
                                          , cSessionMobileNo
                                          , cSessionEmailAddress
                                          , cPackage
                                          , nHeads
                                          , dSvrDate.ToShortDateString()
                                          , cSessionUserName
                                          , cSessionPassword
                                          , bSessionIsMultipleHead
                                          , 1
                                          , cSessionHomeAddress);

                    //2nd Head -Qualifing Vertical Head
                    string cNewIDNumber = WebClass1.GenerateNewIDNumber();
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , txtIDNo.Text
                               , 1
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 2
                               , cSessionHomeAddress);
                    //3rd Head -QualifingVertical Head
                    string cNewIDNumber2 = WebClass1.GenerateNewIDNumber();
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , txtIDNo.Text
                               , 2
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber2
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber2
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 3
                               , cSessionHomeAddress);
                    string cNewIDNumber4 = WebClass1.GenerateNewIDNumber();
                    // Head 4 hangs under the first generated head (cNewIDNumber) on side 1, with
                    // head_ctr 4.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , cNewIDNumber
                               , 1
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber4
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 4
                               , cSessionHomeAddress);

                    string cNewIDNumber5 = WebClass1.GenerateNewIDNumber();
                    // Head 5 hangs under the second generated head (cNewIDNumber2) on side 2, with
                    // head_ctr 5.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , cNewIDNumber2
                               , 2
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber5
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 5
                               , cSessionHomeAddress);
                    i = 1;
                }
                else if (nHeads == 7)
                {
                    // Seven heads fill a full three-level tree. Head 1 goes under the chosen
                    // upline, heads 2 and 3 under head 1, heads 4 and 5 under head 2, and heads 6
                    // and 7 under head 3, alternating sides 1 and 2. Unlike the 3- and 5-head
                    // cases, heads 2 to 7 name primary_id as their sponsor instead of the typed
                    // sponsor number. Each generated head also uses its own ID as its user name.
                    string cLastName = txtLastName.Text.Trim();
                    string cFirstName = txtFirstName.Text.Trim();
                    string cMiddleName = txtMiddleName.Text.Trim();
                    string cSessionBirthDate = Convert.ToDateTime(cBirthDate).ToShortDateString();
                    int nSessionAge = 0;
                    int nSessionSex = 1;
                    string cSessionCountry = "";
                    string cSessionCountryMobileCode = dllCountryCode.SelectedValue.ToString().Trim();
                    string cSessionMobileNo = txtmobileno.Text.ToString().Trim();
                    string cSessionEmailAddress = txtEmailAddress.Text.Trim();
                    string cSessionHomeAddress = txtaddress.Text.ToString().Trim();
                    string cSessionUserName = txtUserName.Text.Trim();
                    string cSessionPassword = WebClass1.StringToCodedValue(txtPassword.Text.Trim());
                    bool bSessionIsMultipleHead = nHeads > 1;
                    //1st Head -Qualifing Personal Head
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , txtSponsorNo.Text
                               , txtBinaryUplineNo.Text
                               , Convert.ToInt16(ddlBinaryGroup.SelectedValue)
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , txtIDNo.Text
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cSessionUserName
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 1
                               , cSessionHomeAddress);

                    //2nd Head -Qualifing Vertical Head
                    string cNewIDNumber = WebClass1.GenerateNewIDNumber();
                    // Head 2 uses primary_id as sponsor and the card's ID number as upline on side
                    // 1. For example, with primary ID P and card ID A, N1 is sponsored by P and
                    // placed under A.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , primary_id
                               , txtIDNo.Text
                               , 1
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 2
                               , cSessionHomeAddress);
                    //3rd Head -QualifingVertical Head
                    string cNewIDNumber2 = WebClass1.GenerateNewIDNumber();
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , primary_id
                               , txtIDNo.Text
                               , 2
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber2
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber2
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 3
                               , cSessionHomeAddress);

                    string cNewIDNumber3 = WebClass1.GenerateNewIDNumber();
                    // Heads 4 and 5 (this call and the next) both hang under head 2, on sides 1
                    // and 2, with head_ctr 4 and 5.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , primary_id
                               , cNewIDNumber
                               , 1
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber3
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber3
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 4
                               , cSessionHomeAddress);

                    string cNewIDNumber4 = WebClass1.GenerateNewIDNumber();
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , primary_id
                               , cNewIDNumber
                               , 2
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber4
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber4
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 5
                               , cSessionHomeAddress);

                    string cNewIDNumber5 = WebClass1.GenerateNewIDNumber();
                    // Heads 6 and 7 (this call and the next) both hang under head 3, on sides 1
                    // and 2, which completes the seven-node tree.
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , primary_id
                               , cNewIDNumber2
                               , 1
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber5
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber5
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 6
                               , cSessionHomeAddress);

                    string cNewIDNumber6 = WebClass1.GenerateNewIDNumber();
                    SaveHeads(dSvrDate.ToShortDateString(),
                               txtReferenceNo.Text
                               , primary_id
                               , cNewIDNumber2
                               , 2
                               , txtActivationNo.Text
                               , txtPinNo.Text
                               , cNewIDNumber6
                               , primary_id
                               , cLastName
                               , cFirstName
                               , cMiddleName
                               , cRecip
                               , cSessionBirthDate
                               , nSessionAge
                               , nSessionSex
                               , 1
                               , cSessionCountry
                               , cSessionCountryMobileCode
                               , cSessionMobileNo
                               , cSessionEmailAddress
                               , cPackage
                               , nHeads
                               , dSvrDate.ToShortDateString()
                               , cNewIDNumber6
                               , cSessionPassword
                               , bSessionIsMultipleHead
                               , 7
                               , cSessionHomeAddress);
                    i = 1;
                }
                // The card is marked taken only after an insert branch set i. From then on
                // CheckCardDetails reports "Card is already registered" for this card, and the
                // refno count above refuses a second SaveRegistration.
                if (i > 0)
                {
                    using (SqlConnection cn = new SqlConnection(this.cnString))
                    {
                        // This updates every non-cancelled dealcard row with this reference, using
                        // the same server date as the inserted rows.
                        SqlCommand cm = new SqlCommand("update dealcard set istaken=@istaken,regdate=@regdate" +
                            " where refno=@refno and iscancel=0", cn);
                        cm.Parameters.Add("@istaken", SqlDbType.Bit).Value = true;
                        cm.Parameters.Add("@regdate", SqlDbType.DateTime).Value = dSvrDate;
                        cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                        cn.Open();
                        cm.ExecuteNonQuery();

                        cm.Dispose();
                        cn.Close();

                    }
                    // Group 1 picks the active auto_url row, and an empty result skips the
                    // request. When a URL exists, its response is read as XML with DTD processing
                    // prohibited. A network or XML error throws here after the rows and the card
                    // update are already stored, so the user sees an error even though
                    // registration went through.
                    string sUrl = GetAutoRegURL(1);
                    if (sUrl.Length > 0)
                    using (XmlReader reader = XmlReader.Create(sUrl, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                    {
                        var element = XElement.Load(reader);
                    }
                    cMsg = "Registration successful...";
                    string cSourcePage = "Registration";
                    // Response.Redirect ends the request by throwing ThreadAbortException, so on
                    // success the lblMsg line below does not run. The message travels in the query
                    // string instead.
                    Response.Redirect("transaction_successful.aspx?msg=" + cMsg + "&source=" + cSourcePage);
                }
            }
            // Reached when the reference was already registered or the head count matched no
            // branch.
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Inserts one registration row for one head on its own connection and returns the
        /// affected-row count. Unlike the single-head insert, its column list leaves out pkagedes,
        /// birthplace, the address parts, the phones, the occupation and the spouse fields. svrdate
        /// comes from the page's dSvrDate as is, not from a parameter.
        /// </summary>
        public int SaveHeads(string trandate, string refno, string spno, string uplno_m1, int grp, string activeno, string pinno, string idno, string primaryid, string sname,
                          string fname, string mname, string recip, string bdate, int age, int sex, int cstat, string country, string mobile_countrycode, string mobileno, string emailadd, string pkagecod, int heads,
                          string regdate, string usrname, string codedpword, bool ismultiple_head, int head_ctr, string homeadd)
        {
            int i = 0;
            using (SqlConnection cn1 = new SqlConnection(this.cnString))
            {
                SqlCommand cm1 = new SqlCommand("insert into registration" +
                    " (svrdate,trandate,refno,spno,uplno_m1,grp,activeno,pinno" +
                    " ,idno,primaryid,sname,fname,mname,recip,bdate " +
                    ", age,sex,cstat,country,mobile_countrycode,mobileno,emailadd,pkagecod,heads" +
                    ",regdate,usrname,codedpword,ismultiple_head,head_ctr,homadd)" +
                    " VALUES (@svrdate,@trandate,@refno,@spno,@uplno_m1,@grp,@activeno,@pinno" +
                    ",@idno,@primaryid,@sname,@fname,@mname,@recip,@bdate " +
                    ", @age,@sex,@cstat,@country,@mobile_countrycode,@mobileno,@emailadd,@pkagecod,@heads" +
                    ",@regdate,@usrname,@codedpword,@ismultiple_head,@head_ctr,@homadd)", cn1);
                cm1.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                // trandate and regdate arrive as short-date strings and become datetime when the
                // command runs, so they carry no time of day.
                cm1.Parameters.Add("@trandate", SqlDbType.DateTime).Value = trandate;
                cm1.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                cm1.Parameters.Add("@spno", SqlDbType.Char).Value = spno.ToString().Trim();
                cm1.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                cm1.Parameters.Add("@grp", SqlDbType.SmallInt).Value = grp;
                cm1.Parameters.Add("@activeno", SqlDbType.Char).Value = activeno;
                cm1.Parameters.Add("@pinno", SqlDbType.Char).Value = pinno;
                cm1.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cm1.Parameters.Add("@primaryid", SqlDbType.Char).Value = primaryid;
                cm1.Parameters.Add("@fname", SqlDbType.VarChar).Value = fname;
                cm1.Parameters.Add("@sname", SqlDbType.VarChar).Value = sname;
                cm1.Parameters.Add("@mname", SqlDbType.VarChar).Value = mname;
                cm1.Parameters.Add("@recip", SqlDbType.VarChar).Value = recip;
                cm1.Parameters.Add("@bdate", SqlDbType.SmallDateTime).Value = bdate;
                cm1.Parameters.Add("@age", SqlDbType.SmallInt).Value = age;
                cm1.Parameters.Add("@sex", SqlDbType.SmallInt).Value = sex;
                cm1.Parameters.Add("@cstat", SqlDbType.SmallInt).Value = cstat;
                cm1.Parameters.Add("@country", SqlDbType.VarChar).Value = country;
                cm1.Parameters.Add("@mobile_countrycode", SqlDbType.VarChar).Value = mobile_countrycode;
                cm1.Parameters.Add("@mobileno", SqlDbType.Char).Value = mobileno.ToString().Trim();
                cm1.Parameters.Add("@emailadd", SqlDbType.VarChar).Value = emailadd;
                cm1.Parameters.Add("@homadd", SqlDbType.VarChar).Value = homeadd.ToString().Trim();
                cm1.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                cm1.Parameters.Add("@heads", SqlDbType.SmallInt).Value = heads;
                cm1.Parameters.Add("@regdate", SqlDbType.DateTime).Value = regdate;
                cm1.Parameters.Add("@usrname", SqlDbType.VarChar).Value = usrname.ToString().Trim();
                // The coded password is computed from the password box each time an insert runs,
                // so every head of one registration stores the same coded value.
                cm1.Parameters.Add("@codedpword", SqlDbType.VarChar).Value = WebClass1.StringToCodedValue(txtPassword.Text.Trim());
                cm1.Parameters.Add("@ismultiple_head", SqlDbType.Bit).Value = ismultiple_head;
                cm1.Parameters.Add("@head_ctr", SqlDbType.SmallInt).Value = head_ctr;

                cn1.Open();
                i = cm1.ExecuteNonQuery();
                cm1.Dispose();
                cn1.Close();
            }
            return i;
        }

        /// <summary>
        /// Reads the session value "cid" and redirects when it is unusable: DBNull goes to index
        /// with msg=null1, null goes to index with msg=nullaccount, and an empty or whitespace
        /// string goes to genealogy. Response.Redirect ends the request, so a value only comes back
        /// when the trimmed string is non-empty. Being static, the method works through
        /// HttpContext.Current and needs a live request with session state.
        /// </summary>
        public static string GetSessionCUN()
        {
            string cSessionCUN = "";
            object objSessionCUN = System.Web.HttpContext.Current.Session["cid"];
            if (objSessionCUN == System.DBNull.Value)
            {
                System.Web.HttpContext.Current.Response.Redirect("~/index.aspx?msg=null1");
            }

            if (objSessionCUN != null)
            {
                cSessionCUN = objSessionCUN.ToString().Trim();

                if (cSessionCUN.Length <= 0)
                {
                    System.Web.HttpContext.Current.Response.Redirect("~/genealogy.aspx");
                }
            }
            else
            {
                System.Web.HttpContext.Current.Response.Redirect("~/index.aspx?msg=nullaccount");
            }
            return cSessionCUN;
        }

        /// <summary>
        /// Returns the url of the active (stat=1) auto_url row for the group, or an empty string.
        /// ExecuteScalar yields null when no row matches and DBNull for a NULL url. Null passes the
        /// DBNull test, but Convert.ToString turns it into an empty string, so both cases give "".
        /// With several active rows, the first row returned is used.
        /// </summary>
        public string GetAutoRegURL(int group_id)
        {
            string sAutoRegURL = "";
            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                SqlCommand cm = new SqlCommand(@"select url from auto_url where group_id=@group_id and stat=1", cn);
                cm.Parameters.Add("@group_id", SqlDbType.SmallInt).Value = group_id;
                cn.Open();
                object objAutoRegURL = cm.ExecuteScalar();
                if (objAutoRegURL != DBNull.Value)
                {
                    sAutoRegURL = Convert.ToString(objAutoRegURL);
                }
                cm.Dispose();
            }
            return sAutoRegURL;
        }

        /// <summary>
        /// Setup runs only on the first request, not on postbacks. The query parameters sponsorid,
        /// placementid and grp preset the sponsor and binary placement. For example,
        /// ?sponsorid=S&amp;placementid=P&amp;grp=1 fills the sponsor and upline boxes with their
        /// names, selects group 1 and hides the upline panel. The birth date box defaults to the
        /// server date, and the country list is loaded.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack == false)
            {
                object sponsorid = Request.QueryString["sponsorid"];
                object placementid = Request.QueryString["placementid"];
                object grp = Request.QueryString["grp"];
                this.txtbdate.Text = dSvrDate.ToShortDateString().Trim();
                // With all three parameters present, the sponsor and control panels start locked.
                // The NEW-card branch of CheckCardDetails enables both panels again once a valid
                // card is entered.
                if (sponsorid != null &&
                    placementid != null &&
                    grp != null)
                {


                    pnl_sponsor_info.Enabled = false;

                    pnl_controlpanel.Enabled = false;
                }
                else
                {
                    pnl_sponsor_info.Enabled = true;
                    pnl_sponsor_info.Visible = true;
                }

                // sponsorid is not required on this path. When it is missing,
                // Convert.ToString(null) gives an empty string, so the sponsor number box ends up
                // blank.
                if (placementid != null && grp != null)
                {
                    string cSponsorNo = Convert.ToString(sponsorid);
                    string cPlacementNo = Convert.ToString(placementid);
                    string cGroup = Convert.ToString(grp);
                    txtSponsorNo.Text = cSponsorNo.ToString().Trim();
                    txtSponsorName.Text = WebClass1.GetMemberName(cSponsorNo.ToString().Trim());
                    txtBinaryUplineNo.Text = cPlacementNo.ToString();
                    txtBinaryUplineName.Text = WebClass1.GetMemberName(txtBinaryUplineNo.Text);
                    ddlBinaryGroup.SelectedValue = cGroup.ToString();
                    // Group value "0" means no group is chosen. With an upline and a real group,
                    // the upline panel is hidden and disabled so the preset placement is not
                    // rendered for editing; otherwise it stays open for entry.
                    if (txtBinaryUplineNo.Text.Length >= 1 && ddlBinaryGroup.SelectedValue != "0")
                    {
                        pnl_sponsor_info.Visible = true;
                        pnl_upline_info.Visible = false;
                        pnl_upline_info.Enabled = false;
                    }
                    else
                    {
                        pnl_sponsor_info.Visible = true;
                        pnl_upline_info.Visible = true;
                        pnl_upline_info.Enabled = true;
                    }
                }
                this.LoadCountryMobileCode();
                this.txtReferenceNo.Focus();
            }
        }

        /// <summary>
        /// Rebuilds the country dropdown from the country table. Each entry shows "COUNTRY - code"
        /// and has the raw country_code as its value. Items are cleared first, so calling the
        /// method again does not duplicate entries. When any row exists, value 63 is preselected,
        /// and dllCountryCode_SelectedIndexChanged also treats that value as a special case.
        /// </summary>
        protected void LoadCountryMobileCode()
        {
            this.dllCountryCode.Items.Clear();

            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                SqlCommand cm = new SqlCommand("SELECT country, country_code FROM country", cn);
                cn.Open();
                using (SqlDataReader dr = cm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            System.Web.UI.WebControls.ListItem lstCountryCode = new System.Web.UI.WebControls.ListItem();
                            lstCountryCode.Text = dr["country"].ToString().ToUpper().Trim() + " - " + dr["country_code"].ToString().Trim();
                            lstCountryCode.Value = dr["country_code"].ToString();
                            this.dllCountryCode.Items.Add(lstCountryCode);
                        }
                    }
                    if (dr.HasRows)
                    {
                        this.dllCountryCode.SelectedValue = "63";
                    }
                    cm.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// A variant of the sponsor lookup. On a valid sponsor it locks the three name boxes
        /// instead of unlocking them; on failure it sets bIsErr with an empty message. On both
        /// paths it clears the user name box through cUsername.
        /// </summary>
        protected void txtSponsorID_TextChanged(object sender, EventArgs e)
        {
            string cUsername = "";
            string cSponsorID = WebClass1.GetMemberName(txtSponsorNo.Text);
            if (cSponsorID.Trim().Length <= 0)
            {
                txtSponsorNo.Focus();
                btnsubmit.Enabled = false;
                cMsg = "";
                bIsErr = true;
            }
            else
            {
                txtBinaryUplineNo.Focus();

                txtFirstName.Enabled = false;
                txtLastName.Enabled = false;
                txtMiddleName.Enabled = false;
                btnsubmit.Enabled = true;
            }
            txtSponsorName.Text = cSponsorID.ToUpper();
            txtUserName.Text = cUsername;
            lblMsg.Text = cMsg;
        }

        protected void txtPlacementID_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Handles an entered primary ID. An empty or whitespace value sets the error message.
        /// Otherwise the credential boxes are hidden, the sponsor, reference and name boxes are
        /// cleared with empty locals, and submit is enabled. TryParse of the empty birth-date
        /// string returns false and leaves dt at DateTime.MinValue.
        /// </summary>
        protected void txtExistingPrimaryID_TextChanged(object sender, EventArgs e)
        {
            string cPrimaryID = txtPrimaryID.Text;
            if (cPrimaryID.Trim().Length <= 0)
            {
                cMsg = "Invalid Enteprise ID";
                bIsErr = true;
            }
            else
            {
                txtUserName.Visible = false;
                txtPassword.Visible = false;
                txtConfirmPassword.Visible = false;
                string cSponsorNo = "";
                string cSponsorName = "";
                string cLastName = "";
                string cFirstName = "";
                string cMiddleName = "";
                string cBirthDate = "";
                string cEmailAddress = "";
                string cUserName = "";

                txtSponsorNo.Text = cSponsorNo;
                txtSponsorName.Text = cSponsorName;

                txtReferenceNo.Text = "";
                txtFirstName.Text = cFirstName;
                txtLastName.Text = cLastName;
                txtMiddleName.Text = cMiddleName;
                DateTime.TryParse(cBirthDate, out DateTime dt);
                btnsubmit.Enabled = true;
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Editing the reference number runs the full four-value card check again, the same as
        /// editing the ID number does below.
        /// </summary>
        protected void txtReferenceNumber_TextChanged(object sender, EventArgs e)
        {
            this.CheckCardDetails();
        }

        /// <summary>
        /// Checks the placement in two stages. WebClass1.CheckBinaryUpline runs first, and its rows
        /// supply binary_name, msg and iserr, with the last row winning. Only when that stage
        /// passes does CheckBinaryUplineInRegistration test pending registration rows, and its
        /// single row overwrites the name, message and flag. An empty table at either stage reports
        /// "Enterprise ID not found". Convert.ToInt16 throws if the group dropdown holds a
        /// non-numeric value.
        /// </summary>
        protected void CheckBinary()
        {
            txtBinaryUplineNo.Focus();
            int nGroup = Convert.ToInt16(ddlBinaryGroup.SelectedValue);

            DataTable dt1 = WebClass1.CheckBinaryUpline(txtBinaryUplineNo.Text, nGroup);
            if (dt1.Rows.Count <= 0)
            {
                cMsg = "Enterprise ID not found";
                txtBinaryUplineName.Text = "";
                bIsErr = true;
            }
            else
            {
                foreach (DataRow dr in dt1.Rows)
                {
                    txtBinaryUplineName.Text = dr["binary_name"].ToString();
                    cMsg = dr["msg"].ToString();
                    bIsErr = Convert.ToBoolean(dr["iserr"]);
                }

                if (bIsErr == false)
                {
                    dt1.Clear();
                    DataTable reg = CheckBinaryUplineInRegistration(txtBinaryUplineNo.Text, nGroup);
                    if (reg.Rows.Count <= 0)
                    {
                        cMsg = "Enterprise ID not found";
                        txtBinaryUplineName.Text = "";
                        bIsErr = true;
                    }
                    else
                    {
                        foreach (DataRow dr in reg.Rows)
                        {
                            txtBinaryUplineName.Text = dr["binary_name"].ToString();
                            cMsg = dr["msg"].ToString();
                            bIsErr = Convert.ToBoolean(dr["iserr"]);
                        }
                        reg.Dispose();
                    }
                }
                ddlBinaryGroup.Focus();
            }
            dt1.Dispose();
            // Later Focus calls replace earlier ones, so focus ends on the first name box only
            // when both stages pass. After a lookup that ran, the group dropdown keeps focus on
            // error.
            if (bIsErr == false)
            {
                txtFirstName.Focus();
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Delegates straight to CheckBinary, without the group-selected guard that
        /// txtBinaryUplineNo_TextChanged applies.
        /// </summary>
        protected void txtBinaryUplineID_TextChanged(object sender, EventArgs e)
        {
            this.CheckBinary();
        }

        protected void txtIdNumber_TextChanged(object sender, EventArgs e)
        {
            this.CheckCardDetails();
        }

        /// <summary>
        /// Returns true when any registration row, cancelled or not, already uses this user name.
        /// SQL Server's = comparison ignores trailing spaces, so "ann" and "ann " count as the same
        /// name. A count above 32767 would throw OverflowException.
        /// </summary>
        private bool CheckDuplicateUserNameInRegistration(string username)
        {
            bool bIsDuplicateUsername = false;
            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                SqlCommand cm = new SqlCommand("select count(usrname) as cnt from registration" +
                    " where usrname=@usrname", cn);
                cm.Parameters.Add("@usrname", SqlDbType.Char).Value = username;
                cn.Open();
                object obj = cm.ExecuteScalar();
                if (obj != DBNull.Value)
                {
                    bIsDuplicateUsername = Convert.ToInt16(obj) > 0;
                }
                cm.Dispose();
            }
            return bIsDuplicateUsername;
        }

        /// <summary>
        /// Follows the same pattern for idno. There is no iscancel filter, so cancelled
        /// registrations also count as duplicates.
        /// </summary>
        private bool CheckDuplicateIDNumberInRegistration(string idno)
        {
            bool bIsDuplicateIDNo = false;
            using (SqlConnection cn = new SqlConnection(this.cnString))
            {
                SqlCommand cm = new SqlCommand("select count(idno) as cnt from registration" +
                    " where idno=@idno", cn);
                cm.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cn.Open();
                object obj = cm.ExecuteScalar();
                if (obj != DBNull.Value)
                {
                    bIsDuplicateIDNo = Convert.ToInt16(obj) > 0;
                }
                cm.Dispose();
            }
            return bIsDuplicateIDNo;
        }

        /// <summary>
        /// Delegates to GetSponsorDetails, while the TextChanged1 and TextChanged2 variants call
        /// CheckSponsorNo instead.
        /// </summary>
        protected void txtSponsorNo_TextChanged(object sender, EventArgs e)
        {
            this.GetSponsorDetails();
        }

        /// <summary>
        /// Sponsor check with panel locking. On success it unlocks the group, name boxes and
        /// submit, then locks the sponsor panel so the accepted sponsor stays fixed. On failure it
        /// reopens the sponsor panel and disables submit. On both paths the user name box is
        /// cleared.
        /// </summary>
        protected void GetSponsorDetails()
        {
            string cUsername = "";
            string cSponsorID = WebClass1.GetMemberName(txtSponsorNo.Text.ToString().Trim());
            if (cSponsorID.Trim().Length <= 0)
            {
                txtSponsorNo.Focus();
                btnsubmit.Enabled = false;
                this.pnl_sponsor_info.Enabled = true;
                cMsg = "Invalid Sponsor ID";
                bIsErr = true;
            }
            else
            {
                ddlBinaryGroup.Enabled = true;
                txtBinaryUplineNo.Focus();

                txtFirstName.Enabled = true;
                txtLastName.Enabled = true;
                txtMiddleName.Enabled = true;
                btnsubmit.Enabled = true;
                this.pnl_sponsor_info.Enabled = false;
            }
            txtSponsorName.Text = cSponsorID.ToUpper();
            txtUserName.Text = cUsername;
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Rejects an upline typed before a group is chosen: value "0" clears the upline box and
        /// moves focus to the group. Otherwise cMsg is reset first, so only CheckBinary's outcome
        /// is shown.
        /// </summary>
        protected void txtBinaryUplineNo_TextChanged(object sender, EventArgs e)
        {
            if (ddlBinaryGroup.SelectedValue == "0")
            {
                cMsg = "Please Select Binary Group";
                txtBinaryUplineNo.Text = "";
                ddlBinaryGroup.Focus();
            }
            else
            {
                cMsg = "";
                this.CheckBinary();
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// These numbered handler variants only forward to the shared checks, so a change in
        /// behaviour belongs in the called method.
        /// </summary>
        protected void txtSponsorNo_TextChanged1(object sender, EventArgs e)
        {
            CheckSponsorNo();
        }

        protected void txtBinaryUplineNo_TextChanged1(object sender, EventArgs e)
        {
            this.CheckBinary();
        }

        /// <summary>
        /// First register handler. It runs the agreement and group checks, the binary check, the
        /// crossline check, a fixed-date age test, the credential and reference checks, the
        /// duplicate checks and finally SaveRegistration. Both opening checks always run, and the
        /// group message wins when both fail. Every later stage runs only while bIsErr is false, so
        /// the first failing stage stops the rest.
        /// </summary>
        protected void btnRegister_Click1(object sender, EventArgs e)
        {
            if (chkAgreement.Checked == false)
            {
                cMsg = "You must agree to the Terms and Conditions";
                bIsErr = true;
            }
            if (ddlBinaryGroup.SelectedValue == "0")
            {
                cMsg = "Invalid Binary Groupd";
                bIsErr = true;
            }

            if (bIsErr == false)
            {
                this.CheckBinary();
            }

            if (bIsErr == false)
            {
                // WebClass1.CheckCrossline decides whether the placement is a crossline. True
                // rejects and reopens the sponsor panel; false locks that panel for the rest of
                // the flow.
                bool bResult1 = WebClass1.CheckCrossline(txtBinaryUplineNo.Text, txtSponsorNo.Text);
                if (bResult1 == true)
                {
                    cMsg = "Crossline is not allowed";
                    bIsErr = true;
                    pnl_sponsor_info.Enabled = true;
                }
                else
                {
                    pnl_sponsor_info.Enabled = false;
                }
            }

            if (bIsErr == false)
            {
                // The age test uses the fixed string 01/01/1900, not the birth date box. It parses
                // the same way under month-first and day-first cultures, since day and month are
                // both 01. 6570 days is 18 × 365, and counting from 1900-01-01 that limit is
                // reached on 1917-12-28, so any later server date passes.
                int nMonth, nDay, nYear;
                bool bResult2 = int.TryParse("01", out nMonth);
                bool bResult3 = int.TryParse("01", out nDay);
                bool bResult4 = int.TryParse("1900", out nYear);
                if (bResult2 == false || bResult3 == false || bResult4 == false)
                {
                    cMsg = "Invalid Birth Date";
                    bIsErr = true;
                }
                else
                {
                    cBDate = "01" + "/" + "01" + "/" + "1900";
                    DateTime dDT;
                    bool bResult = DateTime.TryParse(cBDate, out dDT);
                    if (bResult == false)
                    {
                        cMsg = "Invalid date";
                        bIsErr = true;
                    }
                    else
                    {
                        DateTime dBday = Convert.ToDateTime(dSvrDate);
                        DateTime dDate = Convert.ToDateTime(cBDate);
                        TimeSpan nTS = dBday - dDate; // Subtract dates
                        double nDays = nTS.TotalDays;
                        if (nDays < 6570)
                        {
                            cMsg = "Member must be atleast 18 years of age";
                            bIsErr = true;
                        }
                    }
                }
            }

            if (bIsErr == false)
            {
                // The user name test uses the untrimmed length, so a name made only of spaces
                // passes here, while the password is tested after trimming.
                if (txtUserName.Text.Length <= 0)
                {
                    cMsg = "User name required";
                    bIsErr = true;
                }
                if (bIsErr == false && txtPassword.Text.Trim().Length <= 0)
                {
                    cMsg = "Password required";
                    bIsErr = true;
                }
            }

            if (bIsErr == false && txtReferenceNo.Text.Trim().Length <= 0)
            {
                cMsg = "Invalid reference number";
                bIsErr = true;
            }
            // A reference already present in member_h belongs to an existing member, and a match
            // blocks the registration.
            if (bIsErr == false)
            {
                int nCount = 0;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select count(refno) as cnt from member_h" +
                        " where refno=@refno", cn);
                    cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != DBNull.Value)
                    {
                        nCount = Convert.ToInt16(obj);
                    }
                    cm.Dispose();
                }
                if (nCount > 0)
                {
                    cMsg = "Reference number already exist. Please try again";
                    bIsErr = true;
                }
            }

            if (bIsErr == false && txtUserName.Text.Trim().Length > 0)
            {
                int nCount1 = 0;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select count(usrname) as cnt from web_users" +
                        " where usrname=@usrname", cn);
                    cm.Parameters.Add("@usrname", SqlDbType.Char).Value = txtUserName.Text.Trim();
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != DBNull.Value)
                    {
                        nCount1 = Convert.ToInt16(obj);
                    }
                    cm.Dispose();
                }
                // The duplicate user name message is skipped when the password box holds exactly
                // six asterisks. For example, a user name that already exists in web_users,
                // entered with that password, goes on to the later checks.
                if (nCount1 > 0 && txtPassword.Text.Trim() != "******")
                {
                    cMsg = "User Name already exist. Please try again.";
                    bIsErr = true;
                }
            }

            if (bIsErr == false)
            {
                int nCount = 0;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select count(refno) as cnt from member_h" +
                        " where refno=@refno", cn);
                    cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != DBNull.Value)
                    {
                        nCount = Convert.ToInt16(obj);
                    }
                    cm.Dispose();
                }
                if (nCount > 0)
                {
                    cMsg = "Reference Number already exist. Please try again";
                    bIsErr = true;
                }

                else
                {
                    // The card check runs again here, refreshing the names and reference from
                    // dealcard and setting bIsErr if the card is no longer valid. The registration
                    // ID test runs either way and may overwrite cMsg.
                    this.CheckCardDetails();

                    bool bIsDuplicate = CheckDuplicateIDNumberInRegistration(txtIDNo.Text);
                    if (bIsDuplicate == true)
                    {
                        cMsg = "Duplicate Enterprise ID found in registration...";
                        bIsErr = true;
                    }

                    if (bIsErr == false)
                    {
                        int ncount1 = WebClass1.CountDuplicateIDNumber(txtIDNo.Text);
                        // A positive WebClass1.CountDuplicateIDNumber sets only the message.
                        // bIsErr stays false, but SaveRegistration is not reached on this path.
                        if (ncount1 > 0)
                        {
                            cMsg = "Enterprise ID  already exist. Please consult helpdesk";
                        }
                        else
                        {
                            bool bIsDuplicateUN = this.CheckDuplicateUserNameInRegistration(txtUserName.Text.Trim());
                            if (bIsDuplicateUN == true)
                            {
                                cMsg = "User name already exist..";
                                bIsErr = true;
                            }
                            else
                            {
                                // SaveRegistration redirects on success, so the lblMsg line below
                                // runs only when it stops early.
                                this.SaveRegistration();
                            }
                        }
                    }
                }
            }

            lblMsg.Text = cMsg;
        }

        protected void txtSponsorNo_TextChanged2(object sender, EventArgs e)
        {
            this.CheckSponsorNo();
        }

        /// <summary>
        /// This variant tests SelectedIndex instead of the value, so whatever item sits first in
        /// the list counts as unselected. It keeps the typed upline rather than clearing it.
        /// </summary>
        protected void txtBinaryUplineNo_TextChanged2(object sender, EventArgs e)
        {
            if (ddlBinaryGroup.SelectedIndex <= 0)
            {
                cMsg = "Please select Binary group";
                bIsErr = true;
            }
            else
            {
                this.CheckBinary();
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Second register handler. It runs the same chain as btnRegister_Click1, plus mobile and
        /// password-confirmation checks and an upline name walk, and its third database check tests
        /// the enterprise ID in member_h instead of repeating the reference test. The first three
        /// checks all run, so the last failing message shows: a short mobile number with an
        /// unticked agreement reports only the agreement message.
        /// </summary>
        protected void btnRegister_Click2(object sender, EventArgs e)
        {
            // The mobile number needs more than 9 characters. With country 63 the box allows at
            // most 10, so exactly 10 characters is the only accepted length there.
            if (txtmobileno.Text == null || txtmobileno.Text.Length <= 9)
            {
                cMsg = "Invalid Mobile Number!";
                bIsErr = true;
            }
            // Both passwords are compared after trimming, so trailing spaces alone do not count as
            // a mismatch.
            if (txtPassword.Text.ToString().Trim() != txtConfirmPassword.Text.ToString().Trim())
            {
                cMsg = "Pawssword and Confirmation Password Does Not Match!";
                bIsErr = true;
            }

            if (chkAgreement.Checked == false)
            {
                cMsg = "You must agree to the Terms and Conditions";
                bIsErr = true;
            }

            if (bIsErr == false)
            {
                this.CheckBinary();
            }

            if (bIsErr == false)
            {
                bool bResult1 = WebClass1.CheckCrossline(txtBinaryUplineNo.Text, txtSponsorNo.Text);

                if (bResult1 == true)
                {
                    cMsg = "Crossline is not allowed";
                    bIsErr = true;
                    pnl_sponsor_info.Enabled = true;
                }
                else
                {

                    pnl_sponsor_info.Enabled = false;
                    // fullname joins the uppercased first-name, last-name and middle-name boxes in
                    // that order with no separators. The same three values go to
                    // CountMemberNameInMemberH in the order lastname, firstname, middlename.
                    string lastname = txtFirstName.Text.Trim().ToUpper();
                    string firstname = txtLastName.Text.Trim().ToUpper();
                    string middlename = txtMiddleName.Text.Trim().ToUpper();
                    string fullname = lastname + firstname + middlename;
                    int count = WebClass1.CountMemberNameInMemberH(lastname, firstname, middlename);
                    if (count > 0)
                    {
                        Boolean ctr1 = true;
                        string testupline = "";
                        string testuplineno = txtBinaryUplineNo.Text;
                        string testname1 = fullname;
                        string testname = "";
                        string newupline = "";
                        string full1;
                        // Once the member's name is known to exist, fullname is compared with
                        // WebClass1.GetFullName of the chosen upline. An equal name stops the walk
                        // before any query runs.
                        full1 = WebClass1.GetFullName(txtBinaryUplineNo.Text);
                        if (full1 == fullname)
                        {
                            ctr1 = false;
                            bResult1 = false;
                        }
                        // Each pass reads uplno_m1 of the current ID from member_h and gets that
                        // ancestor's full name. If the name differs, the next ID examined is
                        // WebClass1.GetBinaryUpline of that ancestor; if it matches, the walk
                        // stops. The walk also stops when the current ID has no member_h row or
                        // the ancestor ID is blank. Example: upline U whose member_h upline is V,
                        // with a different name, leads to querying GetBinaryUpline(V) on the next
                        // pass.
                        while (ctr1 == true)
                        {
                            using (SqlConnection cn = new SqlConnection(this.cnString))
                            {
                                SqlCommand cm = new SqlCommand("select uplno_m1 from member_h" +
                                    " where idno=@uplno_m1", cn);
                                cm.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = testuplineno;
                                cn.Open();
                                SqlDataReader dr = cm.ExecuteReader();
                                if (dr.HasRows == false)
                                {
                                    ctr1 = false;
                                }
                                while (dr.Read())
                                {
                                    testuplineno = dr["uplno_m1"].ToString();
                                    testname = WebClass1.GetFullName(testuplineno);
                                    if (testname1 != testname)
                                    {
                                        newupline = WebClass1.GetBinaryUpline(testuplineno);
                                    }
                                    else
                                    {
                                        ctr1 = false;
                                        bResult1 = false;
                                    }
                                }
                                if (testuplineno.Trim().Length <= 0)
                                {
                                    ctr1 = false;
                                }
                                cm.Dispose();
                                dr.Dispose();
                                cn.Close();
                            }
                            testuplineno = newupline;
                        }
                    }
                }

            }

            // Runs the same fixed-date age test as btnRegister_Click1, with the same 6570-day
            // threshold.
            if (bIsErr == false)
            {
                int nMonth, nDay, nYear;
                bool bResult2 = int.TryParse("01", out nMonth);
                bool bResult3 = int.TryParse("01", out nDay);
                bool bResult4 = int.TryParse("1900", out nYear);
                if (bResult2 == false || bResult3 == false || bResult4 == false)
                {
                    cMsg = "Invalid Birth Date";
                    bIsErr = true;
                }
                else
                {
                    cBDate = "01" + "/" + "01" + "/" + "1900";
                    DateTime dDT;
                    bool bResult = DateTime.TryParse(cBDate, out dDT);
                    if (bResult == false)
                    {
                        cMsg = "Invalid date";
                        bIsErr = true;
                    }
                    else
                    {
                        DateTime dBday = Convert.ToDateTime(dSvrDate);
                        DateTime dDate = Convert.ToDateTime(cBDate);
                        TimeSpan nTS = dBday - dDate; // Subtract dates
                        double nDays = nTS.TotalDays;
                        if (nDays < 6570)
                        {
                            cMsg = "Member must be atleast 18 years of age";
                            bIsErr = true;
                        }
                    }
                }
            }

            if (bIsErr == false)
            {
                if (txtUserName.Text.Length <= 0)
                {
                    cMsg = "User name required";
                    bIsErr = true;
                }
                if (bIsErr == false && txtPassword.Text.Trim().Length <= 0)
                {
                    cMsg = "Password required";
                    bIsErr = true;
                }
            }

            if (bIsErr == false && txtReferenceNo.Text.Trim().Length <= 0)
            {
                cMsg = "Invalid reference number";
                bIsErr = true;
            }

            if (bIsErr == false)
            {
                int nCount = 0;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select count(refno) as cnt from member_h" +
                        " where refno=@refno", cn);
                    cm.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != DBNull.Value)
                    {
                        nCount = Convert.ToInt16(obj);
                    }
                    cm.Dispose();
                }

                if (nCount > 0)
                {
                    cMsg = "Reference number already exist. Please try again";
                    bIsErr = true;
                }
            }

            if (bIsErr == false && txtUserName.Text.Trim().Length > 0)
            {
                int nCount = 0;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select count(usrname) as cnt from web_users" +
                        " where usrname=@usrname", cn);
                    cm.Parameters.Add("@usrname", SqlDbType.Char).Value = txtUserName.Text.Trim();
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != DBNull.Value)
                    {
                        nCount = Convert.ToInt16(obj);
                    }
                    cm.Dispose();
                    cn.Close();
                }
                if (nCount > 0 && txtPassword.Text.Trim() != "******")
                {
                    cMsg = "User Name already exist. Please try again.";
                    bIsErr = true;
                }
            }

            // Counts member_h rows holding this ID number, so an ID already held by a member
            // blocks the registration with the enterprise ID message before the card check runs
            // again.
            if (bIsErr == false)
            {
                int nCount = 0;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select count(refno) as cnt from member_h" +
                        " where idno=@idno", cn);
                    cm.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNo.Text;
                    cn.Open();
                    object obj = cm.ExecuteScalar();
                    if (obj != DBNull.Value)
                    {
                        nCount = Convert.ToInt16(obj);
                    }
                    cm.Dispose();
                    cn.Close();
                }
                if (nCount > 0)
                {
                    cMsg = "Enterprise ID  already exist. Please try again";
                    bIsErr = true;
                }
                else
                {
                    // Refreshes the card data and the error flag the same way as in
                    // btnRegister_Click1. The registration ID duplicate test then runs even if the
                    // card check failed.
                    this.CheckCardDetails();
                    bool bIsDuplicate = CheckDuplicateIDNumberInRegistration(txtIDNo.Text);
                    if (bIsDuplicate == true)
                    {
                        cMsg = "Duplicate Enterprise ID  found in registration...";
                        bIsErr = true;
                    }

                    if (bIsErr == false)
                    {
                        int ncount1 = WebClass1.CountDuplicateIDNumber(txtIDNo.Text);
                        if (ncount1 > 0)
                        {
                            cMsg = "Enterprise ID  already exist. Please consult helpdesk";
                        }
                        else
                        {
                            bool bIsDuplicateUN = this.CheckDuplicateUserNameInRegistration(txtUserName.Text.Trim());
                            if (bIsDuplicateUN == true)
                            {
                                cMsg = "User name already exist..";
                                bIsErr = true;
                            }
                            else
                            {
                                this.SaveRegistration();
                            }
                        }
                    }
                }
            }

            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// After a valid card check, finds the earliest member_h entry (lowest autoid) with exactly
        /// the card's first, last and middle names. If there is none, the card's own ID number
        /// becomes the primary ID. If one is found, its idno becomes the primary ID,
        /// CountExistingName unlocks the credentials, and the email box is filled from
        /// WebClass1.GetAccountInformation, with the last row winning. Focus then goes to the
        /// sponsor box, or to the activation box on error.
        /// </summary>
        protected void txtIDNo_TextChanged(object sender, EventArgs e)
        {
            this.CheckCardDetails();
            if (bIsErr == false)
            {
                string primary_id_sponsor = "";
                DateTime bdate;
                using (SqlConnection cn = new SqlConnection(this.cnString))
                {
                    SqlCommand cm = new SqlCommand("select top 1 idno,bdate from member_h" +
                        " where fname=@fname and sname=@sname and mname=@mname order by autoid", cn);
                    cm.Parameters.Add("@fname", SqlDbType.VarChar).Value = txtFirstName.Text.Trim();
                    cm.Parameters.Add("@sname", SqlDbType.VarChar).Value = txtLastName.Text.Trim();
                    cm.Parameters.Add("@mname", SqlDbType.VarChar).Value = txtMiddleName.Text.Trim();
                    cn.Open();
                    SqlDataReader dr = cm.ExecuteReader();
                    if (dr.HasRows == false)
                    {
                        txtPrimaryID.Text = txtIDNo.Text;
                    }
                    while (dr.Read())
                    {
                        primary_id_sponsor = dr["idno"].ToString();
                        txtPrimaryID.Text = primary_id_sponsor;
                        // The matched member must have a non-null bdate; DBNull makes
                        // Convert.ToDateTime throw InvalidCastException.
                        bdate = Convert.ToDateTime(dr["bdate"]);
                        CountExistingName();
                        DataTable dtAccountInformation = WebClass1.GetAccountInformation(primary_id_sponsor);
                        foreach (DataRow dr1 in dtAccountInformation.Rows)
                        {
                            txtEmailAddress.Text = dr1["emailadd"].ToString();
                        }
                    }
                    cm.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }
            if (bIsErr == false)
            {
                txtSponsorNo.Focus();
            }
            else
            {
                txtActivationNo.Focus();
            }

        }

        /// <summary>
        /// Leaves for the home page without saving anything on this form.
        /// </summary>
        protected void Button1_Click1(object sender, EventArgs e)
        {
            Response.Redirect("~/home.aspx");
        }

        /// <summary>
        /// Country 63 limits the mobile box to 10 characters and any other code to 20. The number
        /// is cleared so that a value typed under one limit does not carry over to the other.
        /// </summary>
        protected void dllCountryCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.dllCountryCode.SelectedValue == "63")
            {
                this.txtmobileno.MaxLength = 10;
            }
            else
            {
                this.txtmobileno.MaxLength = 20;
            }
            this.txtmobileno.Text = "";
        }
    }
}
