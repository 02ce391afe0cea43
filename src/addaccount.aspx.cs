/*
 * Registers an additional account for an existing member. Page_Load takes the primary ID,
 * placement ID and binary group from the query string, and loads the primary member's sponsor and
 * names from member_h into ViewState-backed properties that survive postbacks. A register click
 * runs a chain of checks: group, placement slot, crossline, age from a fixed birth date, reference
 * number, card and ID number. Once bIsErr is set, most later steps are skipped, and the last
 * message in cMsg is shown in lblMsg. SaveRegistration then writes one, three, five or seven
 * registration rows according to the card's heads count, marks the card taken and redirects to
 * genealogy.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Data;

namespace Dashboard
{
    public partial class addaccount : System.Web.UI.Page
    {
        /// <summary>
        /// ASP.NET builds a new page object for each request, so this initializer looks up the
        /// connection string once per request, and every query in the class uses it.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Taken once per request, so the svrdate, trandate and regdate values of all rows written
        /// in one registration share the same instant. The age check in the register handlers also
        /// measures from this value.
        /// </summary>
        public DateTime dSvrDate = WebClass1.GetSeverDate();

        /// <summary>
        /// Holds the message for the current request. Each check overwrites it, so the last check
        /// to run decides what ends up in lblMsg. As a plain field it starts empty on every
        /// postback.
        /// </summary>
        public string cMsg = "";
        public string cSessionCID = "";

        public DataTable dtMonth = new DataTable();
        public DataTable dtDay = new DataTable();
        public DataTable dtYear = new DataTable();

        /// <summary>
        /// The register handlers set this to the fixed text "01/01/1900" before the age check
        /// parses it.
        /// </summary>
        public string cBDate = "";

        /// <summary>
        /// These properties are backed by ViewState so they keep their values across postbacks.
        /// Convert.ToString turns a missing entry (null) into "", so the Trim calls made on them
        /// elsewhere do not throw on a fresh page.
        /// </summary>
        public string gCurrentFname { get { return Convert.ToString(ViewState["gCurrentFname"]); } set { ViewState["gCurrentFname"] = value; } }
        public string gCurrentSname { get { return Convert.ToString(ViewState["gCurrentSname"]); } set { ViewState["gCurrentSname"] = value; } }
        public string gCurrentMname { get { return Convert.ToString(ViewState["gCurrentMname"]); } set { ViewState["gCurrentMname"] = value; } }
        public string gCurrentRecip { get { return Convert.ToString(ViewState["gCurrentRecip"]); } set { ViewState["gCurrentRecip"] = value; } }
        /// <summary>
        /// Set from the primaryid query value on the first load. SaveRegistration copies it into
        /// each head row's primaryid argument.
        /// </summary>
        public string gCurrentPrimaryID { get { return Convert.ToString(ViewState["gCurrentPrimaryID"]); } set { ViewState["gCurrentPrimaryID"] = value; } }
        /// <summary>
        /// The primary member's own spno from member_h. The 3- and 5-head paths pass it as the
        /// sponsor argument of SaveHeads.
        /// </summary>
        public string gCurrentSpno { get { return Convert.ToString(ViewState["gCurrentSpno"]); } set { ViewState["gCurrentSpno"] = value; } }
        public string gCurrentSpnoName { get { return Convert.ToString(ViewState["gCurrentSpnoName"]); } set { ViewState["gCurrentSpnoName"] = value; } }
        /// <summary>
        /// Placement ID from the placementid query value. In the multi-head paths, head 1 is placed
        /// under this ID.
        /// </summary>
        public string gCurrentUplno { get { return Convert.ToString(ViewState["gCurrentUplno"]); } set { ViewState["gCurrentUplno"] = value; } }
        public string gCurrentUplnoName { get { return Convert.ToString(ViewState["gCurrentUplnoName"]); } set { ViewState["gCurrentUplnoName"] = value; } }

        /// <summary>
        /// A plain field, so it starts false on every request. Any check that sets it to true stops
        /// the later gated steps in the same request; it is not carried over to the next postback.
        /// </summary>
        public bool bIsErr;
        /// <summary>
        /// Convert.ToInt32 of a missing ViewState entry gives 0. The register handler and the
        /// upline handlers treat 0 (or less) as "no binary group selected".
        /// </summary>
        public int gCurrentGrp { get { return Convert.ToInt32(ViewState["gCurrentGrp"]); } set { ViewState["gCurrentGrp"] = value; } }
        /// <summary>
        /// Validates the sponsor ID typed in txtspno by asking WebClass1.GetMemberName for a name.
        /// An empty name disables both the main and footer panels and sets bIsErr. Any non-empty
        /// name enables both panels again.
        /// </summary>
        protected void CheckSponsorNo()
        {
            string sponsor_name = WebClass1.GetMemberName(txtspno.Text.ToString().Trim());
            // Trimming first means a name made only of spaces counts as not found, just like an
            // empty one.
            if (sponsor_name.Trim().Length <= 0)
            {
                pnl_footer.Enabled = false;
                pnl_main.Enabled = false;
                // Clears the message on failure, so the user sees a blank label together with
                // disabled panels and an empty name box.
                cMsg = "";
                bIsErr = true;
            }
            else
            {
                pnl_footer.Enabled = true;
                pnl_main.Enabled = true;
            }

            // Runs on both branches, so a failed lookup also overwrites any previously shown
            // sponsor name.
            txtspnoname.Text = sponsor_name.ToUpper();
            lblMsg.Text = cMsg;
        }

        public int SaveHeads(string trandate, string refno, string spno, string uplno_m1, int grp, string activeno, string pinno, string idno, string primaryid,
            string sname, string fname, string mname, string recip, string bdate, int age, int sex, int cstat, string country, string mobileno, string emailadd,
            string pkagecod, int heads, string regdate, string usrname, string codedpword, bool ismultiple_head, int head_ctr)
        {
            int rows = 0;
            // Reloads names, sponsor and recip from member_h for the primary ID before they are
            // bound below. If that member is missing, the method returns before assigning, and the
            // properties keep whatever they held.
            GetPrimaryIDDetails(txtprimaryid.Text.ToString().Trim());

            using (SqlConnection connection = new SqlConnection(cnString))
            {
                SqlCommand command = new SqlCommand("insert into registration (svrdate,trandate,refno,spno,uplno_m1,grp,activeno,pinno,idno,primaryid,sname,fname,mname,recip,bdate, age,sex,cstat,country,mobileno,emailadd,pkagecod,heads,regdate,usrname,codedpword,ismultiple_head,head_ctr) VALUES (@svrdate,@trandate,@refno,@spno,@uplno_m1,@grp,@activeno,@pinno,@idno,@primaryid,@sname,@fname,@mname,@recip,@bdate, @age,@sex,@cstat,@country,@mobileno,@emailadd,@pkagecod,@heads,@regdate,@usrname,@codedpword,@ismultiple_head,@head_ctr)", connection);
                command.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                // The caller passes dSvrDate.ToShortDateString(), so the time part is dropped. For
                // example, a server time of 14:30 on some day is stored here as midnight of that
                // day, while svrdate keeps 14:30.
                command.Parameters.Add("@trandate", SqlDbType.DateTime).Value = trandate;
                command.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                command.Parameters.Add("@spno", SqlDbType.Char).Value = txtspno.Text.ToString().Trim();
                // Trimmed here, so an untrimmed upline argument (as passed for head 1 in the
                // 5-head path) is stored the same as a trimmed one.
                command.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1.ToString().Trim();
                command.Parameters.Add("@grp", SqlDbType.SmallInt).Value = grp;
                command.Parameters.Add("@activeno", SqlDbType.Char).Value = activeno;
                command.Parameters.Add("@pinno", SqlDbType.Char).Value = pinno;
                command.Parameters.Add("@idno", SqlDbType.Char).Value = idno.ToString().Trim();
                command.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                command.Parameters.Add("@fname", SqlDbType.VarChar).Value = this.gCurrentFname.ToString().Trim();
                command.Parameters.Add("@sname", SqlDbType.VarChar).Value = this.gCurrentSname.ToString().Trim();
                command.Parameters.Add("@mname", SqlDbType.VarChar).Value = this.gCurrentMname.ToString().Trim();
                command.Parameters.Add("@recip", SqlDbType.VarChar).Value = this.gCurrentRecip.ToString().Trim();
                // The caller passes a short date string built from "01/01/1900", which SqlClient
                // converts back to a SmallDateTime when the command executes.
                command.Parameters.Add("@bdate", SqlDbType.SmallDateTime).Value = bdate;
                command.Parameters.Add("@age", SqlDbType.SmallInt).Value = age;
                command.Parameters.Add("@sex", SqlDbType.SmallInt).Value = sex;
                command.Parameters.Add("@cstat", SqlDbType.SmallInt).Value = cstat;
                
                command.Parameters.Add("@country", SqlDbType.VarChar).Value = country;
                command.Parameters.Add("@mobileno", SqlDbType.Char).Value = mobileno;
                command.Parameters.Add("@emailadd", SqlDbType.VarChar).Value = emailadd;
                command.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                command.Parameters.Add("@heads", SqlDbType.SmallInt).Value = heads;
                command.Parameters.Add("@regdate", SqlDbType.DateTime).Value = regdate;
                command.Parameters.Add("@usrname", SqlDbType.VarChar).Value = "";
                command.Parameters.Add("@codedpword", SqlDbType.VarChar).Value = "";
                // For the multi-head paths the caller passes true. head_ctr records the head's
                // position, from 1 up to the heads count.
                command.Parameters.Add("@ismultiple_head", SqlDbType.Bit).Value = ismultiple_head;
                command.Parameters.Add("@head_ctr", SqlDbType.SmallInt).Value = head_ctr;


                // Opening inside the try means the finally closes the connection whether the
                // insert succeeds or throws. An exception still propagates to SaveRegistration.
                try
                {
                    connection.Open();
                    rows = command.ExecuteNonQuery();
                }
                finally
                {
                    command.Dispose();
                    connection.Close();
                }
            }

            return rows;
        }

        /// <summary>
        /// Checks a binary placement against committed members and existing registrations. It first
        /// requires the upline to exist in member_h, then counts non-cancelled registration rows
        /// already under it. It returns one DataTable row with msg, binary_name and iserr, and that
        /// row is added on every path that does not throw.
        /// </summary>
        private DataTable CheckBinaryUplineInRegistration(string uplno_m1, int group)
        {
            string msg = "";
            string binary_name = "";
            int rows;
            bool iserr = false;
            DataTable datatable = new DataTable();
            DataColumn datacolumn = new DataColumn("msg");
            // Type.GetType("System.String") gives the same column type as typeof(string) used for
            // the other two columns.
            datacolumn.DataType = System.Type.GetType("System.String");

            DataColumn datacolumn1 = new DataColumn("binary_name", typeof(string));
            DataColumn datacolumn2 = new DataColumn("iserr", typeof(bool));


            datatable.Columns.Add(datacolumn);
            datatable.Columns.Add(datacolumn1);
            datatable.Columns.Add(datacolumn2);

            DataRow datarow = null;


            SqlConnection conn = new SqlConnection(WebClass1.GetConnectionString());
            conn.Open();
            // The connection opened above is shared by this reader and by the count query below.
            SqlCommand comm = new SqlCommand("select idno,sname,fname,mname from member_h where idno = @uplno_m1", conn);
            comm.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
            SqlDataReader objRs = comm.ExecuteReader();
            if (objRs.HasRows == false)
            {
                iserr = true;
                msg = "Binary upline not found " + uplno_m1 + " " + group;

                binary_name = "";

            }
            else
            {
                // If several member_h rows match, the last one read wins. For sname X, fname Y and
                // mname Z the name becomes "X, Y Z".
                while (objRs.Read())
                {
                    binary_name = objRs["sname"].ToString().Trim() + ", " + objRs["fname"].ToString().Trim() + " " + objRs["mname"].ToString().Trim();
                }
            }

            // The reader must be disposed before the count query runs on the same connection.
            // Without multiple active result sets, SqlClient allows only one open reader per
            // connection.
            objRs.Dispose();
            comm.Dispose();


            if (iserr == false)
            {
                // Counts registration rows that are not cancelled and already name this upline.
                // These rows are separate from the member_h members checked above.
                SqlCommand command = new SqlCommand("select count(1) from registration where uplno_m1 = @uplno_m1 and iscancel=0", conn);
                command.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                rows = (int)command.ExecuteScalar();

                // A binary upline takes at most two direct registrations. With two or more already
                // present the placement is rejected whatever side was asked for.
                if (rows >= 2)
                {
                    iserr = true;
                    msg = "[R] Only two downlines are accepted";
                }
                else if (rows == 1)
                {
                    // With exactly one existing registration under the upline, its grp decides
                    // whether the requested side is still free. That one row is read on a second
                    // connection.
                    SqlConnection conn1 = new SqlConnection(WebClass1.GetConnectionString());
                    conn1.Open();
                    SqlCommand comm1 = new SqlCommand("select idno,grp from registration where uplno_m1 = @uplno_m1 and iscancel=0", conn1);
                    comm1.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                    SqlDataReader objRs1 = comm1.ExecuteReader();
                    try
                    {
                        if (objRs1.HasRows == true)
                        {
                            if (objRs1.Read())
                            {
                                // Group 1 is the left side and group 2 the right side, as the
                                // messages show. Asking for the side the existing row already
                                // holds is an error. Asking for the other side passes with an
                                // empty message.
                                if (Convert.ToInt16(objRs1["grp"]) == 1 && group == 1)
                                {
                                    iserr = true;
                                    msg = "[Reg] Left side already exist";
                                }

                                if (Convert.ToInt16(objRs1["grp"]) == 2 && group == 2)
                                {
                                    iserr = true;
                                    msg = "[Reg] Right side already exist";
                                }


                            }
                        }
                    }
                    finally
                    {
                        comm1.Dispose();
                        objRs1.Dispose();
                        conn1.Close();
                    }
                }

                command.Dispose();
            }

            conn.Close();

            // On success msg stays "", iserr stays false and binary_name carries the upline's
            // formatted name for CheckBinary to store.
            datarow = datatable.NewRow();
            datarow["msg"] = msg;
            datarow["binary_name"] = binary_name;
            datarow["iserr"] = iserr;
            datatable.Rows.Add(datarow);
            return datatable;


        }
        /// <summary>
        /// Validates the card typed as activation number, PIN and ID number against a non-cancelled
        /// dealcard row. The checks inside run as an else-if chain, so for each row the first
        /// failing reason sets cMsg and bIsErr. A valid card locks the main panel and enables the
        /// footer. The method writes lblMsg itself and also leaves cMsg and bIsErr for its callers.
        /// </summary>
        private void CheckCardDetails()
        {
            string sname = "";
            string fname = "";
            string mname = "";
            string primaryid = "";
            string refno = "";
            string idno = "";

            using (SqlConnection connection = new SqlConnection(cnString))
            {
                SqlCommand command = new SqlCommand("select * from dealcard where activeno=@activeno and pinno=@pinno and idno=@idno and iscancel=0", connection);
                command.Parameters.Add("@activeno", SqlDbType.Char).Value = txtActivationNo.Text;
                command.Parameters.Add("@pinno", SqlDbType.Char).Value = txtPinNo.Text;
                command.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNo.Text;

                connection.Open();
                SqlDataReader dr = command.ExecuteReader();
                try
                {
                    // No matching row means one of the three values is wrong, or the card is
                    // cancelled (the query excludes cancelled cards).
                    if (!dr.HasRows)
                    {
                        cMsg = "Invalid Card Details";
                        this.bIsErr = true;
                    }

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            // Order matters: a card that is both taken and owned by someone else
                            // reports only "already registered".
                            if (Convert.ToBoolean(dr["istaken"]) == true)
                            {
                                pnl_footer.Enabled = false;
                                cMsg = "Card is already registered";
                                this.bIsErr = true;
                            }

                            else if (Convert.ToString(dr["primaryid"]) != txtprimaryid.Text.ToString().Trim())
                            {
                                pnl_footer.Enabled = false;
                                cMsg = "This Additional Account Does Not Belong To You!";
                                this.bIsErr = true;
                            }

                            else if (Convert.ToBoolean(dr["iscancel"]) == true)
                            {
                                pnl_footer.Enabled = false;
                                cMsg = "Card is Canceled!";
                                this.bIsErr = true;
                            }

                            else if (Convert.ToString(dr["account_type"]) == "NEW")
                            {
                                pnl_footer.Enabled = false;
                                cMsg = "This Activation Code is for New Account!";
                                this.bIsErr = true;
                            }


                            else if (
                                Convert.ToBoolean(dr["istaken"]) == false &&
                                Convert.ToBoolean(dr["iscancel"]) == false &&
                                Convert.ToString(dr["account_type"]) == "ADD" &&
                                Convert.ToString(dr["primaryid"]) == txtprimaryid.Text.ToString().Trim() &&
                            this.bIsErr == false)
                            {
                                // Reached only for an unused ADD card owned by this primary ID,
                                // and only if no earlier check in this request set bIsErr.
                                cMsg = "";
                                refno = dr["refno"].ToString();
                                primaryid = dr["primaryid"].ToString();
                                idno = dr["idno"].ToString();

                                sname = dr["sname"].ToString();
                                fname = dr["fname"].ToString();
                                mname = dr["mname"].ToString();


                                // Disabling pnl_main stops edits to the validated card fields, and
                                // enabling the footer allows the registration to be submitted.
                                pnl_main.Enabled = false;
                                pnl_footer.Enabled = true;
                            }
                        }
                    }
                }
                finally
                {
                    command.Dispose();
                    dr.Dispose();
                    connection.Close();
                }
            }

            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Performs the insert for a validated card. It reads the card's heads count and package by
        /// reference number, then refuses a reference number already present in registration. Next
        /// it writes either one full row or a small binary tree of rows via SaveHeads. Finally it
        /// marks the card taken, optionally calls the auto-registration URL and redirects. If heads
        /// is not 1, 3, 5 or 7, nothing is inserted and the page stays with the current message.
        /// </summary>
        protected void SaveRegistration()
        {
            string cMName = "";
            // Keeps only the first letter of the middle name. With fname A, mname Bxx and sname C,
            // recip is "A B C". An empty middle name leaves two spaces: "A  C".
            if (gCurrentMname.Trim().Length > 0)
            {
                cMName = gCurrentMname.Trim().Substring(0, 1);
            }

            string recip = this.gCurrentFname.Trim() + " " + cMName + " " + gCurrentSname.Trim();
            // The birth date is fixed, so every row written here stores 01/01/1900.
            string bdate = "01/01/1900";

            string pkagecod = "";
            string packname = "";
            string idno = "";
            string primaryid = this.gCurrentPrimaryID.ToString().Trim();

            //Get Referrence Number Details
            int heads = 0;
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // top 1 with iscancel=0 picks one non-cancelled card for the reference number. If
                // none is found, heads stays 0, no branch below inserts, rows stays 0, and the
                // card update and redirect are skipped.
                SqlCommand command = new SqlCommand("select top 1 * from dealcard where refno=@refno and iscancel=0", cn);
                command.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                cn.Open();
                SqlDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    // Only 1, 3, 5 and 7 have insert branches below.
                    heads = Convert.ToInt16(dr["heads"]);
                    pkagecod = dr["pkagecod"].ToString();
                    packname = dr["pkage_desc"].ToString();
                    idno = dr["idno"].ToString();
                }
                command.Dispose();
                dr.Dispose();
            }



            int refcnt = 0;
            using (SqlConnection con_chk = new SqlConnection(cnString))
            {
                // Counts every registration row with this reference number, cancelled or not.
                // Multi-head accounts write several rows with the same refno, so any earlier use
                // of the code blocks a new one.
                SqlCommand cmd_chk = new SqlCommand("select count(refno) as cnt from registration where refno=@refno", con_chk);
                cmd_chk.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text.ToString().Trim();
                con_chk.Open();
                object doesExist = cmd_chk.ExecuteScalar();
                if (doesExist != DBNull.Value)
                {
                    refcnt = Convert.ToInt16(doesExist);
                }

                cmd_chk.Dispose();
            }


            if (refcnt > 0)
            {
                // Returns before any insert, so a repeated submit of the same code leaves the data
                // unchanged.
                cMsg = "Code already registered!";
                lblMsg.Text = cMsg;
                return;
            }

            int rows = 0;
            // Refreshes the ViewState names from member_h, because the single-head insert below
            // reads them directly.
            GetPrimaryIDDetails(txtprimaryid.Text.ToString().Trim());

            // The single-head account is one row placed under the typed upline (txtuplno) on the
            // side given in txtgrp. Most profile columns are blank.
            if (heads == 1)
            {
                using (SqlConnection con_reg = new SqlConnection(cnString))
                {
                    SqlCommand cmd_reg = new SqlCommand("insert into registration (svrdate,trandate,refno,spno,uplno_m1,grp,activeno,pinno,idno,primaryid,fname,sname,mname,recip,bdate,birthplace, age,sex,cstat,nation,country,tinno,sssno,mobileno,emailadd,homphon,zipcode,streetno,street,village,city,brgy,province,occupation,officeadd,officephon,spousename,spouse_mobileno,pkagecod,pkagedes,heads,regdate,usrname,codedpword,ismultiple_head,head_ctr) VALUES (@svrdate,@trandate,@refno,@spno,@uplno_m1,@grp,@activeno,@pinno,@idno,@primaryid,@fname,@sname,@mname,@recip,@bdate,@birthplace, @age,@sex,@cstat,@nation,@country,@tinno,@sssno,@mobileno,@emailadd,@homphon,@zipcode,@streetno,@street,@village,@city,@brgy,@province,@occupation,@officeadd,@officephon,@spousename,@spouse_mobileno,@pkagecod,@pkagedes,@heads,@regdate,@usrname,@codedpword,@ismultiple_head,@head_ctr)", con_reg);
                    cmd_reg.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                    cmd_reg.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                    cmd_reg.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    cmd_reg.Parameters.Add("@spno", SqlDbType.Char).Value = txtspno.Text.ToString().Trim();
                    cmd_reg.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = txtuplno.Text.ToString().Trim();
                    // The group text goes to a SmallInt parameter as a string. SqlClient converts
                    // it when the command executes, so empty or non-numeric text fails at
                    // ExecuteNonQuery.
                    cmd_reg.Parameters.Add("@grp", SqlDbType.SmallInt).Value = txtgrp.Text.ToString().Trim();
                    cmd_reg.Parameters.Add("@activeno", SqlDbType.Char).Value = txtActivationNo.Text;
                    cmd_reg.Parameters.Add("@pinno", SqlDbType.Char).Value = txtPinNo.Text;
                    cmd_reg.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNo.Text.ToString().Trim();
                    cmd_reg.Parameters.Add("@primaryid", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                    cmd_reg.Parameters.Add("@fname", SqlDbType.VarChar).Value = this.gCurrentFname.Trim().ToUpper();
                    cmd_reg.Parameters.Add("@sname", SqlDbType.VarChar).Value = this.gCurrentSname.Trim().ToUpper();
                    cmd_reg.Parameters.Add("@mname", SqlDbType.VarChar).Value = this.gCurrentMname.Trim().ToUpper();
                    cmd_reg.Parameters.Add("@recip", SqlDbType.VarChar).Value = this.gCurrentRecip.ToString().Trim();
                    // The fixed birth date is parsed, written back as a short date string, and
                    // converted again to SmallDateTime by SqlClient.
                    cmd_reg.Parameters.Add("@bdate", SqlDbType.SmallDateTime).Value = Convert.ToDateTime(bdate).ToShortDateString();
                    cmd_reg.Parameters.Add("@birthplace", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@age", SqlDbType.SmallInt).Value = 0;
                    cmd_reg.Parameters.Add("@sex", SqlDbType.SmallInt).Value = 0;
                    // The single-head row stores age 0, sex 0 and cstat 1. The multi-head rows use
                    // age 1, sex 1 and cstat 0.
                    cmd_reg.Parameters.Add("@cstat", SqlDbType.SmallInt).Value = 1;
                    cmd_reg.Parameters.Add("@nation", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@country", SqlDbType.VarChar).Value = "";

                    cmd_reg.Parameters.Add("@tinno", SqlDbType.VarChar).Value = "";

                    cmd_reg.Parameters.Add("@sssno", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@mobileno", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@emailadd", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@homphon", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@zipcode", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@streetno", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@street", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@village", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@city", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@brgy", SqlDbType.VarChar).Value = "";

                    cmd_reg.Parameters.Add("@province", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@occupation", SqlDbType.VarChar).Value = "";

                    cmd_reg.Parameters.Add("@officeadd", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@officephon", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@spousename", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@spouse_mobileno", SqlDbType.VarChar).Value = "";


                    cmd_reg.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                    cmd_reg.Parameters.Add("@pkagedes", SqlDbType.VarChar).Value = packname;
                    cmd_reg.Parameters.Add("@heads", SqlDbType.SmallInt).Value = heads;
                    cmd_reg.Parameters.Add("@regdate", SqlDbType.DateTime).Value = dSvrDate;
                    cmd_reg.Parameters.Add("@usrname", SqlDbType.VarChar).Value = "";
                    cmd_reg.Parameters.Add("@codedpword", SqlDbType.VarChar).Value = "";
                    // In this branch heads is 1, so this is false and head_ctr is 1.
                    cmd_reg.Parameters.Add("@ismultiple_head", SqlDbType.Bit).Value = heads > 1 ? true : false;
                    cmd_reg.Parameters.Add("@head_ctr", SqlDbType.SmallInt).Value = 1;


                    try
                    {
                        con_reg.Open();
                        rows = cmd_reg.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd_reg.Dispose();
                        con_reg.Close();
                    }
                }
            }
            else if (heads == 3) //3-HEADS Account
            {
                // The 3-head account forms a two-level tree. Head 1 takes the typed ID number
                // under the stored placement and group. Heads 2 and 3 get new ID numbers and sit
                // left (group 1) and right (group 2) under head 1's ID.
                string cName_lname = this.gCurrentSname.Trim();
                string cName_fname = this.gCurrentFname.Trim();
                string cName_mname = this.gCurrentMname.Trim();
                string dbday = Convert.ToDateTime(bdate).ToShortDateString();
                int intage = 1;
                int intsex = 1;
                string strcountry = "";
                string strmobileno = "";

                string stremailadd = "";
                string strusrname = "";
                string strpword = "";
                bool hdsmulti = heads > 1 ? true : false;

                //Head Account 1;
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, this.gCurrentUplno.ToString().Trim(), Convert.ToInt16(this.gCurrentGrp), txtActivationNo.Text, txtPinNo.Text, txtIDNo.Text, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), strusrname, strpword, hdsmulti, 1);


                //Head Account 2
                String idno2 = WebClass1.GenerateNewIDNumber();
                // Head 2 is placed under head 1's ID (txtIDNo) on the left, group 1.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, txtIDNo.Text, 1, txtActivationNo.Text, txtPinNo.Text, idno2, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno2, strpword, hdsmulti, 2);


                //Head Account 3
                String idno3 = WebClass1.GenerateNewIDNumber();
                // Head 3 is placed under head 1's ID on the right, group 2.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, txtIDNo.Text, 2, txtActivationNo.Text, txtPinNo.Text, idno3, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno3, strpword, hdsmulti, 3);
                // rows is set to 1 rather than taken from the SaveHeads return values. So the card
                // is marked taken once all three calls return without throwing.
                rows = 1;
            }
            else if (heads == 5) //5-HEADS Account
            {
                // The 5-head account repeats the 3-head layout and adds a third level. Head 4 goes
                // left under head 2 and head 5 goes right under head 3, giving five rows that
                // share one reference number, card and name.
                string cName_lname = this.gCurrentSname.Trim();
                string cName_fname = this.gCurrentFname.Trim();
                string cName_mname = this.gCurrentMname.Trim();
                string dbday = Convert.ToDateTime(bdate).ToShortDateString();
                int intage = 1;
                int intsex = 1;
                string strcountry = "";
                string strmobileno = "";

                string stremailadd = "";
                string strusrname = "";
                string strpword = "";


                bool hdsmulti = heads > 1 ? true : false;

                //Head Account 1;
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, this.gCurrentUplno, Convert.ToInt16(this.gCurrentGrp), txtActivationNo.Text, txtPinNo.Text, txtIDNo.Text, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), strusrname, strpword, hdsmulti, 1);


                //Head Account 2
                String idno2 = WebClass1.GenerateNewIDNumber();
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, txtIDNo.Text, 1, txtActivationNo.Text, txtPinNo.Text, idno2, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno2, strpword, hdsmulti, 2);


                //Head Account 3
                String idno3 = WebClass1.GenerateNewIDNumber();
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, txtIDNo.Text, 2, txtActivationNo.Text, txtPinNo.Text, idno3, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno3, strpword, hdsmulti, 3);

                //Head Account 4
                String idno4 = WebClass1.GenerateNewIDNumber();
                // Head 4 hangs on head 2's generated ID (idno2), on the left.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, idno2, 1, txtActivationNo.Text, txtPinNo.Text, idno4, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno2, strpword, hdsmulti, 4);

                //Head Account 5
                String idno5 = WebClass1.GenerateNewIDNumber();
                // Head 5 hangs on head 3's generated ID (idno3), on the right.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, idno3, 2, txtActivationNo.Text, txtPinNo.Text, idno5, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno2, strpword, hdsmulti, 5);
                rows = 1;

            }
            else if (heads == 7) //7-HEADS Account
            {
                // The 7-head account fills a complete three-level tree. Heads 2 and 3 sit under
                // head 1. Heads 4 and 5 sit left and right under head 2, and heads 6 and 7 sit
                // left and right under head 3. Every extra head gets a new ID from
                // WebClass1.GenerateNewIDNumber.
                string cName_lname = this.gCurrentSname.Trim();
                string cName_fname = this.gCurrentFname.Trim();
                string cName_mname = this.gCurrentMname.Trim();
                string dbday = Convert.ToDateTime(bdate).ToShortDateString();
                int intage = 1;
                int intsex = 1;
                string strcountry = "";
                string strmobileno = "";
                string stremailadd = "";
                string strusrname = "";
                string strpword = "";
                bool hdsmulti = heads > 1 ? true : false;

                //Head Account 1;
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, this.gCurrentSpno, this.gCurrentUplno.ToString().Trim(), Convert.ToInt16(this.gCurrentGrp), txtActivationNo.Text, txtPinNo.Text, txtIDNo.Text, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), strusrname, strpword, hdsmulti, 1);


                //Head Account 2
                String idno2 = WebClass1.GenerateNewIDNumber();
                // Here the sponsor argument is the primary ID rather than gCurrentSpno, but
                // SaveHeads binds @spno from txtspno either way.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, primaryid, txtIDNo.Text, 1, txtActivationNo.Text, txtPinNo.Text, idno2, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno2, strpword, hdsmulti, 2);


                //Head Account 3
                String idno3 = WebClass1.GenerateNewIDNumber();
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, primaryid, txtIDNo.Text, 2, txtActivationNo.Text, txtPinNo.Text, idno3, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno3, strpword, hdsmulti, 3);

                //Head Account 4
                String idno4 = WebClass1.GenerateNewIDNumber();
                // Heads 4 and 5 use idno2 as their upline, so they become the left and right
                // children of head 2.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, primaryid, idno2, 1, txtActivationNo.Text, txtPinNo.Text, idno4, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno4, strpword, hdsmulti, 4);

                //Head Account 5
                String idno5 = WebClass1.GenerateNewIDNumber();
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, primaryid, idno2, 2, txtActivationNo.Text, txtPinNo.Text, idno5, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno5, strpword, hdsmulti, 5);


                //Head Account 6
                String idno6 = WebClass1.GenerateNewIDNumber();
                // Heads 6 and 7 use idno3 as their upline, so they become the left and right
                // children of head 3.
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, primaryid, idno3, 1, txtActivationNo.Text, txtPinNo.Text, idno6, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno6, strpword, hdsmulti, 6);

                //Head Account 7
                String idno7 = WebClass1.GenerateNewIDNumber();
                SaveHeads(dSvrDate.ToShortDateString(), txtReferenceNo.Text, primaryid, idno3, 2, txtActivationNo.Text, txtPinNo.Text, idno7, primaryid, cName_lname, cName_fname, cName_mname, recip, dbday, intage, intsex, 0, strcountry, strmobileno, stremailadd, pkagecod, heads, dSvrDate.ToShortDateString(), idno7, strpword, hdsmulti, 7);
                rows = 1;
            }

            // rows is positive only when an insert branch ran. An unknown heads value skips the
            // card update and the redirect.
            if (rows > 0)
            {
                using (SqlConnection con_upd = new SqlConnection(cnString))
                {
                    // Marks every non-cancelled dealcard row with this reference number as taken,
                    // stamped with the same server date as the inserted rows. Once this runs,
                    // CheckCardDetails reports "already registered" for the card.
                    SqlCommand cmd_upd = new SqlCommand("update dealcard set istaken=@istaken,regdate=@regdate where refno=@refno and iscancel=0", con_upd);
                    cmd_upd.Parameters.Add("@istaken", SqlDbType.Bit).Value = true;
                    cmd_upd.Parameters.Add("@regdate", SqlDbType.DateTime).Value = dSvrDate;
                    cmd_upd.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    try
                    {
                        con_upd.Open();

                        cmd_upd.ExecuteNonQuery();
                    }
                    finally
                    {
                        cmd_upd.Dispose();
                        con_upd.Close();
                    }


                    // The URL for group 1 is fetched and parsed as XML, and the parsed element is
                    // not used further. A failed request or bad XML throws here, after the rows
                    // are saved and the card is marked, and before the redirect.
                    string url = GetAutoRegURL(1);

                    System.Xml.XmlReaderSettings autoreg_settings = new System.Xml.XmlReaderSettings();
                    // DTD content in the fetched document is skipped instead of causing the parse
                    // to fail.
                    autoreg_settings.DtdProcessing = System.Xml.DtdProcessing.Ignore;
                    // This if has no braces and governs only the using block, so an empty URL
                    // skips the call entirely and goes straight to the redirect.
                    if (url.Length > 0)
                    using (System.Xml.XmlReader autoreg_reader = System.Xml.XmlReader.Create(url, autoreg_settings))
                    {
                        var autoreg_XML = System.Xml.Linq.XElement.Load(autoreg_reader);
                    }
                    // Redirect(string) ends the response, so the label assignment after this block
                    // runs only when no insert happened.
                    Response.Redirect("genealogy.aspx");
                }

            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Returns the url of an active (stat=1) auto_url row for the given group, or "" when there
        /// is none. ExecuteScalar gives null for an empty result, which passes the DBNull test, and
        /// Convert.ToString(null) then yields "".
        /// </summary>
        public string GetAutoRegURL(int group_id)
        {
            string url = "";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand command = new SqlCommand("select url from auto_url where group_id=@group_id and stat=1", cn);
                command.Parameters.Add("@group_id", SqlDbType.SmallInt).Value = group_id;
                cn.Open();

                object doesExist = command.ExecuteScalar();
                if (doesExist != DBNull.Value)
                {
                    url = Convert.ToString(doesExist);
                }

                command.Dispose();
            }
            return url;
        }
        /// <summary>
        /// Runs only on the first GET. It copies the query values into the hidden text boxes and
        /// defaults the sponsor to the primary ID itself. It then validates that sponsor and loads
        /// the primary member's names into ViewState for later postbacks. A missing query value
        /// becomes "" through Convert.ToString.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!IsPostBack)
            {
                object obprimaryid = Request.QueryString["primaryid"];
                object obplcid = Request.QueryString["placementid"];
                object obgrp = Request.QueryString["grp"];

                txtprimaryid.Text = Convert.ToString(obprimaryid);
                txtuplno.Text = Convert.ToString(obplcid);
                txtgrp.Text = Convert.ToString(obgrp);

                txtspno.Text = Convert.ToString(obprimaryid);
                this.gCurrentPrimaryID = Convert.ToString(obprimaryid).Trim();

                // Sponsor validation runs before the placement values are stored. A sponsor that
                // is not found disables both panels for the first view.
                CheckSponsorNo();
                GetPrimaryIDDetails(gCurrentPrimaryID.ToString().Trim());


                // With all three query values present the footer starts disabled.
                // GetSponsorDetails below enables it again when the sponsor name is found.
                if (obprimaryid != null && obplcid != null && obgrp != null)
                {
                    pnl_footer.Enabled = false;
                }
                else
                {
                    pnl_footer.Visible = true;
                }

                // A placement ID without a numeric grp value throws here, because
                // Convert.ToInt16("") fails. A grp of 1 or 2 is stored as the left or right side.
                if (obplcid != null)
                {
                    string cPlc_No = Convert.ToString(obplcid);
                    string cGrp = Convert.ToString(obgrp);
                    this.gCurrentPrimaryID = Convert.ToString(obprimaryid).Trim();
                    this.gCurrentUplno = cPlc_No.ToString().Trim();
                    this.gCurrentGrp = Convert.ToInt16(cGrp.ToString());
                    if (obprimaryid != null && obplcid != null && obgrp != null)
                    {
                        GetSponsorDetails();
                        txtReferenceNo.Focus();
                    }
                    else
                    {
                        txtReferenceNo.Focus();
                    }
                }
                txtReferenceNo.Focus();
            }
        }

        /// <summary>
        /// Loads spno, first name, surname, middle name and recip of a member_h row into the
        /// ViewState properties. An ID with no row sets cMsg and bIsErr and leaves the properties
        /// unchanged. The early return still runs the finally block, so the command, reader and
        /// connection are released.
        /// </summary>
        protected void GetPrimaryIDDetails(string idno)
        {
            using (SqlConnection connection = new SqlConnection(cnString))
            {
                SqlCommand command = new SqlCommand("SELECT top 1 * FROM member_h WHERE idno=@idno", connection);
                command.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                connection.Open();
                SqlDataReader dr = command.ExecuteReader();
                try
                {
                    if (!dr.HasRows)
                    {
                        cMsg = "Invalid Primary ID";
                        this.bIsErr = true;
                        return;
                    }

                    if (dr.HasRows)
                    {
                        // top 1 limits this to a single row, so the loop assigns each property
                        // once.
                        while (dr.Read())
                        {
                            this.gCurrentSpno = dr["spno"].ToString().Trim();
                            this.gCurrentFname = dr["Fname"].ToString().Trim();
                            this.gCurrentSname = dr["sname"].ToString().Trim();
                            this.gCurrentMname = dr["mname"].ToString().Trim();
                            this.gCurrentRecip = dr["recip"].ToString().Trim();
                        }
                    }

                    return;
                }
                finally
                {
                    command.Dispose();
                    dr.Dispose();
                    connection.Close();
                }
            }

        }

        /// <summary>
        /// Two-stage placement check on the typed upline (txtuplno) and group (txtgrp).
        /// WebClass1.CheckBinaryUpline answers first, and only if it reports no error does
        /// CheckBinaryUplineInRegistration check the registration table. Empty or non-numeric group
        /// text throws at the Convert.ToInt16 call. The outcome is left in cMsg, bIsErr and
        /// gCurrentUplnoName.
        /// </summary>
        protected void CheckBinary()
        {
            int grp = Convert.ToInt16(txtgrp.Text);
            DataTable dtblBinary, dtblRegBinary;

            dtblBinary = WebClass1.CheckBinaryUpline(txtuplno.Text.ToString().Trim(), grp);
            if (dtblBinary.Rows.Count <= 0)
            {
                cMsg = "ID Number not found";
                bIsErr = true;
            }
            else
            {
                // Each row overwrites the name, message and flag, so with several rows the last
                // one decides.
                foreach (System.Data.DataRow dtr in dtblBinary.Rows)
                {
                    gCurrentUplnoName = dtr["binary_name"].ToString();
                    cMsg = dtr["msg"].ToString();
                    bIsErr = Convert.ToBoolean(dtr["iserr"]);
                }


                // The registration check runs only after the first stage passed, so its message
                // replaces the first stage's message.
                if (!bIsErr)
                {
                    dtblBinary.Clear();
                    dtblRegBinary = CheckBinaryUplineInRegistration(txtuplno.Text.ToString().Trim(), grp);

                    if (dtblRegBinary.Rows.Count <= 0)
                    {
                        cMsg = "ID Number not found";
                        gCurrentUplnoName = "";
                        bIsErr = true;
                    }
                    else
                    {
                        foreach (System.Data.DataRow dtr in dtblRegBinary.Rows)
                        {
                            gCurrentUplnoName = dtr["binary_name"].ToString();
                            cMsg = dtr["msg"].ToString();
                            bIsErr = Convert.ToBoolean(dtr["iserr"]);
                        }

                        dtblRegBinary.Dispose();
                    }
                }
            }
            dtblBinary.Dispose();

            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Validates the sponsor ID like CheckSponsorNo, but reports "Valid Sponsor Details" on
        /// success. It stores the upper-cased name in ViewState and toggles only the footer panel.
        /// </summary>
        protected void GetSponsorDetails()
        {
            string sponsor_name = WebClass1.GetMemberName(txtspno.Text.ToString().Trim());
            if (sponsor_name.Trim().Length <= 0)
            {
                pnl_footer.Enabled = false;
                cMsg = "Input Your Seller ID";
                bIsErr = true;
            }
            else
            {
                cMsg = "Valid Sponsor Details";
                pnl_footer.Enabled = true;
            }

            this.gCurrentSpnoName = sponsor_name.ToUpper();
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// The group must already be in ViewState (non-zero) before the upline is checked, although
        /// CheckBinary itself reads the group from txtgrp.
        /// </summary>
        protected void txtBinaryUplineNo_TextChanged(object sender, EventArgs e)
        {
            if (this.gCurrentGrp == 0)
            {

                cMsg = "Please Select Binary Group";

            }
            else
            {
                cMsg = "";
                CheckBinary();
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Returns true when any registration row, cancelled or not, already uses this user name.
        /// ExecuteScalar on COUNT returns a number, which is compared against zero.
        /// </summary>
        private bool CheckDuplicateUserNameInRegistration(string username)
        {
            bool bexist = false;
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand command = new SqlCommand("select count(usrname) as cnt from registration where usrname=@usrname", cn);
                command.Parameters.Add("@usrname", SqlDbType.Char).Value = username;
                cn.Open();

                object doesExist = command.ExecuteScalar();
                if (doesExist != DBNull.Value)
                {
                    bexist = (Convert.ToInt16(doesExist) > 0);
                }

                command.Dispose();
            }

            return bexist;
        }

        /// <summary>
        /// Returns true when any registration row, cancelled or not, already has this ID number.
        /// Multi-head rows count as well, since each head row stores its own idno.
        /// </summary>
        private bool CheckDuplicateIDNumberInRegistration(string idno)
        {
            bool bexist = false;
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand command = new SqlCommand("select count(idno) as cnt from registration where idno=@idno", cn);
                command.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cn.Open();

                object doesExist = command.ExecuteScalar();
                if (doesExist != DBNull.Value)
                {
                    bexist = (Convert.ToInt16(doesExist) > 0);
                }

                command.Dispose();
            }

            return bexist;
        }


        /// <summary>
        /// Re-validates the sponsor when the sponsor box changes.
        /// </summary>
        protected void txtSponsorNo_TextChanged1(object sender, EventArgs e)
        {
            CheckSponsorNo();
        }
        protected void txtBinaryUplineNo_TextChanged1(object sender, EventArgs e)
        {
            CheckBinary();
        }

        /// <summary>
        /// Runs the registration checks in order. Group set, then placement slot, then crossline
        /// between the stored placement and the sponsor, then age. After that come a non-empty
        /// reference number, the reference number not in member_h, the card, and the ID number not
        /// in registration or in WebClass1's duplicate count. Each stage runs only while bIsErr is
        /// false. The final label shows whichever message was set last.
        /// </summary>
        protected void btnRegister_Click1(object sender, EventArgs e)
        {
            if (this.gCurrentGrp == 0)
            {
                cMsg = "Invalid Binary Groupd";
                bIsErr = true;
            }

            if (!bIsErr)
            {
                CheckBinary();
            }


            if (!bIsErr)
            {
                // Uses the placement stored in ViewState together with the typed sponsor. A true
                // result from WebClass1.CheckCrossline rejects the registration.
                bool ccrline = WebClass1.CheckCrossline(this.gCurrentUplno.ToString().Trim(), txtspno.Text.ToString().Trim());
                if (ccrline)
                {
                    cMsg = "Crossline is not allowed " + txtuplno.Text + " " + txtspno.Text;
                    bIsErr = true;
                }
            }

            if (!bIsErr)
            {
                int day, month, year;
                // The day, month and year come from constant strings, so they parse as 1, 1 and
                // 1900.
                bool bdayok = Int32.TryParse("01", out day);
                bool bmonthok = Int32.TryParse("01", out month);
                bool byearok = Int32.TryParse("1900", out year);

                if (bdayok == false || bmonthok == false || byearok == false)
                {
                    cMsg = "Invalid Birth Date";
                    bIsErr = true;
                }
                else
                {
                    cBDate = "01/01/1900";
                    DateTime dt;
                    bool bdt = DateTime.TryParse(cBDate, out dt);
                    if (!bdt)
                    {
                        cMsg = "Invalid date";
                        bIsErr = true;
                    }
                    else
                    {
                        DateTime dt1 = dSvrDate;
                        DateTime dt2 = Convert.ToDateTime(cBDate);
                        TimeSpan tSpan = dt1 - dt2;
                        double days = tSpan.TotalDays;
                        // 6570 days is 18 × 365, the minimum age the message names. With the fixed
                        // 01/01/1900 birth date the span is far larger, so this test fails only
                        // for a server date before 1918.
                        if (days < 6570)
                        {
                            cMsg = "Member must be atleast 18 years of age";
                            bIsErr = true;
                        }
                    }
                }
            }

            if (!bIsErr)
            {
                if (txtReferenceNo.Text.Trim().Length <= 0)
                {
                    cMsg = "Invalid reference number";
                    bIsErr = true;
                }
            }
            if (!bIsErr)
            {
                int refcnt = 0;
                using (SqlConnection con_chk = new SqlConnection(cnString))
                {
                    // Rejects a reference number already used by a committed member in member_h.
                    // The registration table is checked separately inside SaveRegistration.
                    SqlCommand cmd_chk = new SqlCommand("select count(refno) as cnt from member_h where refno=@refno", con_chk);
                    cmd_chk.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    con_chk.Open();
                    object doesExist = cmd_chk.ExecuteScalar();
                    if (doesExist != DBNull.Value)
                    {
                        refcnt = Convert.ToInt16(doesExist);
                    }

                    cmd_chk.Dispose();
                }

                if (refcnt > 0)
                {
                    cMsg = "Reference number already exist. Please try again";
                    bIsErr = true;
                }
            }
            if (!bIsErr)
            {
                int refcnt = 0;
                using (SqlConnection con_chk = new SqlConnection(cnString))
                {
                    SqlCommand cmd_chk = new SqlCommand("select count(refno) as cnt from member_h where refno=@refno", con_chk);
                    cmd_chk.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    con_chk.Open();
                    object doesExist = cmd_chk.ExecuteScalar();
                    if (doesExist != DBNull.Value)
                    {
                        refcnt = Convert.ToInt16(doesExist);
                    }

                    cmd_chk.Dispose();
                }

                if (refcnt > 0)
                {
                    cMsg = "Reference Number already exist. Please try again";
                    bIsErr = true;
                }
                else
                {
                    // CheckCardDetails may set bIsErr, but the registration ID check just below
                    // runs regardless. Both results are honoured by the gate before the save.
                    CheckCardDetails();
                    //ADD ID NUMBER VALIDATION
                    

                    bool dubidnum_reg = CheckDuplicateIDNumberInRegistration(txtIDNo.Text);
                    // An ID number already in registration, even on a cancelled row, blocks the
                    // new account.
                    if (dubidnum_reg == true)
                    {
                        cMsg = "Duplicate ID Number found in registration...";
                        bIsErr = true;
                    }

                    //CHECK DUPLICATE IDNUMBER
                    if (!bIsErr)
                    {
                        int dup_count = WebClass1.CountDuplicateIDNumber(txtIDNo.Text);
                        if (dup_count > 0)
                        {
                            // This branch sets the message but not bIsErr. The save is still
                            // skipped because SaveRegistration sits only in the else branch.
                            cMsg = "ID Number already exist. Please consult helpdesk";
                        }
                        else
                        {
                            SaveRegistration();
                        }
                    }
                }
            }

            lblMsg.Text = cMsg;
        }

        protected void txtSponsorNo_TextChanged2(object sender, EventArgs e)
        {
            CheckSponsorNo();
        }
        /// <summary>
        /// Variant of the upline handler that also sets bIsErr when no group is stored, so later
        /// steps in the same request are skipped.
        /// </summary>
        protected void txtBinaryUplineNo_TextChanged2(object sender, EventArgs e)
        {
            if (this.gCurrentGrp <= 0)
            {
                cMsg = "Please select Binary group";
                bIsErr = true;
            }
            else
            {

                CheckBinary();
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Second register flow with the same checks as btnRegister_Click1. It differs in three
        /// ways: it takes the placement for the crossline check from txtuplno instead of ViewState,
        /// it walks the upline chain when the member's name already exists, and it checks the ID
        /// number against member_h instead of repeating the reference check.
        /// </summary>
        protected void btnRegister_Click2(object sender, EventArgs e)
        {
            if (!bIsErr)
            {
                int nRow = WebClass1.CountMemberNameInMemberH(this.gCurrentFname.Trim(), this.gCurrentSname.Trim(), this.gCurrentMname.Trim());
            }

            if (!bIsErr)
            {
                CheckBinary();
            }

            if (!bIsErr)
            {
                // A true crossline result from WebClass1 rejects the registration. Otherwise the
                // upline walk below runs.
                bool ccrline = WebClass1.CheckCrossline(txtuplno.Text.ToString().Trim(), txtspno.Text.ToString().Trim());
                if (ccrline)
                {
                    cMsg = "Crossline is not allowed " + txtuplno.Text + " " + txtspno.Text;
                    bIsErr = true;
                }
                else
                {
                    string CurrentFname = this.gCurrentFname.ToString().Trim();
                    string CurrentSname = this.gCurrentSname.ToString().Trim();
                    string CurrentMname = this.gCurrentMname.ToString().Trim();
                    // The three trimmed names are joined with no separator, for example fname A,
                    // sname B and mname C give "ABC". That joined string is then compared with
                    // WebClass1.GetFullName results.
                    string CurrentBinaryFull = CurrentFname + CurrentSname + CurrentMname;
                    int nRow = WebClass1.CountMemberNameInMemberH(CurrentFname, CurrentSname, CurrentMname);
                    if (nRow > 0)
                    {

                        bool isnotcrossline = true;
                        string chk_uplnoname = "";
                        string chk_uplnum = txtuplno.Text.ToString().Trim();
                        string upline_chk_name_d = CurrentBinaryFull;
                        string upline_chk_name_l = "";
                        string upline_chk_name = WebClass1.GetFullName(chk_uplnum);
                        // The walk starts from the typed upline. If that upline's full name
                        // already equals the member's joined name, the walk does not start.
                        if (upline_chk_name == CurrentBinaryFull)
                        {
                            isnotcrossline = false;
                            ccrline = false;
                        }
                        else
                        {
                            // Each pass reads the current ID's uplno_m1 from member_h and compares
                            // that upline's full name with the member's. The walk stops on a
                            // match, on an ID missing from member_h, or on an empty upline.
                            // Otherwise the next ID comes from WebClass1.GetBinaryUpline.
                            while (isnotcrossline)
                            {
                                using (SqlConnection conn_chk_upline = new SqlConnection(cnString))
                                {
                                    SqlCommand cmd_binary = new SqlCommand("select uplno_m1 from member_h where idno=@uplno_m1", conn_chk_upline);
                                    cmd_binary.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = chk_uplnum;
                                    conn_chk_upline.Open();
                                    SqlDataReader objRs = cmd_binary.ExecuteReader();
                                    try
                                    {
                                        if (objRs.HasRows == false)
                                        {
                                            isnotcrossline = false;
                                        }
                                        else
                                        {
                                            while (objRs.Read())
                                            {

                                                chk_uplnum = objRs["uplno_m1"].ToString();
                                                upline_chk_name_l = WebClass1.GetFullName(chk_uplnum);
                                                if (upline_chk_name_d != upline_chk_name_l)
                                                {
                                                    chk_uplnoname = WebClass1.GetBinaryUpline(chk_uplnum);
                                                }
                                                else
                                                {
                                                    isnotcrossline = false;
                                                    ccrline = false;
                                                }
                                            }
                                            if (chk_uplnum.Trim().Length <= 0)
                                            {
                                                isnotcrossline = false;
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        cmd_binary.Dispose();
                                        objRs.Dispose();
                                        conn_chk_upline.Close();
                                    }
                                }
                                // The next pass looks up the ID returned by
                                // WebClass1.GetBinaryUpline, not the uplno_m1 value just read.
                                chk_uplnum = chk_uplnoname;
                            }
                        }


                    }
                }
            }

            if (!bIsErr)
            {
                int day, month, year;
                bool bdayok = Int32.TryParse("01", out day);
                bool bmonthok = Int32.TryParse("01", out month);
                bool byearok = Int32.TryParse("1900", out year);

                if (bdayok == false || bmonthok == false || byearok == false)
                {
                    cMsg = "Invalid Birth Date";
                    bIsErr = true;
                }
                else
                {
                    cBDate = "01/01/1900";
                    DateTime dt;
                    bool bdt = DateTime.TryParse(cBDate, out dt);
                    if (!bdt)
                    {
                        cMsg = "Invalid date";
                        bIsErr = true;
                    }
                    else
                    {
                        DateTime dt1 = Convert.ToDateTime(dSvrDate);
                        DateTime dt2 = Convert.ToDateTime(cBDate);
                        TimeSpan tSpan = dt1 - dt2;
                        double days = tSpan.TotalDays;
                        if (days < 6570)
                        {
                            cMsg = "Member must be atleast 18 years of age";
                            bIsErr = true;
                        }
                    }
                }
            }

            if (!bIsErr)
            {
                if (txtReferenceNo.Text.Trim().Length <= 0)
                {
                    cMsg = "Invalid reference number";
                    bIsErr = true;
                }
            }

            if (!bIsErr)
            {
                int refcnt = 0;
                using (SqlConnection con_chk = new SqlConnection(cnString))
                {
                    SqlCommand cmd_chk = new SqlCommand("select count(refno) as cnt from member_h where refno=@refno", con_chk);
                    cmd_chk.Parameters.Add("@refno", SqlDbType.Char).Value = txtReferenceNo.Text;
                    con_chk.Open();
                    object doesExist = cmd_chk.ExecuteScalar();
                    if (doesExist != DBNull.Value)
                    {
                        refcnt = Convert.ToInt16(doesExist);
                    }

                    cmd_chk.Dispose();
                }

                if (refcnt > 0)
                {
                    cMsg = "Reference number already exist. Please try again";
                    bIsErr = true;
                }
            }

            if (!bIsErr)
            {
                int refcnt = 0;
                using (SqlConnection con_chk = new SqlConnection(cnString))
                {
                    // Counts member_h rows whose idno equals the typed ID number. COUNT(refno)
                    // counts only rows with a non-null refno.
                    SqlCommand cmd_chk = new SqlCommand("select count(refno) as cnt from member_h where idno=@idno", con_chk);
                    cmd_chk.Parameters.Add("@idno", SqlDbType.Char).Value = txtIDNo.Text;
                    con_chk.Open();
                    object doesExist = cmd_chk.ExecuteScalar();
                    if (doesExist != DBNull.Value)
                    {
                        refcnt = Convert.ToInt16(doesExist);
                    }

                    cmd_chk.Dispose();
                    con_chk.Close();
                }

                if (refcnt > 0)
                {
                    cMsg = "ID Number already exist. Please try again";
                    bIsErr = true;
                }
                else
                {
                    // As in the first register flow, the card check and the registration ID check
                    // both run here, and either can stop the save.
                    CheckCardDetails();
                    //ADD ID NUMBER VALIDATION


                    bool dubidnum_reg = CheckDuplicateIDNumberInRegistration(txtIDNo.Text);
                    if (dubidnum_reg == true)
                    {
                        cMsg = "Duplicate ID Number found in registration...";
                        bIsErr = true;
                    }

                    //CHECK DUPLICATE IDNUMBER
                    if (!bIsErr)
                    {
                        int dup_count = WebClass1.CountDuplicateIDNumber(txtIDNo.Text);
                        if (dup_count > 0)
                        {
                            cMsg = "ID Number already exist. Please consult helpdesk";
                        }
                        else
                        {
                            SaveRegistration();
                        }
                    }
                }
            }

            lblMsg.Text = cMsg;

        }
        /// <summary>
        /// Validates the card as soon as the ID number changes. If the card is valid, it looks up
        /// the earliest member_h row (lowest autoid) with the same three names and reads its idno
        /// and bdate. A NULL bdate in that row makes Convert.ToDateTime throw. On a card error,
        /// focus moves back to the activation number box.
        /// </summary>
        protected void txtIDNo_TextChanged(object sender, EventArgs e)
        {
            CheckCardDetails();
            if (!bIsErr)
            {
                string primaryid = "";
                DateTime czBDate;
                using (SqlConnection con_m = new SqlConnection(cnString))
                {

                    SqlCommand cmd_m = new SqlCommand("select top 1 idno,bdate from member_h where fname=@fname and sname=@sname and mname=@mname order by autoid", con_m);
                    cmd_m.Parameters.Add("@fname", SqlDbType.VarChar).Value = this.gCurrentFname.ToString().Trim();
                    cmd_m.Parameters.Add("@sname", SqlDbType.VarChar).Value = this.gCurrentSname.ToString().Trim();
                    cmd_m.Parameters.Add("@mname", SqlDbType.VarChar).Value = this.gCurrentMname.ToString().Trim();
                    con_m.Open();
                    SqlDataReader dr_m = cmd_m.ExecuteReader();
                    if (dr_m.HasRows == true)
                    {
                        while (dr_m.Read())
                        {
                            primaryid = dr_m["idno"].ToString();
                            czBDate = Convert.ToDateTime(dr_m["bdate"]);
                        }
                    }

                    cmd_m.Dispose();
                    dr_m.Dispose();
                    con_m.Close();
                }
            }
            if (bIsErr)
            {
                txtActivationNo.Focus();
            }
            // Trimming means a message that is only spaces is shown as an empty label.
            lblMsg.Text = cMsg.ToString().Trim();
        }

        /// <summary>
        /// Re-validates the sponsor, enabling or disabling both panels, whenever the sponsor box
        /// changes.
        /// </summary>
        protected void txtspno_TextChanged(object sender, EventArgs e)
        {
            CheckSponsorNo();
        }
    }
}
