/*
 * Posts pending registration rows into member_h, using dealcard rows for the card values, and
 * marks each posted row. For NEW accounts it can also create web_users and member_o records and
 * queue an SMS; for ADD accounts it only queues an SMS. SavePackageInclusions then copies active
 * package inclusion items to each paid member whose refno has none yet. Both run on first page
 * load and on Button1's click, registration first, so members posted as paid in a run get their
 * inclusions in that same run. Every query shares cnString and dSvrDate and opens its own
 * connection, because an outer reader stays open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;

namespace Dashboard
{
    public partial class autoreg : System.Web.UI.Page
    {
        /// <summary>
        /// Read once per page instance. Every method builds a new SqlConnection from it rather than
        /// sharing one open connection.
        /// </summary>
        private string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Captured when the page object is created, so every row written during one request
        /// carries the same timestamp in trandate, svrdate, signupdate and posted_date.
        /// </summary>
        private DateTime dSvrDate = System.DateTime.Now;
        /// <summary>
        /// Reads paid members in autoid order. For each refno with no member_inclusions rows, it
        /// inserts one row per active pkage_inclusion item of that member's package. Each insert
        /// commits on its own, and there is no enclosing transaction. So if two paid members share
        /// refno R, the first by autoid gets the rows and the second then counts more than zero and
        /// is skipped.
        /// </summary>
        protected void SavePackageInclusions()
        {
            string refno = "";
            string main_pkg = "";

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // This reader stays open for the whole loop. A SqlConnection allows only one open
                // reader unless MARS is enabled, so each nested query below opens its own
                // connection.
                SqlCommand cmd = new SqlCommand("select * from member_h where ispaid=1 order by autoid", cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    refno = dr["refno"].ToString();
                    main_pkg = dr["pkagecod"].ToString();

                    int cnt = 0;
                    using (SqlConnection cnc = new SqlConnection(cnString))
                    {
                        SqlCommand cmdc = new SqlCommand("select count(1) as cnt from member_inclusions where refno=@refno", cnc);
                        cmdc.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                        cnc.Open();
                        object objc = cmdc.ExecuteScalar();
                        if (objc != DBNull.Value)
                        {
                            // Convert.ToInt16 throws OverflowException for a count above 32767.
                            // That limit is far beyond any expected inclusion count.
                            cnt = System.Convert.ToInt16(objc);
                        }
                        cmdc.Dispose();
                    }
                    // A refno whose package has no active items gets no rows here, so its count
                    // stays zero and it is checked again on every later run.
                    if (cnt <= 0)
                    {
                        string items = "";
                        using (SqlConnection cni = new SqlConnection(cnString))
                        {
                            // Only items with stat=1 are copied. Each matching row becomes one
                            // member_inclusions insert, with pkage_items trimmed.
                            SqlCommand cmdi = new SqlCommand("select * from pkage_inclusion where pkagecod=@pkagecod and stat=1", cni);
                            cmdi.Parameters.Add("@pkagecod", SqlDbType.Char).Value = main_pkg;
                            cni.Open();
                            SqlDataReader drp = cmdi.ExecuteReader();
                            while (drp.Read())
                            {
                                items = drp["pkage_items"].ToString().Trim();
                                using (SqlConnection cni2 = new SqlConnection(cnString))
                                {
                                    SqlCommand cmdi2 = new SqlCommand("insert into member_inclusions " +
                                        "(trandate,refno,idno,pkagecod,des,pkage_items) values " +
                                        "(@trandate,@refno,@idno,@pkagecod,@des,@pkage_items)", cni2);
                                    cmdi2.Parameters.Add("@trandate", SqlDbType.DateTime).Value = dSvrDate;
                                    cmdi2.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                                    // The member's idno and pkagedes come from the outer member_h
                                    // reader, which is still positioned on the current paid
                                    // member.
                                    cmdi2.Parameters.Add("@idno", SqlDbType.Char).Value = dr["idno"].ToString();
                                    cmdi2.Parameters.Add("@pkagecod", SqlDbType.Char).Value = main_pkg;
                                    cmdi2.Parameters.Add("@des", SqlDbType.VarChar).Value = dr["pkagedes"].ToString().Trim();
                                    cmdi2.Parameters.Add("@pkage_items", SqlDbType.VarChar).Value = items;
                                    cni2.Open();
                                    cmdi2.ExecuteNonQuery();
                                    cmdi2.Dispose();
                                }
                            }
                            cmdi.Dispose();
                            drp.Dispose();
                        }
                    }
                }
                cmd.Dispose();
                dr.Dispose();
            }
        }

        /// <summary>
        /// Looks up one member by idno and returns idno, uplno_m1, grp and a display name built as
        /// "sname, fname mname". If no row matches, all four slots stay null, and callers test slot
        /// 0 for null to detect that. If several rows match, the last one read wins.
        /// </summary>
        private string[] FindMyUpline(string idno)
        {
            string[] arrInfo = new string[4];
            using (SqlConnection cnf = new SqlConnection(cnString))
            {
                SqlCommand cmdf = new SqlCommand("select idno, uplno_m1, grp, rtrim(sname) + ', ' + rtrim(fname) + ' ' + rtrim(mname) as memname from member_h where idno=@idno", cnf);
                cmdf.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cnf.Open();
                SqlDataReader drf = cmdf.ExecuteReader();
                while (drf.Read())
                {
                    arrInfo[0] = drf["idno"].ToString();
                    arrInfo[1] = drf["uplno_m1"].ToString();
                    arrInfo[2] = drf["grp"].ToString();
                    arrInfo[3] = drf["memname"].ToString();
                }
                cmdf.Dispose();
                cnf.Close();
            }
            return arrInfo;
        }

        /// <summary>
        /// Walks up the uplno_m1 chain from idno. Whenever an ancestor's idno equals main_upline,
        /// it sets member_h.areacod to assigned_areacode for refno. The visited members are
        /// collected in dt with a depth counter, and the table is discarded at the end.
        /// FindMyUpline supplies each step.
        /// </summary>
        protected void CheckUpline(string idno, string refno, string main_upline, string assigned_areacode)
        {
            bool hasrow = false;
            bool hasupline = false;

            System.Data.DataTable dt = new DataTable();
            dt.Columns.Add("ctr", typeof(Int32));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("uplno", typeof(string));
            dt.Columns.Add("grp", typeof(string));
            dt.Columns.Add("memname", typeof(string));

            DataRow dr2 = null;
            int ctr = 0;
            string spno = "";
            string uplno = "";
            string grp = "";
            string memname = "";
            bool goon = true;
            string[] arrInfo2 = null;

            using (SqlConnection cn3 = new SqlConnection(cnString))
            {
                string strSQL = "select idno, uplno_m1 as uplno, grp, rtrim(sname) + ', ' + rtrim(fname) + ' ' + rtrim(mname) as memname from member_h where idno=@idno";
                SqlCommand cmd3 = new SqlCommand(strSQL, cn3);
                cmd3.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cn3.Open();
                SqlDataReader dr3 = cmd3.ExecuteReader();
                // The flag is set when the starting member does not exist. The upward walk below
                // is then skipped entirely, and no update happens.
                if (!dr3.HasRows)
                {
                    hasrow = true;
                }
                else
                {
                    while (dr3.Read())
                    {
                        // The starting member is depth 1. Its uplno seeds the first FindMyUpline
                        // call.
                        ctr = 1;
                        uplno = dr3["uplno"].ToString();
                        dr2 = dt.NewRow();
                        dr2["ctr"] = ctr;
                        dr2["idno"] = dr3["idno"].ToString();
                        dr2["uplno"] = dr3["uplno"].ToString();
                        dr2["grp"] = dr3["grp"].ToString();
                        dr2["memname"] = dr3["memname"].ToString();
                        dt.Rows.Add(dr2);
                    }
                }
                cmd3.Dispose();
                dr3.Dispose();
            }

            // Example: A's upline is B, B's upline is C, and C's uplno_m1 is blank. Pass one finds
            // B with ctr 2 and adds it to dt. Pass two finds C with ctr 3 and does not add it,
            // because C's uplno is blank, and then stops. If main_upline is C, the update runs in
            // pass two.
            while (goon && !hasrow)
            {
                arrInfo2 = FindMyUpline(uplno);
                // The upline id points to no member_h row, which ends the walk.
                if (arrInfo2[0] == null)
                {
                    goon = false;
                }
                else
                {
                    ctr = ctr + 1;
                    spno = arrInfo2[0];
                    uplno = arrInfo2[1];
                    grp = arrInfo2[2];
                    memname = arrInfo2[3];

                    // The match is tested before the stop check. So main_upline is still detected
                    // when it is the topmost ancestor with a blank uplno.
                    if (spno == main_upline)
                    {
                        hasupline = true;
                    }

                    // Only ancestors that have an upline of their own are recorded in dt. The
                    // topmost ancestor is looked up and matched, but it is never added.
                    if (uplno.Trim().Length > 0)
                    {
                        dr2 = dt.NewRow();
                        dr2["ctr"] = ctr;
                        dr2["idno"] = spno;
                        dr2["uplno"] = uplno;
                        dr2["grp"] = grp;
                        dr2["memname"] = memname;
                        dt.Rows.Add(dr2);
                    }

                    if (uplno.Trim().Length <= 0)
                    {
                        goon = false;
                    }
                }

                // The update targets rows by refno, not by the starting idno. So every member_h
                // row sharing that refno receives the area code.
                if (hasupline)
                {
                    using (SqlConnection cn4 = new SqlConnection(cnString))
                    {
                        // The areacod<>@not_areacod filter skips rows that already hold the code.
                        // Under SQL's default null comparison rules, rows whose areacod is NULL
                        // are not matched either.
                        string strSQL = "update member_h set areacod=@areacod where refno=@refno and areacod<>@not_areacod";
                        SqlCommand cmd4 = new SqlCommand(strSQL, cn4);
                        cmd4.Parameters.Add("@areacod", System.Data.SqlDbType.Char).Value = assigned_areacode;
                        cmd4.Parameters.Add("@refno", System.Data.SqlDbType.Char).Value = refno;
                        cmd4.Parameters.Add("@not_areacod", System.Data.SqlDbType.Char).Value = assigned_areacode;
                        cn4.Open();
                        int result = cmd4.ExecuteNonQuery();
                        cmd4.Dispose();
                    }
                }
                // Reset on each pass, so the update fires only on a pass where the current
                // ancestor itself equals main_upline.
                hasupline = false;
            }

            dt.Dispose();
            dt.Clear();
        }

        /// <summary>
        /// For each unposted, uncancelled registration, it loads that refno's dealcard rows and
        /// inserts a member_h row if refno plus idno is not already there. After a successful
        /// insert, it marks the registration posted and branches on the account type from
        /// WebClass1.GetAccountType. A registration with no dealcard rows inserts nothing and stays
        /// unposted, so later runs pick it up again.
        /// </summary>
        protected void RunAutoRegistration()
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string result = null;
                string activeno = "";
                string pinno = "";
                string refno = "";
                string sname = "";
                string fname = "";
                string mname = "";
                string recip = "";
                string primaryid = "";
                string idno = "";
                string spno = "";
                string uplno = "";
                int heads = 0;
                int grp = 0;
                DateTime bdate, mdate;
                string homadd, found = "";
                string account_type;
                string dayName = dSvrDate.DayOfWeek.ToString().ToUpper();
                // autoid order makes earlier registrations post first. This order only matters if
                // later steps depend on what earlier rows created.
                SqlCommand cmd = new SqlCommand("select * from registration where isposted=0 and iscancel=0 order by autoid", cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    activeno = dr["activeno"].ToString();
                    pinno = dr["pinno"].ToString();
                    refno = dr["refno"].ToString();
                    // Convert.ToInt16 and Convert.ToDateTime throw InvalidCastException on DBNull.
                    // A NULL in heads, grp, bdate, ismultiple_head or head_ctr therefore aborts
                    // the whole run, and registrations already posted in that run stay posted.
                    heads = System.Convert.ToInt16(dr["heads"]);
                    sname = dr["sname"].ToString().Trim();
                    fname = dr["fname"].ToString().Trim();
                    mname = dr["mname"].ToString().Trim();
                    recip = dr["recip"].ToString().Trim();
                    primaryid = dr["primaryid"].ToString().Trim();
                    idno = dr["idno"].ToString();
                    spno = dr["spno"].ToString();
                    uplno = dr["uplno_m1"].ToString();
                    grp = System.Convert.ToInt16(dr["grp"]);
                    bdate = System.Convert.ToDateTime(dr["bdate"]);
                    mdate = System.Convert.ToDateTime(dSvrDate);
                    bool is_multiple_head = System.Convert.ToBoolean(dr["ismultiple_head"]);
                    int head_ctr = System.Convert.ToInt16(dr["head_ctr"]);
                    homadd = dr["homadd"].ToString().Trim();
                    account_type = WebClass1.GetAccountType(refno.ToString().Trim());
                    // Weekend runs push the membership date to the next Monday. A Saturday run
                    // adds two days and a Sunday run adds one. That date also seeds paydate and
                    // the one-year expdate.
                    if (dayName == "SATURDAY")
                    {
                        mdate = mdate.AddDays(2);
                    }
                    else if (dayName == "SUNDAY")
                    {
                        mdate = mdate.AddDays(1);
                    }

                    System.Data.DataTable dtc = GetCardDetails(refno);
                    foreach (DataRow drc in dtc.Rows)
                    {
                        int cntc = 0;
                        using (SqlConnection cnc = new SqlConnection(cnString))
                        {
                            // The check uses the registration's idno, not the card's. So with
                            // three card rows, the first inserts member_h and the other two find a
                            // count of 1 and are skipped. Only the first card row's pts, paytyp,
                            // ispaid, areacode and account_type are used.
                            SqlCommand cmdc = new SqlCommand("select count(refno) as cnt from member_h where refno=@refno and idno=@idno", cnc);
                            cmdc.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                            cmdc.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                            cnc.Open();
                            object objc = cmdc.ExecuteScalar();
                            if (objc != DBNull.Value)
                            {
                                cntc = System.Convert.ToInt16(objc);
                            }
                            cmdc.Dispose();
                            cnc.Close();
                        }
                        if (cntc > 0)
                        {
                            continue;
                        }

                        int regok = 0;
                        string spanused = idno;
                        // The encoded form of idno from WebClass1.StringToCodedValue is what gets
                        // stored in codedidno.
                        string mcoded = WebClass1.StringToCodedValue(idno);
                        string ecoded = WebClass1.StringToCodedValue(spanused);
                        int allow_reg = 1;
                        if (allow_reg == 1)
                        {
                            using (SqlConnection cni = new SqlConnection(cnString))
                            {
                                // Names, ids, package and dates come from the registration row
                                // (dr). Points, payment type, paid flag, area code and
                                // account_type come from the current dealcard row (drc).
                                SqlCommand cmdi = new SqlCommand("insert into member_h " +
                                    "(refno,primaryid,old_primaryid,codedidno,idno,spno,uplno_m1,grp,sname,fname,mname,bdate," +
                                    "svrdate,mdate,paydate,expdate,pkagecod,pkagedes,pts,heads,recip,paytyp,ispaid,areacode,account_type,ismultiple_head,head_ctr) VALUES " +
                                    "(@refno,@primaryid,@old_primaryid,@codedidno,@idno,@spno,@uplno_m1,@grp,@sname,@fname,@mname,@bdate," +
                                    "@svrdate,@mdate,@paydate,@expdate,@pkagecod,@pkagedes,@pts,@heads,@recip,@paytyp,@ispaid,@areacode,@account_type,@ismultiple_head,@head_ctr)", cni);
                                cmdi.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                                cmdi.Parameters.Add("@primaryid", SqlDbType.Char).Value = primaryid;
                                cmdi.Parameters.Add("@old_primaryid", SqlDbType.Char).Value = primaryid;
                                cmdi.Parameters.Add("@codedidno", SqlDbType.Char).Value = mcoded;
                                cmdi.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                                cmdi.Parameters.Add("@spno", SqlDbType.Char).Value = spno;
                                cmdi.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno;
                                cmdi.Parameters.Add("@grp", SqlDbType.SmallInt).Value = grp;
                                cmdi.Parameters.Add("@sname", SqlDbType.VarChar).Value = sname;
                                cmdi.Parameters.Add("@fname", SqlDbType.VarChar).Value = fname;
                                cmdi.Parameters.Add("@mname", SqlDbType.VarChar).Value = mname;
                                cmdi.Parameters.Add("@bdate", SqlDbType.SmallDateTime).Value = bdate;
                                cmdi.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                                cmdi.Parameters.Add("@mdate", SqlDbType.DateTime).Value = mdate;
                                cmdi.Parameters.Add("@paydate", SqlDbType.DateTime).Value = mdate;
                                cmdi.Parameters.Add("@expdate", SqlDbType.DateTime).Value = mdate.AddYears(1); //expdate one year from registry
                                cmdi.Parameters.Add("@pkagecod", SqlDbType.Char).Value = dr["pkagecod"].ToString().Trim();
                                cmdi.Parameters.Add("@pkagedes", SqlDbType.VarChar).Value = dr["pkagedes"].ToString().Trim();
                                cmdi.Parameters.Add("@pts", SqlDbType.Decimal).Value = System.Convert.ToDecimal(drc["pts"]);
                                cmdi.Parameters.Add("@heads", SqlDbType.SmallInt).Value = heads;
                                // recip is stored upper-cased and trimmed, taken from the
                                // registration row rather than the card's soldto value.
                                cmdi.Parameters.Add("@recip", SqlDbType.VarChar).Value = recip.ToString().ToUpper().Trim();
                                cmdi.Parameters.Add("@paytyp", SqlDbType.Char).Value = drc["paytyp"].ToString();
                                cmdi.Parameters.Add("@ispaid", SqlDbType.Bit).Value = System.Convert.ToBoolean(drc["ispaid"]);
                                cmdi.Parameters.Add("@areacode", SqlDbType.Char).Value = drc["areacode"].ToString();
                                cmdi.Parameters.Add("@account_type", SqlDbType.VarChar).Value = drc["account_type"].ToString();
                                cmdi.Parameters.Add("@unitydate", SqlDbType.DateTime).Value = System.Convert.ToDateTime(dr["regdate"]);
                                cmdi.Parameters.Add("@ismultiple_head", SqlDbType.Bit).Value = is_multiple_head;
                                cmdi.Parameters.Add("@head_ctr", SqlDbType.SmallInt).Value = head_ctr;
                                // The finally block closes the connection even when the insert
                                // throws. The exception still propagates out of the outer loop and
                                // ends the run.
                                try
                                {
                                    cni.Open();
                                    regok = cmdi.ExecuteNonQuery();
                                }
                                finally
                                {
                                    cmdi.Dispose();
                                    cni.Close();
                                }
                            }

                            // Posting happens only after member_h gained a row. If the posting
                            // update fails, the duplicate check above still blocks a second
                            // member_h insert on the next run.
                            if (regok > 0)
                            {
                                using (SqlConnection cnr = new SqlConnection(cnString))
                                {
                                    // Setting isposted removes this registration from the outer
                                    // query's selection on later runs. Only the row matching both
                                    // refno and idno is marked.
                                    SqlCommand cmdr = new SqlCommand("update registration set isposted=@isposted, posted_date=@posted_date where refno=@refno and idno=@idno", cnr);
                                    cmdr.Parameters.Add("@isposted", SqlDbType.Bit).Value = true;
                                    cmdr.Parameters.Add("@posted_date", SqlDbType.DateTime).Value = dSvrDate;
                                    cmdr.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                                    cmdr.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                                    try
                                    {
                                        cnr.Open();
                                        int rowr = cmdr.ExecuteNonQuery();
                                    }
                                    finally
                                    {
                                        cmdr.Dispose();
                                        cnr.Close();
                                    }
                                }

                                int webuserCnt = 0;
                                using (SqlConnection cnrw = new SqlConnection(cnString))
                                {
                                    SqlCommand cmdrw = new SqlCommand("select count(idno) as cnt from web_users where idno=@idno", cnrw);
                                    // The login lookup is keyed by primaryid, not idno. So several
                                    // registrations sharing a primaryid lead to at most one
                                    // web_users row.
                                    cmdrw.Parameters.Add("@idno", SqlDbType.Char).Value = primaryid;
                                    cnrw.Open();
                                    object objw = cmdrw.ExecuteScalar();
                                    if (objw != DBNull.Value)
                                    {
                                        webuserCnt = System.Convert.ToInt16(objw);
                                    }
                                    cmdrw.Dispose();
                                    cnrw.Close();
                                }

                                // NEW accounts get a login, member_o details and an SMS with flag
                                // 0, but only if no login exists yet. ADD accounts only get an SMS
                                // with flag 1. Any other value stops after member_h and the
                                // posting update.
                                if (account_type == "NEW")
                                {
                                    if (webuserCnt <= 0)
                                    {
                                        string usrname = dr["usrname"].ToString().Trim();
                                        string codedusr = WebClass1.StringToCodedValue(usrname);

                                        using (SqlConnection cnri = new SqlConnection(cnString))
                                        {
                                            SqlCommand cmdri = new SqlCommand("insert into web_users " +
                                                "(refno,idno,codedidno,usrname,codedusrname,codedpword,svrdate,signupdate,usrtyp,isactive) " +
                                                " values (@refno,@idno,@codedidno,@usrname,@codedusrname,@codedpword,@svrdate,@signupdate,@usrtyp,@isactive)", cnri);
                                            cmdri.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                                            // The login's idno is the primaryid. codedidno is
                                            // encoded from the raw primaryid column, which is not
                                            // trimmed, unlike the primaryid variable used just
                                            // above.
                                            cmdri.Parameters.Add("@idno", SqlDbType.Char).Value = primaryid;
                                            cmdri.Parameters.Add("@codedidno", SqlDbType.Char).Value = WebClass1.StringToCodedValue(dr["primaryid"].ToString());
                                            cmdri.Parameters.Add("@usrname", SqlDbType.Char).Value = usrname;
                                            cmdri.Parameters.Add("@codedusrname", SqlDbType.Char).Value = codedusr;
                                            // The encoded password is copied from registration as
                                            // stored, without being transformed here.
                                            cmdri.Parameters.Add("@codedpword", SqlDbType.Char).Value = dr["codedpword"].ToString();
                                            cmdri.Parameters.Add("@svrdate", SqlDbType.DateTime).Value = dSvrDate;
                                            cmdri.Parameters.Add("@signupdate", SqlDbType.DateTime).Value = dSvrDate;
                                            cmdri.Parameters.Add("@usrtyp", SqlDbType.Char).Value = "U";
                                            cmdri.Parameters.Add("@isactive", SqlDbType.Bit).Value = true;
                                            cnri.Open();
                                            int rowri = cmdri.ExecuteNonQuery();
                                            cmdri.Dispose();
                                            cnri.Close();

                                            // member_o and the welcome SMS follow only when the
                                            // web_users insert reported a row. An existing
                                            // member_o row for this idno skips both.
                                            if (rowri > 0)
                                            {
                                                //ADD MEMBER_O RECORD
                                                int member_o_cnt = 0;
                                                using (SqlConnection cnmo = new SqlConnection(cnString))
                                                {
                                                    SqlCommand cmdmo = new SqlCommand("select count(idno) as cnt from member_o where idno=@idno", cnmo);
                                                    // Unlike the login check, this lookup is keyed by
                                                    // the member's idno.
                                                    cmdmo.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                                                    cnmo.Open();
                                                    object objmo = cmdmo.ExecuteScalar();
                                                    if (objmo != DBNull.Value)
                                                    {
                                                        member_o_cnt = System.Convert.ToInt16(objmo);
                                                    }
                                                    cmdmo.Dispose();
                                                    cnmo.Close();
                                                }
                                                if (account_type == "NEW")
                                                {
                                                    int ins_member_o = 0;
                                                    if (member_o_cnt <= 0)
                                                    {
                                                        using (SqlConnection cnmoi = new SqlConnection(cnString))
                                                        {
                                                            SqlCommand cmdmoi = new SqlCommand("insert into member_o " +
                                                                "(refno,idno,sex,cstat,nation,sssno,conno,mobile_countrycode,mobileno,emailadd,homphon,homadd) VALUES " +
                                                                "(@refno,@idno,@sex,@cstat,@nation,@sssno,@conno,@mobile_countrycode,@mobileno,@emailadd,@homphon,@homadd)", cnmoi);
                                                            cmdmoi.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                                                            cmdmoi.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                                                            cmdmoi.Parameters.Add("@sex", SqlDbType.SmallInt).Value = System.Convert.ToInt16(dr["sex"]);
                                                            cmdmoi.Parameters.Add("@cstat", SqlDbType.SmallInt).Value = System.Convert.ToInt16(dr["cstat"]);
                                                            cmdmoi.Parameters.Add("@nation", SqlDbType.VarChar).Value = dr["nation"].ToString().Trim();
                                                            cmdmoi.Parameters.Add("@sssno", SqlDbType.VarChar).Value = dr["sssno"].ToString().Trim();
                                                            cmdmoi.Parameters.Add("@mobile_countrycode", SqlDbType.Char).Value = dr["mobile_countrycode"].ToString().Trim();
                                                            // conno is filled from the mobile number. No
                                                            // separate contact number is read from registration.
                                                            cmdmoi.Parameters.Add("@conno", SqlDbType.VarChar).Value = dr["mobileno"].ToString().Trim();
                                                            cmdmoi.Parameters.Add("@mobileno", SqlDbType.VarChar).Value = dr["mobileno"].ToString().Trim();
                                                            cmdmoi.Parameters.Add("@emailadd", SqlDbType.VarChar).Value = dr["emailadd"].ToString().Trim();
                                                            cmdmoi.Parameters.Add("@homphon", SqlDbType.VarChar).Value = dr["homphon"].ToString().Trim();
                                                            cmdmoi.Parameters.Add("@homadd", SqlDbType.VarChar).Value = homadd.ToString().Trim();
                                                            try
                                                            {
                                                                cnmoi.Open();
                                                                // ins_member_o stays 0 if this insert throws. The
                                                                // finally block then skips the SMS, and the
                                                                // exception continues upward.
                                                                ins_member_o = cmdmoi.ExecuteNonQuery();
                                                            }
                                                            finally
                                                            {
                                                                cmdmoi.Dispose();
                                                                cnmoi.Close();

                                                                //send message
                                                                if (ins_member_o > 0)
                                                                {
                                                                    // Flag 0 is used for the NEW-account message, and
                                                                    // flag 1 for the ADD message further down, both
                                                                    // keyed by the registration's trimmed refno and
                                                                    // idno.
                                                                    result = SMS_Controller.CreateMessage("SMS", "SendSMS", "BUSYBEE", dr["refno"].ToString().Trim(), dr["idno"].ToString().Trim(), 0);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (account_type == "ADD")
                                {
                                    //send message for additional account
                                    result = SMS_Controller.CreateMessage("SMS", "SendSMS", "BUSYBEE", dr["refno"].ToString().Trim(), dr["idno"].ToString().Trim(), 1);
                                }
                            }

                        }
                    }
                }
                cmd.Dispose();
                dr.Dispose();
                cn.Close();
            }

        }

        /// <summary>
        /// Returns a table with one row for each uncancelled dealcard row for refno, read in
        /// whatever order the server returns them. An unknown refno yields an empty table with the
        /// columns defined.
        /// </summary>
        public System.Data.DataTable GetCardDetails(string refno)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("refno", typeof(string));
            dt.Columns.Add("primaryid", typeof(string));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("spno", typeof(string));
            dt.Columns.Add("sname", typeof(string));
            dt.Columns.Add("fname", typeof(string));
            dt.Columns.Add("mname", typeof(string));
            dt.Columns.Add("regdate", typeof(DateTime));
            dt.Columns.Add("pkagecod", typeof(string));
            dt.Columns.Add("isdealer", typeof(bool));
            dt.Columns.Add("dealer_date", typeof(DateTime));
            dt.Columns.Add("des", typeof(string));
            dt.Columns.Add("pts", typeof(decimal));
            dt.Columns.Add("heads", typeof(Int16));
            dt.Columns.Add("recip", typeof(string));
            dt.Columns.Add("paytyp", typeof(string));
            dt.Columns.Add("ispaid", typeof(bool));
            dt.Columns.Add("areacode", typeof(string));
            dt.Columns.Add("account_type", typeof(string));

            DataRow dr = null;
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("select * from dealcard where refno=@refno and iscancel=0", cn);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                cn.Open();
                SqlDataReader dr2 = cmd.ExecuteReader();
                while (dr2.Read())
                {
                    dr = dt.NewRow();
                    dr["refno"] = dr2["refno"].ToString();
                    dr["primaryid"] = dr2["primaryid"].ToString();
                    dr["idno"] = dr2["idno"].ToString();
                    dr["spno"] = dr2["spno"].ToString();
                    dr["sname"] = dr2["sname"].ToString();
                    dr["fname"] = dr2["fname"].ToString();
                    dr["mname"] = dr2["mname"].ToString();
                    // regdate is set to this request's timestamp, not to a value stored on the
                    // card.
                    dr["regdate"] = dSvrDate;
                    dr["pkagecod"] = dr2["pkagecod"].ToString();
                    // The description comes from WebClass1.GetPackageName for the trimmed package
                    // code, not from a dealcard column.
                    dr["des"] = WebClass1.GetPackageName(dr2["pkagecod"].ToString().Trim());
                    dr["pts"] = System.Convert.ToDecimal(dr2["pts"]);
                    dr["heads"] = System.Convert.ToInt16(dr2["heads"]);
                    // recip is filled from the card's soldto column.
                    dr["recip"] = dr2["soldto"].ToString();
                    dr["paytyp"] = dr2["paytyp"].ToString();
                    dr["ispaid"] = System.Convert.ToBoolean(dr2["ispaid"]);
                    dr["areacode"] = dr2["areacode"].ToString();
                    dr["account_type"] = dr2["account_type"].ToString();
                    dt.Rows.Add(dr);
                }
                cmd.Dispose();
                dr2.Dispose();
                cn.Close();
            }

            return dt;
        }

        /// <summary>
        /// The work runs only on the initial request. On a postback Button1_Click runs it instead,
        /// so one click does not process twice.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RunAutoRegistration();
                SavePackageInclusions();
            }
        }

        /// <summary>
        /// This handler follows the same order as Page_Load, so members posted as paid in this
        /// click are picked up by the inclusion pass.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            RunAutoRegistration();
            SavePackageInclusions();
        }
    }
}
