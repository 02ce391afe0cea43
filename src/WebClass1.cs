/*
 * Provides static data-access helpers for an ASP.NET site backed by a SQL Server database of
 * members, local users, items, packages, wallets, upline trees and reference counters. Most
 * methods open a fresh SqlConnection from the cnstr connection string, bind one parameter and run
 * a single query through ExecuteScalar or a data reader. They turn the answer into a string,
 * number, flag or DataTable, usually falling back to an empty string, zero, false or an empty
 * table when nothing matches. The counter methods read a wa_reference_id row and then run id=id+1
 * on a second connection; the three number generators combine that counter with SecureNext draws
 * and repeat until a duplicate check finds the candidate unused. A few methods build on others,
 * such as GetGenealogy on GetDownlines and CheckCrossline2 on GetFullName, and the session helpers
 * read ASP.NET session keys and redirect to index.aspx when a key is missing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.Services;
using System.Security.Cryptography;

namespace Dashboard
{
    /// <summary>
    /// Apart from the empty constructor and the dSvrDate field, every member is static, so callers
    /// use WebClass1.Method() directly. The only static state shared between calls is
    /// referenceLock; every other method holds its data in locals and connections that it opens and
    /// releases itself.
    /// </summary>
    public class WebClass1
    {
        public WebClass1()
        {
        }
        /// <summary>
        /// Set to the local server time when an instance is constructed. The static methods get the
        /// current time from GetSeverDate instead, so this value only reflects the moment the
        /// object was created.
        /// </summary>
        public DateTime dSvrDate = DateTime.Now;
        /// <summary>
        /// Reads the connection string named cnstr from the application configuration on every
        /// call, so each helper below opens its own connection from the same source. If the
        /// configuration has no cnstr entry, the indexer returns null and reading ConnectionString
        /// throws NullReferenceException.
        /// </summary>
        public static string GetConnectionString()
        {
            return ConfigurationManager.ConnectionStrings["cnstr"].ConnectionString;
        }
        /// <summary>
        /// Returns local server time, not UTC. GetAcctExpirationStatus uses it as today's date when
        /// it compares expiry dates.
        /// </summary>
        public static DateTime GetSeverDate()
        {
            return DateTime.Now;
        }
        /// <summary>
        /// Hashes the UTF-8 bytes of input with the supplied MD5 instance and returns the 16-byte
        /// digest as 32 lowercase hex characters. The caller owns md5Hash and must dispose it;
        /// StringToCodedValue does this with a using block. A null input makes
        /// Encoding.UTF8.GetBytes throw ArgumentNullException.
        /// </summary>
        public static string GetMd5Hash(MD5 md5Hash, string input)
        {
            // Convert the input string to a byte array and compute the hash. 
            byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

            // Create a new Stringbuilder to collect the bytes 
            // and create a string.
            StringBuilder sBuilder = new StringBuilder();

            // Loop through each byte of the hashed data  
            // and format each one as a hexadecimal string. 
            for (int i = 0; i < data.Length; i++)
            {
                // The x2 format always writes two lowercase digits, so byte 10 becomes 0a and byte
                // 255 becomes ff. Without the width, bytes below 16 would give one digit and the
                // result would no longer be a fixed 32 characters.
                sBuilder.Append(data[i].ToString("x2"));
            }

            // Return the hexadecimal string. 
            return sBuilder.ToString();
        }
        /// <summary>
        /// Returns the lowercase MD5 hex of anystring, creating and disposing an MD5 instance on
        /// each call. The result is deterministic: the same text always yields the same
        /// 32-character string, so it can serve as a lookup key.
        /// </summary>
        public static string StringToCodedValue(string anystring)
        {
            string strValue = "";
            // Each call gets its own MD5 instance, so concurrent callers never share hash state.
            using (MD5 md5Hash = MD5.Create())
            {
                strValue = GetMd5Hash(md5Hash, anystring);
            }
            return strValue;
        }
        /// <summary>
        /// Reads the cun session value and returns it trimmed. When the value is DBNull, null or
        /// blank after trimming, it redirects to index.aspx with msg set to null1, nullaccount or
        /// emptyid. Response.Redirect with a single argument ends the response, so in those cases
        /// the code after the redirect normally does not run and the caller does not see the empty
        /// return value.
        /// </summary>
        public static string GetSessionCUN()
        {
            string cun = "";
            // HttpContext.Current and its Session exist only inside a request that has session
            // state, so calling this from other code throws.
            object objlogin = HttpContext.Current.Session["cun"];
            // DBNull is tested first because it is not null. Without this branch a DBNull would
            // still redirect, but with emptyid, because DBNull.ToString() is an empty string.
            if (objlogin == DBNull.Value)
            {
                HttpContext.Current.Response.Redirect("~/index.aspx?msg=null1");
            }
            if (objlogin != null)
            {
                cun = objlogin.ToString().Trim();
                // The length is measured after Trim, so a value made only of spaces counts as
                // empty.
                if (cun.Length <= 0)
                {
                    HttpContext.Current.Response.Redirect("~/index.aspx?msg=emptyid");
                }
            }
            else
            {
                HttpContext.Current.Response.Redirect("~/index.aspx?msg=nullaccount");
            }

            return cun;
        }
        /// <summary>
        /// Looks up the userid of the active (stat=1) local user whose codedusrname matches and
        /// returns it as text. ExecuteScalar returns null when no row matches; null passes the
        /// DBNull test, and Convert.ToString(null) gives an empty string, so both a missing row and
        /// a NULL column end as an empty string. Many scalar lookups below follow the same pattern,
        /// with Convert turning a missing row into 0 or false.
        /// </summary>
        public static string GetSessionUserID(string codedusrname)
        {
            var sUserId = "";
            string sConnectionString = GetConnectionString();
            using (SqlConnection sqlDBCon = new SqlConnection(sConnectionString))
            {
                // The parameter is typed Char. SQL Server ignores trailing spaces when it compares
                // character values with =, so padded stored values still match an unpadded
                // argument.
                SqlCommand myCommand = new SqlCommand("select userid from wa_localusers where codedusrname=@codedusrname and stat=1", sqlDBCon);
                myCommand.Parameters.Add("@codedusrname", SqlDbType.Char).Value = codedusrname;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    sUserId = Convert.ToString(val);
                }
                myCommand.Dispose();
            }
            return sUserId;
        }
        /// <summary>
        /// Same lookup as GetSessionUserID but it returns usrname and has no stat filter, so
        /// inactive users also resolve to a name.
        /// </summary>
        public static string GetSessionUserName(string codedusrname)
        {
            string sUserName = "";
            string sConnectionString = GetConnectionString();
            using (SqlConnection sqlDBCon = new SqlConnection(sConnectionString))
            {
                SqlCommand myCommand = new SqlCommand("select usrname from wa_localusers where codedusrname=@codedusrname", sqlDBCon);
                myCommand.Parameters.Add("@codedusrname", SqlDbType.Char).Value = codedusrname;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    sUserName = Convert.ToString(val);
                }
                myCommand.Dispose();
            }
            return sUserName;
        }
        /// <summary>
        /// Maps an area code to wa_groups.areaname; an unknown code gives an empty string.
        /// GetPrimaryAccountDetails calls this once for each row it reads, and each call opens its
        /// own connection.
        /// </summary>
        public static string GetAreaName(string areacode)
        {
            string sAreaName = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select areaname from wa_groups where areacode=@areacode", con);
                cmd.Parameters.Add("@areacode", SqlDbType.Char).Value = areacode;
                con.Open();
                Object val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    sAreaName = Convert.ToString(val);
                }
                cmd.Dispose();
            }
            return sAreaName;
        }
        /// <summary>
        /// Returns true when the member's expdate lies at least 90 days before the server's current
        /// time, and false otherwise. Example: for an expdate at noon on day D, a check at noon on
        /// day D+89 gives false, and a check at noon on day D+90 gives true. A NULL expdate gives
        /// DBNull and leaves the result false. An idno with no row gives null, which
        /// Convert.ToDateTime turns into DateTime.MinValue, so the comparison reports true.
        /// </summary>
        public static bool GetAcctExpirationStatus(string idno)
        {
            DateTime dExpDate = WebClass1.GetSeverDate();
            DateTime dServerDate = WebClass1.GetSeverDate();
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT expdate FROM member_h WHERE idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                Object val = cmd.ExecuteScalar();
                try
                {
                    if (val != DBNull.Value)
                    {
                        dExpDate = Convert.ToDateTime(val);
                        if (Convert.ToString(dExpDate.ToShortDateString()) == "1900-01-01")
                        {
                            bFlag = false;
                        }

                        // AddDays keeps the time of day of expdate, while dServerDate carries the
                        // current time, so on the boundary day the answer depends on the hour of
                        // the check.
                        if (Convert.ToDateTime(dServerDate) >= dExpDate.AddDays(90.00))
                        {
                            bFlag = true;
                        }
                        else
                        {
                            bFlag = false;
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    con.Close();
                }
            }
            return bFlag;
        }
        /// <summary>
        /// Builds a typed table with one row for each member_h record whose idno equals the
        /// argument; the parameter is named primaryid but it is compared with idno. Several date
        /// columns receive short-date strings, which the DataTable converts back to DateTime with
        /// the time of day dropped. When nothing matches, the else branch releases the reader,
        /// command and connection, and the table is returned with its columns but no rows.
        /// </summary>
        public static DataTable GetPrimaryAccountDetails(string primaryid)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("primaryid", typeof(string));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("spno", typeof(string));
            dt.Columns.Add("nickname", typeof(string));
            dt.Columns.Add("sname", typeof(string));
            dt.Columns.Add("fname", typeof(string));
            dt.Columns.Add("mname", typeof(string));
            dt.Columns.Add("recip", typeof(string));
            dt.Columns.Add("svrdate", typeof(DateTime));
            dt.Columns.Add("expdate", typeof(DateTime));
            dt.Columns.Add("mdate", typeof(DateTime));
            dt.Columns.Add("pkagecod", typeof(string));
            dt.Columns.Add("bdate", typeof(string));
            dt.Columns.Add("refno", typeof(string));
            dt.Columns.Add("paytyp", typeof(string));
            dt.Columns.Add("areacode", typeof(string));
            dt.Columns.Add("endbal_a", typeof(decimal));
            dt.Columns.Add("endbal_b", typeof(decimal));
            DataRow dr = null;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select svrdate, expdate, primaryid,idno,spno,sname,fname,mname,recip,mdate,pkagecod,bdate,refno,paytyp,endbal_a,endbal_b,areacode from member_h where idno=@primaryid", con);
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = primaryid;
                con.Open();
                SqlDataReader dr2 = cmd.ExecuteReader();
                if (dr2.HasRows)
                {
                    try
                    {
                        while (dr2.Read())
                        {
                            dr = dt.NewRow();
                            dr["svrdate"] = Convert.ToDateTime(dr2["svrdate"]).ToShortDateString();
                            dr["expdate"] = Convert.ToDateTime(dr2["expdate"]).ToShortDateString();
                            dr["primaryid"] = dr2["primaryid"].ToString();
                            dr["idno"] = dr2["idno"].ToString();
                            dr["spno"] = dr2["spno"].ToString();
                            // nickname is not in the SELECT list, so every row gets an empty
                            // string.
                            dr["nickname"] = "";
                            dr["sname"] = dr2["sname"].ToString();
                            dr["fname"] = dr2["fname"].ToString();
                            dr["mname"] = dr2["mname"].ToString();
                            dr["recip"] = dr2["recip"].ToString();
                            // mdate is stored as the full DateTime, including the time, unlike the
                            // other date columns, which pass through ToShortDateString.
                            dr["mdate"] = Convert.ToDateTime(dr2["mdate"]);
                            dr["pkagecod"] = dr2["pkagecod"].ToString();
                            dr["bdate"] = Convert.ToDateTime(dr2["bdate"]).ToShortDateString();
                            dr["refno"] = dr2["refno"].ToString();
                            dr["paytyp"] = dr2["paytyp"].ToString();
                            // The balances go through ToString and Trim before Convert.ToDecimal,
                            // which parses with the current culture. A NULL balance becomes an
                            // empty string, and parsing that throws FormatException.
                            dr["endbal_a"] = Convert.ToDecimal(dr2["endbal_a"].ToString().Trim());
                            dr["endbal_b"] = Convert.ToDecimal(dr2["endbal_b"].ToString().Trim());
                            // The areacode column ends up holding the area name rather than the
                            // code. GetAreaName runs on a second connection while this reader is
                            // still open.
                            dr["areacode"] = WebClass1.GetAreaName(dr2["areacode"].ToString());
                            dt.Rows.Add(dr);
                        }
                    }
                    finally
                    {
                        cmd.Dispose();
                        dr2.Dispose();
                        con.Close();
                    }
                }
                else
                {
                    cmd.Dispose();
                    dr2.Dispose();
                    con.Close();
                }
            }
            return dt;
        }
        /// <summary>
        /// Returns one row per member_h match with trimmed name parts. It adds memname, built as
        /// uppercase first name, a space and uppercase surname, and pkagedes, looked up through
        /// GetPackageName on another connection for each row. Example: fname " ab " and sname "cd"
        /// give memname "AB CD". paydate and bdate become short dates; a NULL in either makes
        /// Convert.ToDateTime throw InvalidCastException.
        /// </summary>
        public static DataTable GetPrimaryInformation(string idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("primaryid", typeof(string));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("memname", typeof(string));
            dt.Columns.Add("fname", typeof(string));
            dt.Columns.Add("sname", typeof(string));
            dt.Columns.Add("mname", typeof(string));
            dt.Columns.Add("pkagecod", typeof(string));
            dt.Columns.Add("pkagedes", typeof(string));
            dt.Columns.Add("pts", typeof(string));
            dt.Columns.Add("paydate", typeof(DateTime));
            dt.Columns.Add("bdate", typeof(string));
            DataRow dr = null;
            string sConnectionString = GetConnectionString();
            using (SqlConnection con = new SqlConnection(sConnectionString))
            {
                SqlCommand cmd = new SqlCommand("select * from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    dr = dt.NewRow();
                    dr["primaryid"] = custOrdSqlReader["primaryid"].ToString();
                    dr["idno"] = custOrdSqlReader["idno"].ToString();
                    dr["memname"] = custOrdSqlReader["fname"].ToString().Trim().ToUpper() + " " + custOrdSqlReader["sname"].ToString().Trim().ToUpper();
                    dr["fname"] = custOrdSqlReader["fname"].ToString().Trim();
                    dr["sname"] = custOrdSqlReader["sname"].ToString().Trim();
                    dr["mname"] = custOrdSqlReader["mname"].ToString().Trim();
                    dr["pkagecod"] = custOrdSqlReader["pkagecod"].ToString();
                    // The package code is read twice: once as the raw code and once to fetch its
                    // description.
                    dr["pkagedes"] = WebClass1.GetPackageName(custOrdSqlReader["pkagecod"].ToString());
                    dr["pts"] = custOrdSqlReader["pts"].ToString();
                    dr["paydate"] = Convert.ToDateTime(custOrdSqlReader["paydate"]).ToShortDateString();
                    dr["bdate"] = Convert.ToDateTime(custOrdSqlReader["bdate"]).ToShortDateString();
                    dt.Rows.Add(dr);
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// Copies contact and address fields from member_o for idno into string columns, one row
        /// per match. The finally block releases the reader, command and connection even when
        /// reading a column throws, for example when select * lacks one of the named columns.
        /// </summary>
        public static DataTable GetAccountInformation(string idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("conno", typeof(string));
            dt.Columns.Add("mobileno", typeof(string));
            dt.Columns.Add("homphon", typeof(string));
            dt.Columns.Add("emailadd", typeof(string));
            dt.Columns.Add("homadd", typeof(string));
            dt.Columns.Add("sex", typeof(string));
            dt.Columns.Add("cstat", typeof(string));
            dt.Columns.Add("country", typeof(string));
            dt.Columns.Add("province", typeof(string));
            dt.Columns.Add("city", typeof(string));
            dt.Columns.Add("brgy", typeof(string));
            DataRow dr = null;
            string sConnectionString = GetConnectionString();
            using (SqlConnection con = new SqlConnection(sConnectionString))
            {
                SqlCommand cmd = new SqlCommand("select * from member_o where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                try
                {
                    if (custOrdSqlReader.HasRows)
                    {
                        while (custOrdSqlReader.Read())
                        {
                            dr = dt.NewRow();
                            dr["conno"] = custOrdSqlReader["conno"].ToString();
                            dr["mobileno"] = custOrdSqlReader["mobileno"].ToString();
                            dr["homphon"] = custOrdSqlReader["homphon"].ToString();
                            dr["emailadd"] = custOrdSqlReader["emailadd"].ToString();
                            dr["country"] = custOrdSqlReader["country"].ToString();
                            dr["brgy"] = custOrdSqlReader["brgy"].ToString();
                            dr["city"] = custOrdSqlReader["city"].ToString(); ;
                            dr["homadd"] = custOrdSqlReader["homadd"].ToString(); ;
                            dr["sex"] = custOrdSqlReader["sex"].ToString();
                            dr["cstat"] = custOrdSqlReader["cstat"].ToString();
                            dt.Rows.Add(dr);
                        }
                    }
                    // The empty case releases everything early, and the finally block then repeats
                    // Dispose and Close on objects that are already released, which has no effect.
                    if (custOrdSqlReader.HasRows == false)
                    {
                        cmd.Dispose();
                        custOrdSqlReader.Dispose();
                        con.Close();
                    }
                }
                finally
                {
                    cmd.Dispose();
                    custOrdSqlReader.Dispose();
                    con.Close();
                }
            }
            return dt;
        }
        /// <summary>
        /// Returns the recip value of the member, or an empty string when there is no row or the
        /// value is NULL.
        /// </summary>
        public static string GetRecipient(string idno)
        {
            string strRecipient = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select recip from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    strRecipient = Convert.ToString(val);
                }
                cmd.Dispose();
            }
            return strRecipient;
        }
        /// <summary>
        /// Joins fname, sname and mname, each trimmed and uppercased, with no separator: "ab", "cd"
        /// and "e" give "ABCDE". When several rows match, the last one read wins; no row gives an
        /// empty string. CheckCrossline2 compares names in exactly this form, so changing the
        /// format changes its results.
        /// </summary>
        public static string GetFullName(string idno)
        {
            string strFullName = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select fname,sname,mname from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strFullName = custOrdSqlReader["fname"].ToString().Trim().ToUpper() +
                        custOrdSqlReader["sname"].ToString().Trim().ToUpper() +
                        custOrdSqlReader["mname"].ToString().Trim().ToUpper();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return strFullName;
        }
        /// <summary>
        /// Although it selects the name columns, it returns only the trimmed recip value of the
        /// last matching row, or an empty string.
        /// </summary>
        public static string GetMemberName(string idno)
        {
            string strFullName = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT sname,fname,mname, recip FROM member_h WHERE idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strFullName = custOrdSqlReader["recip"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return strFullName;
        }
        /// <summary>
        /// Returns the untrimmed fname of the member, or an empty string for a missing row or NULL.
        /// </summary>
        public static string GetFirstName(string idno)
        {
            string strFirstName = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select fname from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    strFirstName = Convert.ToString(val);
                }
                cmd.Dispose();
            }
            return strFirstName;
        }
        /// <summary>
        /// A static lock object that serializes the read-then-increment in CreateReferenceNumber.
        /// It orders calls only within this process.
        /// </summary>
        private static readonly object referenceLock = new object();
        /// <summary>
        /// Builds a reference from the wa_reference_id row for trantype: the trimmed prefix_id
        /// followed by the current id, left-padded with zeros to padchar digits. It then adds one
        /// to id so that the next call gets the next number. Example: prefix X, id 42 and padchar 6
        /// give X000042. If id already has more digits than padchar, PadLeft leaves it unchanged.
        /// With no matching row the result is empty, and the update changes nothing.
        /// </summary>
        public static string CreateReferenceNumber(int trantype)
        {
            string strID = "";
            string strPrefix="";
            string strValue = "";
            int iPad = 1;
            // The lock covers the whole using block, including the update on the second
            // connection.
            lock (referenceLock)
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trantype", con);
                cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strPrefix = custOrdSqlReader["prefix_id"].ToString().Trim();
                    strValue = custOrdSqlReader["id"].ToString();
                    // Convert.ToInt16 throws OverflowException when padchar is above 32767, and
                    // PadLeft throws ArgumentOutOfRangeException when the width is negative.
                    iPad = Convert.ToInt16(custOrdSqlReader["padchar"]);
                    strID = strPrefix+strValue.PadLeft(iPad, '0');
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                // The counter is incremented on a separate connection after the read; the lock
                // keeps two callers from reading the same value before either update.
                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id = id+1 where trantype=@trantype", sqlDBCon);
                    myCommand.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                    sqlDBCon.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }
            }
            return strID;
        }
        /// <summary>
        /// Returns the userid for a coded username, with no stat filter; a missing row or a NULL
        /// gives 0. Convert.ToInt16 accepts only values from -32768 to 32767 and throws
        /// OverflowException outside that range. Another overload with an int argument reads a
        /// counter instead.
        /// </summary>
        public static int GetLocalUserID(string codedusrname)
        {
            int iID = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select userid from wa_localusers where codedusrname=@codedusrname", con);
                cmd.Parameters.Add("@codedusrname", SqlDbType.Char).Value = codedusrname;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteScalar();
                if (custOrdSqlReader != DBNull.Value)
                {
                    iID = Convert.ToInt16(custOrdSqlReader);
                }
                cmd.Dispose();
            }
            return iID;
        }
        /// <summary>
        /// Returns usrname for the coded username and uses none for an empty name. Traced: when no
        /// row matches, null passes the DBNull test, Convert.ToString(null) is empty, and the
        /// method returns none. A NULL column is DBNull, which skips the block, so the method
        /// returns an empty string.
        /// </summary>
        public static string GetLocalUserName(string codedusrname)
        {
            string userName = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select usrname from wa_localusers where codedusrname=@codedusrname", con);
                cmd.Parameters.Add("@codedusrname", SqlDbType.Char).Value = codedusrname;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteScalar();
                if (custOrdSqlReader != DBNull.Value)
                {
                    userName = Convert.ToString(custOrdSqlReader);
                    if (userName.Length <= 0)
                    {
                        userName = "none";
                    }
                }
                cmd.Dispose();
            }
            return userName;
        }
        /// <summary>
        /// Returns the areacode stored for the local user, or an empty string when there is no row
        /// or the value is NULL.
        /// </summary>
        public static string GetLocalUserAreaCode(string codedusrname)
        {
            string strValue = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select areacode from wa_localusers where codedusrname=@codedusrname", con);
                cmd.Parameters.Add("@codedusrname", SqlDbType.Char).Value = codedusrname;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    strValue = Convert.ToString(val);
                }
                cmd.Dispose();
            }
            return strValue;
        }
        /// <summary>
        /// Produces the same prefix-plus-padded-counter format as CreateReferenceNumber and also
        /// increments the counter afterwards, but does not take referenceLock. Example: prefix X,
        /// id 7 and padchar 4 give X0007, and the stored id becomes 8.
        /// </summary>
        public static string GetTransactionID(int trantype)
        {
            int iPad = 1;
            string strID = "";
            string strPrefix = "";
            string strValue = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trantype", con);
                cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strPrefix = custOrdSqlReader["prefix_id"].ToString().Trim();
                    strValue = custOrdSqlReader["id"].ToString();
                    iPad = Convert.ToInt16(custOrdSqlReader["padchar"]);
                    strID = strPrefix + strValue.ToString().PadLeft(iPad, '0');
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                // The read connection is closed before the update opens its own, so only one
                // connection is open at a time here; the outer using disposes the closed
                // connection afterwards.
                con.Close();
                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id=id+1 where trantype=@trantype", sqlDBCon);
                    myCommand.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                    // The try/finally releases the update command and connection even when
                    // ExecuteNonQuery throws.
                    try
                    {
                        sqlDBCon.Open();
                        myCommand.ExecuteNonQuery();
                    }
                    finally
                    {
                        myCommand.Dispose();
                        sqlDBCon.Close();
                    }
                }
            }
            return strID;
        }
        /// <summary>
        /// This overload, told apart by its int parameter, returns the raw wa_reference_id counter
        /// for trantype and then increments it, with no prefix or padding. Example: a stored id of
        /// 15 returns 15 and leaves 16. Convert.ToInt16 throws OverflowException once the counter
        /// passes 32767, and no matching row gives 0.
        /// </summary>
        public static int GetLocalUserID(int trantype)
        {
            int iValue = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trantype", con);
                cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    iValue = Convert.ToInt16(custOrdSqlReader["id"]);
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id=id+1 where trantype=@trantype", sqlDBCon);
                    myCommand.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                    sqlDBCon.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }
            }
            return iValue;
        }
        /// <summary>
        /// Returns the isactive flag from web_users. A missing row gives null, which
        /// Convert.ToBoolean turns into false, so unknown accounts read as inactive.
        /// </summary>
        public static bool GetOnlineAccountStatus(string idno)
        {
            bool Status = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select isactive from web_users where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    Status = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return Status;
        }
        /// <summary>
        /// Returns trandesc from wa_transaction_type for a numeric trantype.
        /// GetTransactionDescription reads a different table, transaction_type, with a text key.
        /// </summary>
        public static string GetTransactionName(int trantype)
        {
            string trandesc = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select trandesc from wa_transaction_type where trantype=@trantype", con);
                cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteScalar();
                if (custOrdSqlReader != DBNull.Value)
                {
                    trandesc = Convert.ToString(custOrdSqlReader);
                }
                cmd.Dispose();
            }
            return trandesc;
        }
        /// <summary>
        /// Returns the trimmed surname, first name, middle name and package code of each member_h
        /// row for idno, as a table; no match gives a table with no rows.
        /// </summary>
        public static DataTable GetMemName(string idno)
        {
            DataTable result = new DataTable();
            result.Columns.Add("sname", typeof(string));
            result.Columns.Add("fname", typeof(string));
            result.Columns.Add("mname", typeof(string));
            result.Columns.Add("pkagecod", typeof(string));
            DataRow drow = null;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sname,fname,mname,pkagecod from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while(custOrdSqlReader.Read())
                {
                    drow = result.NewRow();
                    drow["sname"] = custOrdSqlReader["sname"].ToString().Trim();
                    drow["fname"] = custOrdSqlReader["fname"].ToString().Trim();
                    drow["mname"] = custOrdSqlReader["mname"].ToString().Trim();
                    drow["pkagecod"] = custOrdSqlReader["pkagecod"].ToString().Trim();
                    result.Rows.Add(drow);
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns business_level for an area code, or 0 when it is unknown or NULL.
        /// GetItemDetails, bIsReferenceNoExist and GetItemQtyBal use such a level to choose their
        /// history table: 1 selects i_itemhist2, 3 selects i_itemhist3, and any other value selects
        /// i_itemhist1.
        /// </summary>
        public static int GetBusinessLevel(string areacode)
        {
            int iValue = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select business_level from wa_groups where areacode=@areacode", con);
                cmd.Parameters.Add("@areacode", SqlDbType.Char).Value = areacode;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteScalar();
                if (custOrdSqlReader != DBNull.Value)
                {
                    iValue = Convert.ToInt16(custOrdSqlReader);
                }
                cmd.Dispose();
            }
            return iValue;
        }
        /// <summary>
        /// Returns the partic text of an item code, or an empty string.
        /// </summary>
        public static string GetItemName(string itmcod)
        {
            string strValue = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select partic from i_items where itmcod=@itmcod", con);
                cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    strValue = Convert.ToString(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return strValue;
        }
        /// <summary>
        /// Returns disc_rate of the active prefund_members row for idno; a missing row or NULL
        /// gives 0.
        /// </summary>
        public static decimal GetDepotDiscount(string idno)
        {
            string strConnection = WebClass1.GetConnectionString();
            decimal dDiscRate = 0.00m;
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select disc_rate from prefund_members where idno=@idno and stat=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if(val != DBNull.Value)
                {
                    dDiscRate = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return dDiscRate;
        }
        /// <summary>
        /// Reads disc_rate from wa_groups, matched by idno and stat=1 rather than by area code; a
        /// missing row gives 0.
        /// </summary>
        public static decimal GetItemDiscount(string idno)
        {
            string strConnection = WebClass1.GetConnectionString();
            decimal dDiscRate = 0.00m;
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select disc_rate from wa_groups where idno=@idno and stat=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    dDiscRate = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return dDiscRate;
        }
        /// <summary>
        /// Reads the non-cancelled i_itemtransfer lines of refno in autoid order into a table. The
        /// query depends only on refno, so every business_level returns the same rows. Quantities
        /// are stored as absolute values, so a line with qty -3 shows 3.
        /// </summary>
        public static DataTable GetItemTransferedDetails(string refno, int business_level)
        {
            DataTable dt = new DataTable();
            // autoid is numbered by the DataTable itself, not read from the database column of the
            // same name; seed 1 with the default step of 1 numbers the rows 1, 2, 3 and so on.
            DataColumn col1 = new DataColumn("autoid", typeof(System.Int16));
            col1.AutoIncrement = true;
            col1.AutoIncrementSeed = 1;
            dt.Columns.Add(col1);
            dt.Columns.Add("itmcod", typeof(string));
            dt.Columns.Add("partic", typeof(string));
            dt.Columns.Add("qty", typeof(Int16));
            dt.Columns.Add("selpri", typeof(decimal));
            dt.Columns.Add("disc_rate", typeof(decimal));
            dt.Columns.Add("netamt", typeof(decimal));
            DataRow dr = null;
            int iQty = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                var query = "select * from i_itemtransfer where refno=@refno and iscancel=0 order by autoid";
                SqlCommand cmd = new SqlCommand(query, con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                if (custOrdSqlReader.HasRows)
                {
                    while (custOrdSqlReader.Read())
                    {
                        // Convert.ToInt16 throws OverflowException for quantities outside
                        // -32768..32767. The sign is removed right after, so only the magnitude
                        // reaches the table.
                        iQty = Convert.ToInt16(custOrdSqlReader["qty"]);
                        if (iQty < 0)
                        {
                            iQty = iQty * -1;
                        }
                        dr = dt.NewRow();
                        dr["itmcod"] = custOrdSqlReader["itmcod"].ToString();
                        dr["partic"] = custOrdSqlReader["partic"].ToString();
                        dr["qty"] = iQty.ToString();
                        dr["selpri"] = Convert.ToDecimal(custOrdSqlReader["selpri"]);
                        // disc_rate goes in as text and the decimal column converts it back; a
                        // NULL gives an empty string, which the column cannot convert.
                        dr["disc_rate"] = custOrdSqlReader["disc_rate"].ToString();
                        dr["netamt"] = Convert.ToDecimal(custOrdSqlReader["netamt"]);
                        dt.Rows.Add(dr);
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// Reads the non-cancelled lines of refno from the history table chosen by business_level,
        /// in autoid order, with the quantities made positive. Example: level 1 reads i_itemhist2,
        /// level 3 reads i_itemhist3, and levels 0, 2 or any other value read i_itemhist1. The
        /// table shape matches GetItemTransferedDetails.
        /// </summary>
        public static DataTable GetItemDetails(string refno, int business_level)
        {
            DataTable dt = new DataTable();
            DataColumn col1 = new DataColumn("autoid", typeof(System.Int16));
            col1.AutoIncrement = true;
            col1.AutoIncrementSeed = 1;
            dt.Columns.Add(col1);
            dt.Columns.Add("itmcod", typeof(string));
            dt.Columns.Add("partic", typeof(string));
            dt.Columns.Add("qty", typeof(Int16));
            dt.Columns.Add("selpri", typeof(decimal));
            dt.Columns.Add("disc_rate", typeof(decimal));
            dt.Columns.Add("netamt", typeof(decimal));
            DataRow dr = null;
            int iQty = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                var query = "select * from i_itemhist1 where refno=@refno and iscancel=0 order by autoid";
                // Only the table name changes between cases, so the refno parameter binding below
                // serves all three queries.
                switch (business_level)
                {
                    case 1:
                        query = "select * from i_itemhist2 where refno=@refno and iscancel=0 order by autoid";
                        break;
                    case 3:
                        query = "select * from i_itemhist3 where refno=@refno and iscancel=0 order by autoid";
                        break;
                    default:
                        break;
                }
                SqlCommand cmd = new SqlCommand(query, con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                if (custOrdSqlReader.HasRows)
                {
                    while (custOrdSqlReader.Read())
                    {
                        iQty = Convert.ToInt16(custOrdSqlReader["qty"]);
                        if (iQty < 0)
                        {
                            iQty = iQty * -1;
                        }
                        dr = dt.NewRow();
                        dr["itmcod"] = custOrdSqlReader["itmcod"].ToString();
                        dr["partic"] = custOrdSqlReader["partic"].ToString();
                        dr["qty"] = iQty.ToString();
                        dr["selpri"] = Convert.ToDecimal(custOrdSqlReader["selpri"]);
                        dr["disc_rate"] = custOrdSqlReader["disc_rate"].ToString();
                        dr["netamt"] = Convert.ToDecimal(custOrdSqlReader["netamt"]);
                        dt.Rows.Add(dr);
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// Returns true when the history table chosen by business_level (1 for i_itemhist2, 3 for
        /// i_itemhist3, otherwise i_itemhist1) has at least one non-cancelled line for refno. COUNT
        /// always returns a row, so the null path does not arise here.
        /// </summary>
        public static bool bIsReferenceNoExist(string refno, int business_level)
        {
            int iCnt = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                var Query = "select count(refno) as cnt from i_itemhist1 where refno=@refno and iscancel=0";
                if (business_level == 1)
                {
                    Query = "select count(refno) as cnt from i_itemhist2 where refno=@refno and iscancel=0";
                }
                else if (business_level == 3)
                {
                    Query = "select count(refno) as cnt from i_itemhist3 where refno=@refno and iscancel=0";
                }
                SqlCommand cmd = new SqlCommand(Query, con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    iCnt = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return iCnt > 0 ? true : false;
        }
        /// <summary>
        /// Returns the mempri of the item, but only when idno exists in member_h; the member row
        /// just gates the lookup. The i_items query runs on a second connection while the first
        /// reader is open. A missing member or item gives 0; if several item rows match, the last
        /// mempri read wins.
        /// </summary>
        public static decimal GetMembersProductPrice(string idno, string itmcod)
        {
            string pkagedcod = "";
            decimal amount = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select idno,pkagecod from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    pkagedcod = custOrdSqlReader["pkagecod"].ToString();
                    // A new connection is opened for each member row; with a single matching idno
                    // this happens once.
                    using (SqlConnection conp = new SqlConnection(WebClass1.GetConnectionString()))
                    {
                        SqlCommand cmdp = new SqlCommand("select * from i_items where itmcod=@itmcod", conp);
                        cmdp.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                        conp.Open();
                        var custOrdSqlReader2 = cmdp.ExecuteReader();
                        while (custOrdSqlReader2.Read())
                        {
                            amount = Convert.ToDecimal(custOrdSqlReader2["mempri"]);
                        }
                        cmdp.Dispose();
                        custOrdSqlReader2.Dispose();
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
                return amount;
        }
        /// <summary>
        /// Returns the same mempri as GetMembersProductPrice, gated on an active prefund_members
        /// row with ispuc=1 instead of on member_h. Idnos without such a row get 0.
        /// </summary>
        public static decimal GetPUCPrice(string idno, string itmcod)
        {
            decimal amount = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from prefund_members where idno=@idno and ispuc=1 and stat=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    using (SqlConnection conp = new SqlConnection(WebClass1.GetConnectionString()))
                    {
                        SqlCommand cmdp = new SqlCommand("select * from i_items where itmcod=@itmcod", conp);
                        cmdp.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                        conp.Open();
                        var custOrdSqlReader2 = cmdp.ExecuteReader();
                        while (custOrdSqlReader2.Read())
                        {
                            amount = Convert.ToDecimal(custOrdSqlReader2["mempri"]);
                        }
                        cmdp.Dispose();
                        custOrdSqlReader2.Dispose();
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return amount;
        }
        /// <summary>
        /// Returns true when prefund_members has an ispuc=1 row for idno. Unlike IsDepot and
        /// IsEmployee, it does not require stat=1, so inactive rows count.
        /// </summary>
        public static bool IsPUC(string idno)
        {
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(idno) as cnt from prefund_members where idno=@idno and ispuc=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bFlag = Convert.ToInt16(val) > 0 ? true : false;
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Returns true when idno has an active (stat=1) prefund_members row flagged isdepot.
        /// </summary>
        public static bool IsDepot(string idno)
        {
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(idno) as cnt from prefund_members where idno=@idno and isdepot=1 and stat=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bFlag = Convert.ToInt16(val) > 0 ? true : false;
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Returns true when idno has an active (stat=1) prefund_members row flagged isemployee.
        /// </summary>
        public static bool IsEmployee(string idno)
        {
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(idno) as cnt from prefund_members where idno=@idno and isemployee=1 and stat=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bFlag = Convert.ToInt16(val) > 0 ? true : false;
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Sums the non-cancelled qty of itmcod in the history table chosen by business_level (1
        /// for i_itemhist2, 3 for i_itemhist3, otherwise i_itemhist1). Signs are kept, so entries
        /// of 10, -3 and -2 give 5. SUM over no rows is NULL, which becomes 0, and a total outside
        /// the Int16 range makes Convert.ToInt16 throw OverflowException.
        /// </summary>
        public static int GetItemQtyBal(string itmcod, int business_level)
        {
            int qty = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                var Query = "select sum(qty) as qty from i_itemhist1 where itmcod=@itmcod and iscancel=0";
                switch (business_level)
                {
                    case 1:
                        Query = "select sum(qty) as qty from i_itemhist2 where itmcod=@itmcod and iscancel=0";
                        break;
                    case 3:
                        Query = "select sum(qty) as qty from i_itemhist3 where itmcod=@itmcod and iscancel=0";
                        break;
                    default:
                        break;
                }
                SqlCommand cmd = new SqlCommand(Query, con);
                cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    qty = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return qty;
        }
        /// <summary>
        /// Returns the non_receiving flag of the area as stored, so true means the flag is set. An
        /// unknown area gives false.
        /// </summary>
        public static bool GetReceivingStatus(string areacode)
        {
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select non_receiving from wa_groups where areacode=@areacode", con);
                cmd.Parameters.Add("@areacode", SqlDbType.Char).Value = areacode;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bFlag = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Total of the non-cancelled prefund_package amounts for idno; no rows give NULL from SUM
        /// and so 0.
        /// </summary>
        public static decimal GetPaidPrefund(string idno)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from prefund_package where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Same total as GetPaidPrefund, but over prefund_package_ps.
        /// </summary>
        public static decimal GetPSPrefund(string idno)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from prefund_package_ps where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the issampler flag of the item; an unknown code gives false.
        /// </summary>
        public static bool IsProductSampler(string itmcod)
        {
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select issampler from i_items where itmcod=@itmcod", con);
                cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bFlag = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Returns usrtyp of the local user as an int; a missing row or NULL gives 0, and values
        /// outside the Int16 range throw OverflowException.
        /// </summary>
        public static int GetLocalUserNameUserLevel(string cCodedUserName)
        {
            int iVal = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select usrtyp from wa_localusers where codedusrname=@codedusrname", con);
                cmd.Parameters.Add("@codedusrname", SqlDbType.Char).Value = cCodedUserName;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    iVal = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return iVal;
        }
        /// <summary>
        /// Produces an unused 8-digit member ID. It reads the trantype 2 counter, increments it,
        /// and then draws random numbers whose ranges grow with that counter until a candidate is
        /// absent from both member_h and registration and is no longer than 8 characters. The
        /// counter only widens the ranges; the result is unique because of the duplicate checks,
        /// not because of the counter. The loop has no attempt limit and ends only on an acceptable
        /// value.
        /// </summary>
        public static string GenerateNewIDNumber()
        {
            int iTranCode = 2; //NEW MEMBERS TRANSACTION CODE;
            int iPad = 1;
            int cCounter = 0;
            string tempBuilder = "";
            string strBuilder = "";
            string NewID = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trancode", con);
                cmd.Parameters.Add("@trancode", SqlDbType.SmallInt).Value = iTranCode;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    // The counter is read before the update below, so the draws use the value as
                    // it was before the increment.
                    cCounter = Convert.ToInt32(custOrdSqlReader["id"]);
                    iPad = Convert.ToInt16(custOrdSqlReader["padchar"]);
                    tempBuilder = strBuilder.ToString().PadLeft(iPad, '0');
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();

                // This increment does not take referenceLock.
                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id=id+1 where trantype=@trancode", sqlDBCon);
                    myCommand.Parameters.Add("@trancode", SqlDbType.SmallInt).Value = iTranCode;
                    sqlDBCon.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }

                // gen is reseeded on every pass from the millisecond plus the counter, so passes
                // within the same millisecond get the same nLimit values. The final number still
                // varies, because SecureNext draws from a cryptographic source.
                Random gen = new Random(DateTime.Now.Millisecond);
                int nLimit1, nLimit2, nLimit3, newNum2, nMultiplier2;
                bool bFlag;
                nLimit1 = 0;
                nLimit2 = 0;
                nLimit3 = 0;
                nMultiplier2 = 0;
                bFlag = true;
                while (bFlag)
                {
                    gen = new Random(DateTime.Now.Millisecond + cCounter);
                    Random gen3 = new Random(unchecked((int)DateTime.Now.Ticks));
                    nMultiplier2 = gen.Next(1, 100000);
                    // Example with a counter of 5: nLimit1 falls in 10..10004 and nLimit2 in
                    // 1000..9000004, since Random.Next excludes its upper bound. With nLimit1 500
                    // and nLimit2 123456, the draw below lies in 500..123460.
                    nLimit1 = gen.Next(10, (10000 + cCounter));
                    nLimit2 = gen.Next(1000, (9000000 + cCounter));
                    // The draw falls between nLimit1 and nLimit2 + cCounter; SecureNext returns
                    // nLimit1 when that range is empty.
                    newNum2 = SecureNext(nLimit1, (nLimit2 + cCounter));
                    // Pads to 8 characters with zeros, so 4821 becomes 00004821. A draw of more
                    // than 8 digits stays longer and is rejected below.
                    NewID = Convert.ToString(newNum2).Trim().PadLeft(8, '0');
                    // member_h is checked first; the registration check runs only when member_h
                    // has no match.
                    bFlag = WebClass1.CheckDuplicateIDNumberOnMemberH(NewID);
                    if (bFlag == false)
                    {
                        bFlag = WebClass1.CheckDuplicateIDNumberOnRegistration(NewID);
                    }
                    // This check comes last, so it overrides a clean duplicate result. A 9-digit
                    // draw needs a counter above about 45 million and forces another pass.
                    if (NewID.Length > 8)
                    {
                        bFlag = true;
                    }
                }
            }
            return NewID;
        }
        /// <summary>
        /// Returns true when dealcard holds any row for idno. GenerateNewIDNumber does not call
        /// this check.
        /// </summary>
        public static bool CheckDuplicateIDNumberOnDealcard(string idno)
        {
            bool bFlag = false;
            int count = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(1) as rec_count from dealcard where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    count = Convert.ToInt16(val);
                    if (count > 0)
                    {
                        bFlag = true;
                    }
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Returns true when member_h already has idno; GenerateNewIDNumber uses it to reject
        /// candidates. COUNT always returns one row, so only the count decides.
        /// </summary>
        public static bool CheckDuplicateIDNumberOnMemberH(string idno)
        {
            bool bFlag = false;
            int count = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(1) as rec_count from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    count = Convert.ToInt16(val);
                    if (count > 0)
                    {
                        bFlag = true;
                    }
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Returns true when registration already has idno; GenerateNewIDNumber runs it only after
        /// the member_h check passes.
        /// </summary>
        public static bool CheckDuplicateIDNumberOnRegistration(string idno)
        {
            bool bFlag = false;
            int count = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(1) as rec_count from registration where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    count = Convert.ToInt16(val);
                    if (count > 0)
                    {
                        bFlag = true;
                    }
                }
                cmd.Dispose();
            }
            return bFlag;
        } 
        /// <summary>
        /// Returns true when dealcard already uses the activation number; this is the only
        /// uniqueness test in GenerateActivationNumber.
        /// </summary>
        public static bool CheckDuplicateActivationNumber(string activeno)
        {
            bool bFlag = false;
            int count = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(1) as rec_count from dealcard where activeno=@activeno", con);
                cmd.Parameters.Add("@activeno", SqlDbType.Char).Value = activeno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    count = Convert.ToInt16(val);
                    if (count > 0)
                    {
                        bFlag = true;
                    }
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Returns true when dealcard already uses the PIN; this is the only uniqueness test in
        /// GeneratePinNumber.
        /// </summary>
        public static bool CheckDuplicatePinNumber(string pinno)
        {
            bool bFlag = false;
            int count = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(1) as rec_count from dealcard where pinno=@pinno", con);
                cmd.Parameters.Add("@pinno", SqlDbType.Char).Value = pinno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    count = Convert.ToInt16(val);
                    if (count > 0)
                    {
                        bFlag = true;
                    }
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Produces an unused 10-character activation number in the same way as
        /// GenerateNewIDNumber, using the trantype 7 counter and wider ranges, and checks only
        /// dealcard.activeno for duplicates. The sum 999999999 plus twice the counter must stay
        /// below int.MaxValue, so the counter has to stay under about 573 million; past that the
        /// int addition wraps around in the default unchecked context.
        /// </summary>
        public static string GenerateActivationNumber()
        {
            int iTranCode = 7;
            int iPad = 1;
            int cCounter = 0;
            string tempBuilder = "";
            string strBuilder = "";
            string NewID = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trancode", con);
                cmd.Parameters.Add("@trancode", SqlDbType.SmallInt).Value = iTranCode;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    cCounter = Convert.ToInt32(custOrdSqlReader["id"]);
                    iPad = Convert.ToInt16(custOrdSqlReader["padchar"]);
                    tempBuilder = strBuilder.ToString().PadLeft(iPad, '0');
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();

                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id=id+1 where trantype=@trancode", sqlDBCon);
                    myCommand.Parameters.Add("@trancode", SqlDbType.SmallInt).Value = iTranCode;
                    sqlDBCon.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }

                Random gen = new Random(DateTime.Now.Millisecond);
                int nLimit1, nLimit2, nLimit3, newNum2, nMultiplier2;
                bool bFlag;
                nLimit1 = 0;
                nLimit2 = 0;
                nLimit3 = 0;
                nMultiplier2 = 0;
                bFlag = true;
                while (bFlag)
                {
                    gen = new Random(DateTime.Now.Millisecond + cCounter);
                    Random gen3 = new Random(unchecked((int)DateTime.Now.Ticks));
                    nMultiplier2 = gen.Next(1, 100000);
                    // Example with a counter of 0: nLimit1 falls in 10..9999 and nLimit2 in
                    // 1000..999999998, so draws run up to nine digits.
                    nLimit1 = gen.Next(10, (10000 + cCounter));
                    nLimit2 = gen.Next(1000, (999999999 + cCounter));
                    newNum2 = SecureNext(nLimit1, (nLimit2 + cCounter));
                    // Pads on the left with the character 7 rather than zero, so 123456 becomes
                    // 7777123456. Different draws can pad to the same string; 123456 and 77123456
                    // both give 7777123456, and the duplicate test compares this padded form.
                    NewID = Convert.ToString(newNum2).Trim().PadLeft(10, '7');
                    // Only dealcard is searched; member IDs and PINs are not compared.
                    bFlag = WebClass1.CheckDuplicateActivationNumber(NewID);
                    if (NewID.Length > 10)
                    {
                        bFlag = true;
                    }
                }
            }
            return NewID;
        }
        /// <summary>
        /// Produces an unused 7-character PIN in the same way, using the trantype 8 counter, the
        /// smallest ranges and padding with the character 8, and checks only dealcard.pinno for
        /// duplicates.
        /// </summary>
        public static string GeneratePinNumber()
        {
            int iTranCode = 8;
            int iPad = 1;
            int cCounter = 0;
            string tempBuilder = "";
            string strBuilder = "";
            string NewID = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trancode", con);
                cmd.Parameters.Add("@trancode", SqlDbType.SmallInt).Value = iTranCode;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    cCounter = Convert.ToInt32(custOrdSqlReader["id"]);
                    iPad = Convert.ToInt16(custOrdSqlReader["padchar"]);
                    tempBuilder = strBuilder.ToString().PadLeft(iPad, '0');
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();

                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id=id+1 where trantype=@trancode", sqlDBCon);
                    myCommand.Parameters.Add("@trancode", SqlDbType.SmallInt).Value = iTranCode;
                    sqlDBCon.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }

                Random gen = new Random(DateTime.Now.Millisecond);
                int nLimit1, nLimit2, nLimit3, newNum2, nMultiplier2;
                bool bFlag;
                nLimit1 = 0;
                nLimit2 = 0;
                nLimit3 = 0;
                nMultiplier2 = 0;
                bFlag = true;
                while (bFlag)
                {
                    gen = new Random(DateTime.Now.Millisecond + cCounter);
                    Random gen3 = new Random(unchecked((int)DateTime.Now.Ticks));
                    nMultiplier2 = gen.Next(1, 100000);
                    // Example with a counter of 0: nLimit1 falls in 10..99 and nLimit2 in
                    // 100..998999, so with nLimit1 40 and nLimit2 5000 the draw lies in 40..4999.
                    nLimit1 = gen.Next(10, (100 + cCounter));
                    nLimit2 = gen.Next(100, (999000 + cCounter));
                    newNum2 = SecureNext(nLimit1, (nLimit2 + cCounter));
                    // 4521 becomes 8884521; draws of more than 7 digits stay longer and are
                    // retried below.
                    NewID = Convert.ToString(newNum2).Trim().PadLeft(7, '8');
                    bFlag = WebClass1.CheckDuplicatePinNumber(NewID);
                    if (NewID.Length > 7)
                    {
                        bFlag = true;
                    }
                }
            }
            return NewID;
        }
        /// <summary>
        /// Returns the pkage row for the code as a table, renaming pkagecod to packagecode and des
        /// to packagedesc. cr_pts and heads go through Convert.ToInt16, so NULLs or values outside
        /// the Int16 range throw while the row is read.
        /// </summary>
        public static DataTable GetPackageDetails(string pkagecod)
        {
            DataTable dt = new DataTable();
            DataColumn col1 = new DataColumn("packagecode", typeof(System.String));
            DataColumn col2 = new DataColumn("packagedesc", typeof(System.String));
            DataColumn col3 = new DataColumn("amt", typeof(decimal));
            DataColumn col4 = new DataColumn("allotmnt", typeof(decimal));
            DataColumn col5 = new DataColumn("pts", typeof(decimal));
            DataColumn col6 = new DataColumn("cr_pts", typeof(Int16));
            DataColumn col7 = new DataColumn("ptvalue", typeof(decimal));
            DataColumn col8 = new DataColumn("heads", typeof(Int16));
            dt.Columns.Add(col1);
            dt.Columns.Add(col2);
            dt.Columns.Add(col3);
            dt.Columns.Add(col4);
            dt.Columns.Add(col5);
            dt.Columns.Add(col6);
            dt.Columns.Add(col7);
            dt.Columns.Add(col8);
            DataRow dr = null;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from pkage where pkagecod=@pkagecod", con);
                cmd.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    dr = dt.NewRow();
                    dr["packagecode"] = custOrdSqlReader["pkagecod"].ToString();
                    dr["amt"] = Convert.ToDecimal(custOrdSqlReader["amt"]);
                    dr["packagedesc"] = custOrdSqlReader["des"].ToString();
                    dr["allotmnt"] = Convert.ToDecimal(custOrdSqlReader["allotmnt"]);
                    dr["pts"] = Convert.ToDecimal(custOrdSqlReader["pts"]);
                    dr["cr_pts"] = Convert.ToInt16(custOrdSqlReader["cr_pts"]);
                    dr["ptvalue"] = Convert.ToDecimal(custOrdSqlReader["ptvalue"]);
                    dr["heads"] = Convert.ToInt16(custOrdSqlReader["heads"]);
                    dt.Rows.Add(dr);
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// Returns the package amt, or 0 when the code is unknown or the value is NULL.
        /// </summary>
        public static decimal GetPackageAmount(string pkagecod)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select amt from pkage where pkagecod=@pkagecod", con);
                cmd.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the stat flag of system_status for trantype; a missing row gives false.
        /// </summary>
        public static bool GetSystemStatus(int trantype)
        {
            bool result = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select stat from system_status where trantype=@trantype", con);
                cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns true when member_h contains idno; the query matches
        /// CheckDuplicateIDNumberOnMemberH.
        /// </summary>
        public static bool IsIDNumberRegistered(string idno)
        {
            bool result = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(idno) as cnt from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToInt16(val) > 0;
                }
                cmd.Dispose();
            }
            return result;
        }  
        /// <summary>
        /// Returns the trimmed usrname of the web account linked to idno, or an empty string.
        /// </summary>
        public static string GetWebUserAccount(string idno)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select usrname from web_users where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToString(val).Trim();
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the isterminated flag of the member; an unknown idno gives false.
        /// </summary>
        public static bool bIsAccountTerminated(string idno)
        {
            bool Status = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select isterminated from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    Status = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return Status;
        } 
        /// <summary>
        /// Returns the untrimmed des of a package, or an empty string; GetPrimaryInformation and
        /// GetMultipleAccounts call it once for each row. GetMemberPackage runs the same query but
        /// trims the result.
        /// </summary>
        public static string GetPackageName(string pkagecod)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select des from pkage where pkagecod=@pkagecod", con);
                cmd.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToString(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Validates placing a new member under the binary upline uplno_m1 on side group and
        /// returns one row with msg, binary_name and iserr. The upline must exist, it may have at
        /// most two downlines, and with one downline already present the requested side must differ
        /// from that downline's grp. binary_name is built as "SNAME, FNAME MNAME" from trimmed
        /// parts and is filled whenever the upline exists, even when a later check fails.
        /// </summary>
        public static DataTable CheckBinaryUpline(string uplno_m1, int group)
        {
            string iMsg = "";
            string binary_name = "";
            int cnt = 0;
            bool iserr = false;
            DataTable dt = new DataTable();
            DataColumn msg = new DataColumn("msg", typeof(string));
            DataColumn binary_name_dc = new DataColumn("binary_name", typeof(string));
            DataColumn iserr_dc = new DataColumn("iserr", typeof(bool));
            dt.Columns.Add(msg);
            dt.Columns.Add(binary_name_dc);
            dt.Columns.Add(iserr_dc);
            DataRow dr = null;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select idno,sname,fname,mname from member_h where idno = @uplno_m1", con);
                cmd.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                // HasRows is false for an unknown upline. The message includes the id and the
                // requested group, and the count checks below are skipped.
                if (custOrdSqlReader.HasRows == false)
                {
                    iserr = true;
                    iMsg = "Binary upline not found " + uplno_m1 + " " + group.ToString();
                    binary_name = "";
                }
                else
                {
                    while (custOrdSqlReader.Read())
                    {
                        binary_name = custOrdSqlReader["sname"].ToString().Trim() + ", " + custOrdSqlReader["fname"].ToString().Trim() + " " + custOrdSqlReader["mname"].ToString().Trim();
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            if (iserr == false)
            {
                using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand cmd = new SqlCommand("select count(1) from member_h where uplno_m1 = @uplno_m1", con);
                    cmd.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                    con.Open();
                    // COUNT(1) returns an int and always produces one row, so the direct cast from
                    // object works.
                    cnt = (Int32)cmd.ExecuteScalar();
                    // Example: two existing downlines always fail, whatever the group. Zero
                    // downlines pass with no message.
                    if (cnt >= 2)
                    {
                        iserr = true;
                        iMsg = "Only two downlines is accepted";
                    }
                    else if (cnt == 1)
                    {
                        using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                        {
                            SqlCommand myCommand = new SqlCommand("select idno,grp from member_h where uplno_m1 = @uplno_m1", sqlDBCon);
                            myCommand.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                            sqlDBCon.Open();
                            SqlDataReader sqldr = myCommand.ExecuteReader();
                            // With exactly one downline, its grp decides. If the existing child
                            // has grp 2, group 1 passes and group 2 fails with the Side B message;
                            // group values other than 1 or 2 never fail here.
                            if (sqldr.HasRows && sqldr.Read())
                            {
                                if (Convert.ToInt16(sqldr["grp"]) == 1 && group == 1)
                                {
                                    iserr = true;
                                    iMsg = "- Side A already exist";
                                }
                                if (Convert.ToInt16(sqldr["grp"]) == 2 && group == 2)
                                {
                                    iserr = true;
                                    iMsg = "- Side B already exist";
                                }
                            }
                            myCommand.Dispose();
                            sqldr.Dispose();
                        }
                    }
                    cmd.Dispose();
                }
            }
            // Every path reaches this point, so the table always has exactly one row; iserr false
            // means msg is empty.
            dr = dt.NewRow();
            dr["msg"] = iMsg;
            dr["binary_name"] = binary_name;
            dr["iserr"] = iserr;
            dt.Rows.Add(dr);
            return dt;
        }
        /// <summary>
        /// Returns pkage_count for the package, or 0; Convert.ToInt16 throws for values outside the
        /// Int16 range.
        /// </summary>
        public static int CountPackageInclusion(string pkagecod)
        {
            int iCnt = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select pkage_count from pkage where pkagecod=@pkagecod", con);
                cmd.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    iCnt = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return iCnt;
        }
        /// <summary>
        /// Returns the stat of the most recent wa_access row (highest autoid) for the user and
        /// access pair, so a later row overrides earlier grants or revocations. With no row,
        /// ExecuteScalar gives null, which Convert.ToBoolean turns into false, so access is denied.
        /// </summary>
        public static bool HasPermission(int userid, int accessid)
        {
            bool bFlag = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select top 1 stat from wa_access where userid=@userid and accessid=@accessid order by autoid desc", con);
                cmd.Parameters.Add("@userid", SqlDbType.SmallInt).Value = userid;
                cmd.Parameters.Add("@accessid", SqlDbType.SmallInt).Value = accessid;
                con.Open();
                var result = cmd.ExecuteScalar();
                if (result != DBNull.Value)
                {
                    bFlag = Convert.ToBoolean(result);
                }
                cmd.Dispose();
            }
            return bFlag;
        }
        /// <summary>
        /// Same checks and redirects as GetSessionCUN, but for the cid session key, and it uses
        /// nullaccount2 as the message for a missing key.
        /// </summary>
        public static string GetSessionCID()
        {
            string cun = "";
            object objlogin = HttpContext.Current.Session["cid"];
            if (objlogin == DBNull.Value)
            {
                HttpContext.Current.Response.Redirect("~/index.aspx?msg=null1");
            }
            if (objlogin != null)
            {
                cun = objlogin.ToString().Trim();
                if (cun.Length <= 0)
                {
                    HttpContext.Current.Response.Redirect("~/index.aspx?msg=emptyid");
                }
            }
            else
            {
                HttpContext.Current.Response.Redirect("~/index.aspx?msg=nullaccount2");
            }
            return cun;
        }
        /// <summary>
        /// Resolves a coded ID stored in member_h.codedidno back to its idno, or an empty string
        /// when nothing matches.
        /// </summary>
        public static string GetSessionIDNo(string codedidno)
        {
            var sidno = "";
            string sConnectionString = GetConnectionString();
            using (SqlConnection sqlDBCon = new SqlConnection(sConnectionString))
            {
                SqlCommand myCommand = new SqlCommand("select idno from member_h where codedidno=@codedidno", sqlDBCon);
                myCommand.Parameters.Add("@codedidno", SqlDbType.Char).Value = codedidno;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    sidno = Convert.ToString(val);
                }
                myCommand.Dispose();
            }
            return sidno;
        }
        /// <summary>
        /// Lists every member_h account whose primaryid equals the argument, in autoid order, with
        /// the name composed in SQL and the package description looked up for each row. pts goes
        /// through Convert.ToInt16, so a NULL pts throws.
        /// </summary>
        public static DataTable GetMultipleAccounts(string idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("primaryid", typeof(string));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("memname", typeof(string));
            dt.Columns.Add("pts", typeof(Int16));
            dt.Columns.Add("package", typeof(string));
            DataRow dr = null;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                // primaryid<>'' means an empty argument returns no rows. memname is built as
                // "sname, fname mname" with rtrim only, so, unlike GetPrimaryInformation, the
                // names keep their stored case and any leading spaces.
                SqlCommand cmd = new SqlCommand("select primaryid,idno,rtrim(sname) + ', ' + rtrim(fname) + ' ' + rtrim(mname) as memname,pts,pkagecod from member_h where primaryid=@primaryid and primaryid<>'' order by autoid", con);
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                if (custOrdSqlReader.HasRows)
                {
                    while (custOrdSqlReader.Read())
                    {
                        dr = dt.NewRow();
                        dr["primaryid"] = custOrdSqlReader["primaryid"].ToString();
                        dr["idno"] = custOrdSqlReader["idno"].ToString();
                        dr["memname"] = custOrdSqlReader["memname"].ToString();
                        dr["pts"] = Convert.ToInt16(custOrdSqlReader["pts"]);
                        dr["package"] = GetPackageName(custOrdSqlReader["pkagecod"].ToString());
                        dt.Rows.Add(dr);
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// Builds a string of length distinct characters from a 60-character alphabet that leaves
        /// out uppercase O and lowercase l. Each draw takes an index from SecureNext(1, 60), that
        /// is 1 to 59; a character already used is rejected, and i-- repeats that position. At most
        /// 59 characters can ever be chosen, so length must not exceed 59 or the loop never ends. A
        /// length of 0 or less returns an empty string.
        /// </summary>
        public static string GenerateRandomString(int length)
        {
            var chars = "0123456789ABCDEFGHIJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz".ToCharArray();
            var stringChars = string.Empty;

            for (int i = 0; i < length; i++)
            {
                // SecureNext excludes its upper bound, so chars.Length itself is never drawn and
                // the index always stays within the array.
                var randomValue = SecureNext(1, chars.Length);
                // GetValue returns a boxed char; ToString turns it into a one-character string for
                // Contains. The string grows with += in each accepted pass.
                if (!stringChars.Contains(chars.GetValue(randomValue).ToString()))
                {
                    stringChars += chars.GetValue(randomValue);
                }
                else
                {
                    i--;
                }
            }
            return stringChars;
        }
        /// <summary>
        /// Returns the trimmed trandesc from transaction_type for a text trantype. The numeric
        /// GetTransactionName reads wa_transaction_type instead.
        /// </summary>
        public static string GetTransactionDescription(string trantype)
        {
            var tran_desc = "";
            using (SqlConnection sqlDB = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select trandesc from transaction_type where trantype=@trantype", sqlDB);
                myCommand.Parameters.Add("@trantype", SqlDbType.Char).Value = trantype;
                sqlDB.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    tran_desc = Convert.ToString(val).Trim();
                }
                myCommand.Dispose();
            }
            return tran_desc;
        }
        /// <summary>
        /// Climbs the upline links starting above uplno_m1 and compares member_name with
        /// GetFullName of each upline, in its uppercase form with no separators. The climb stops
        /// with false when a name matches, and ends when a lookup finds no row or the next upline
        /// id is blank. Each step without a match sets true, so reaching the top without a match
        /// returns true. If uplno_m1 itself has no row, the result is false.
        /// </summary>
        public static bool CheckCrossline2(string uplno_m1, string member_name)
        {
            bool bFlag = false;
            bool bFlag2 = true;
            string sMem = "";
            while (bFlag2)
            {
                using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand cmd = new SqlCommand("select uplno_m1 from member_h where idno=@uplno_m1", con);
                    cmd.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                    con.Open();
                    var result = cmd.ExecuteReader();
                    if (result.HasRows == false)
                    {
                        bFlag2 = false;
                    }
                    else
                    {
                        while (result.Read())
                        {
                            uplno_m1 = result["uplno_m1"].ToString();
                            // Each step calls GetFullName, which opens another connection while
                            // this reader is open; member_name must be in that exact form to
                            // match.
                            sMem = WebClass1.GetFullName(uplno_m1);
                            if (member_name != sMem)
                            {
                                bFlag = true; // crossline = true;
                            }
                            else
                            {
                                bFlag2 = false;
                                bFlag = false;
                            }
                        }
                        // Checked after the read, so a blank upline id ends the climb; without it,
                        // the next pass would query an empty idno.
                        if (uplno_m1.Trim().Length <= 0)
                        {
                            bFlag2 = false;
                        }
                    }
                    cmd.Dispose();
                    result.Dispose();
                }
            }
            return bFlag;
        }
        /// <summary>
        /// Climbs from uplno_m1 through member_h.uplno_m1 links, looking for spno. Example: if A's
        /// upline is B and B's upline is spno, starting from A sets true at B, then finds spno
        /// above B and returns false. If spno never appears, the climb stops at the first id
        /// without a row and returns true. If uplno_m1 itself has no row, the result is false.
        /// </summary>
        public static bool CheckCrossline(string uplno_m1, string spno)
        {
            bool bFlag = false;
            bool bFlag2 = true;
            // When the starting upline is the sponsor itself, the method returns false without any
            // query.
            if (uplno_m1 == spno)
            {
                bFlag2 = false;
            }
            while (bFlag2)
            {
                using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand cmd = new SqlCommand("select uplno_m1 from member_h where idno=@uplno_m1", con);
                    cmd.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = uplno_m1;
                    con.Open();
                    var result = cmd.ExecuteReader();
                    try
                    {
                        if (result.HasRows == false)
                        {
                            bFlag2 = false;
                        }
                        else
                        {
                            while (result.Read())
                            {
                                // The comparison is exact string equality with no trimming, so
                                // spno must match the stored value character for character.
                                uplno_m1 = result["uplno_m1"].ToString();
                                if (uplno_m1 != spno)
                                {
                                    bFlag = true; // crossline = true;
                                }
                                else
                                {
                                    bFlag2 = false;
                                    bFlag = false;
                                }
                            }
                        }
                    }
                    finally
                    {
                        cmd.Dispose();
                        result.Dispose();
                        con.Close();
                    }
                }
            }
            return bFlag;
        }
        /// <summary>
        /// Returns how many member_h rows share idno, typically 0 or 1; the result goes through
        /// Convert.ToInt16.
        /// </summary>
        public static int CountDuplicateIDNumber(string idno)
        {
            int iCnt = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(idno) as cnt from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    iCnt = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return iCnt;
        }
        /// <summary>
        /// Counts member_o rows whose emailadd equals the argument exactly as SQL Server compares
        /// it; the VarChar parameter is not trimmed first.
        /// </summary>
        public static int CountEmailAddress(string emailadd)
        {
            int result = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(emailadd) as cnt from member_o where emailadd=@emailadd", con);
                cmd.Parameters.Add("@emailadd", SqlDbType.VarChar).Value = emailadd;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Computes age in whole years: the difference between the years, minus one if this year's
        /// birthday has not yet come. Example: for someone born in June of year Y and checked in
        /// May of year Y+30, the difference is 30; the birth date is later than today minus 30
        /// years, so the result is 29. bdate is parsed with the current culture, and an unparsable
        /// string throws FormatException.
        /// </summary>
        public static int GetAge(string bdate)
        {
            int iResult = 0;
            DateTime birth = Convert.ToDateTime(bdate);
            DateTime today = DateTime.Today;
            int age = today.Year - birth.Year;
            // AddYears(-age) moves today back by the difference in years, so comparing it with the
            // birth date tells whether the birthday has passed this year.
            if (birth > today.AddYears(-age)) age--;
            iResult = Convert.ToInt16(age);
            return age;
        }
        /// <summary>
        /// Returns endbal_a and endbal_b of the latest member_h row for idno (highest autoid) as "a
        /// - b". When no row matches, the default 0-0 is returned, which has no spaces around the
        /// dash, unlike the formatted result.
        /// </summary>
        public static string GetRemainingPoints(string idno)
        {
            string Data = "0-0";
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select top 1 endbal_a,endbal_b from member_h where idno = @idno order by autoid desc", sqlDBCon);
                myCommand.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                sqlDBCon.Open();
                SqlDataReader sqldr = myCommand.ExecuteReader();
                while (sqldr.Read())
                {
                    // Convert.ToInt32 rounds a fractional value to the nearest integer with ties
                    // to even, so 12.5 gives 12 and 13.5 gives 14.
                    Data = Convert.ToInt32(sqldr["endbal_a"]).ToString() + " - " + Convert.ToInt32(sqldr["endbal_b"]).ToString();
                }
                myCommand.Dispose();
                sqldr.Dispose();
            }
            return Data;
        }
        /// <summary>
        /// Sums the non-cancelled profit_wallet amounts for idno; the query is identical to
        /// GetEwalletBalance, and no rows give 0.
        /// </summary>
        public static decimal GetWalletBalance(string idno)
        {
            decimal balance = 0.00m;
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select sum(amt) as amt from profit_wallet where idno=@idno and iscancel=0", sqlDBCon);
                myCommand.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val);
                }
                myCommand.Dispose();
                sqlDBCon.Close();
            }
            return balance;
        }
        /// <summary>
        /// Sums the non-cancelled wallet_pv_p amounts for idno; no rows give 0.
        /// </summary>
        public static decimal GetWalletPVBalance_Product(string idno)
        {
            decimal dResult = 0.00m;
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select sum(amt) as balance from wallet_pv_p WHERE idno=@idno and iscancel = 0", sqlDBCon);
                myCommand.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    dResult = Convert.ToDecimal(val);
                }
                myCommand.Dispose();
                sqlDBCon.Close();
            }
            return dResult;
        }
        /// <summary>
        /// Sums only wallet_pv rows whose use_as is R. GetProductVoucherBalance reads the same
        /// table, filtered by trantype instead.
        /// </summary>
        public static decimal GetWalletPVBalance_Renewal(string idno)
        {
            decimal dResult = 0.00m;
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select sum(amt) as amt from wallet_pv where idno=@idno and use_as='R' and iscancel=0", sqlDBCon);
                myCommand.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    dResult = Convert.ToDecimal(val);
                }
                myCommand.Dispose();
                sqlDBCon.Close();
            }
            return dResult;
        }
        /// <summary>
        /// Returns ptvalue_activation of the package, or 0 when the code is unknown or the value is
        /// NULL.
        /// </summary>
        public static decimal GetActivationPointValueRequirement(string pkagecod)
        {
            decimal dResult = 0.00m;
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select ptvalue_activation from pkage where pkagecod=@pkagecod", sqlDBCon);
                myCommand.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    dResult = Convert.ToDecimal(val);
                }
                myCommand.Dispose();
            }
            return dResult;
        }  
        /// <summary>
        /// Returns the trimmed package code of the member, taken from the last matching row, or an
        /// empty string.
        /// </summary>
        public static string GetMembersPackageCode(string idno)
        {
            string pkagecod = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select pkagecod from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    pkagecod = custOrdSqlReader["pkagecod"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return pkagecod;
        }
        /// <summary>
        /// Returns the trimmed package description for a code, or an empty string; it matches
        /// GetPackageName apart from the trimming.
        /// </summary>
        public static string GetMemberPackage(string pkagecod)
        {
            string strResult = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT des FROM pkage WHERE pkagecod=@pkagecod", con);
                cmd.Parameters.Add("@pkagecod", SqlDbType.Char).Value = pkagecod;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strResult = custOrdSqlReader["des"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return strResult;
        }
        /// <summary>
        /// Joins member_h to pkage to go from idno straight to the trimmed package description. A
        /// member whose package code has no pkage row gives an empty string, and a null idno throws
        /// NullReferenceException at Trim.
        /// </summary>
        public static string GetMemberPackageByIDnumber(string idno)
        {
            string strResult = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT b.des as package FROM member_h a, pkage b WHERE a.pkagecod = b.pkagecod and a.idno=@idno ", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno.ToString().Trim();
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strResult = custOrdSqlReader["package"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                con.Close();
            }
            return strResult;
        }
        /// <summary>
        /// Starts as RETAILER and becomes DEALER only when a matching row has isdealer set. A NULL
        /// isdealer makes Convert.ToBoolean throw InvalidCastException.
        /// </summary>
        public static string GetMembersRank(string idno)
        {
            string strResult = "RETAILER";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select isdealer from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    if (Convert.ToBoolean(custOrdSqlReader["isdealer"]))
                    {
                        strResult = "DEALER";
                    }
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return strResult;
        }
        /// <summary>
        /// Sums the non-cancelled members_activation amounts for idno; no rows give 0.
        /// </summary>
        public static decimal GetMembersTotalActivationPointsBalance(string idno)
        {
            decimal balance = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from members_activation where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Sums ptvalue multiplied by -qty over the non-cancelled rebate lines of i_itemhist2 for
        /// idno whose ptvalue_activation is 0. A line with ptvalue 10 and qty -3 adds 30, while a
        /// positive qty subtracts. With no lines, SUM gives NULL and the method returns 0.
        /// </summary>
        public static decimal GetMembersTotalProductPoints(string idno)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sum(ppv) as ppv from (select ptvalue,qty,ptvalue * (qty * -1) as ppv from i_itemhist2 where idno = @idno and isrebate = 1 and ptvalue_activation=0 and iscancel=0) x", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Weights by ptvalue_activation and omits the zero filter. Lines with ptvalue_activation 0
        /// add nothing here, so in practice this and GetMembersTotalProductPoints draw their
        /// amounts from different lines.
        /// </summary>
        public static decimal GetMembersTotalActivationPoints(string idno)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sum(ppv) as ppv from (select ptvalue_activation,qty,ptvalue_activation * (qty * -1) as ppv from i_itemhist2 where idno = @idno and isrebate = 1 and iscancel=0) x", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Counts dealcard rows whose three name parts equal the arguments exactly; unlike
        /// CountMemberNameInMemberH, the arguments are not trimmed.
        /// </summary>
        public static int CountMemberNameInDealcard(string fname, string sname, string mname)
        {
            int result = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(sname) as cnt from dealcard where fname=@fname and sname=@sname and mname=@mname", con);
                cmd.Parameters.Add("@fname", SqlDbType.VarChar).Value = fname;
                cmd.Parameters.Add("@sname", SqlDbType.VarChar).Value = sname;
                cmd.Parameters.Add("@mname", SqlDbType.VarChar).Value = mname;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns min_encashment for an encashment type, or 0.
        /// </summary>
        public static decimal GetMinimumEncashment(string encashment_id)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select min_encashment as amt from encashment_type where encashment_id=@encashment_id", con);
                cmd.Parameters.Add("@encashment_id", SqlDbType.Char).Value = encashment_id;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Sums the non-cancelled profit_wallet amounts; dividing by an iFactor of 1 leaves the sum
        /// unchanged, so the result equals GetWalletBalance.
        /// </summary>
        public static decimal GetEwalletBalance(string idno)
        {
            decimal iFactor = 1;
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from profit_wallet where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val) / iFactor;
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Same pattern over wide_wallet_loyalty: the non-cancelled sum for idno, divided by 1, and
        /// 0 when there are no rows.
        /// </summary>
        public static decimal GetEwalletLoyaltyBalance(string idno)
        {
            decimal iFactor = 1;
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from wide_wallet_loyalty where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val) / iFactor;
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Same pattern over wide_wallet_maintenance.
        /// </summary>
        public static decimal GetEwalletMaintenanceBalance(string idno)
        {
            decimal iFactor = 1;
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from wide_wallet_maintenance where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val) / iFactor;
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Same pattern over wide_wallet_ppb.
        /// </summary>
        public static decimal GetEwalletPPBBalance(string idno)
        {
            decimal iFactor = 1;
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from wide_wallet_ppb where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val) / iFactor;
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Same pattern over wide_wallet_mbonus.
        /// </summary>
        public static decimal GetEwalletMobilizationBalance(string idno)
        {
            decimal iFactor = 1;
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from wide_wallet_mbonus where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val) / iFactor;
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Same pattern over wide_unilevel_wallet.
        /// </summary>
        public static decimal GetEwalletUnilevelBalance(string idno)
        {
            decimal iFactor = 1;
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from wide_unilevel_wallet where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val) / iFactor;
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Defaults to 1 when there is no row.
        /// </summary>
        public static int GetGender(string idno)
        {
            int iVal = 1;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sex from member_o where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.VarChar).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                // The explicit null test matters here because Convert.ToInt16(null) would return 0
                // and overwrite the default of 1.
                if (val != null && val != DBNull.Value)
                {
                    iVal = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return iVal;
        }
        /// <summary>
        /// Sums amt over every weekhst row for idno with no iscancel filter. GetTotalCommission
        /// instead sums grosscomm over non-cancelled rows only.
        /// </summary>
        public static decimal GetGrossCommission(string idno)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from weekhst where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Chooses the genealogy icon from member_o.sex: 2 selects the female image, and every
        /// other value, including 0, negatives, 1 and a missing row, keeps the male image. A NULL
        /// sex makes Convert.ToInt16 throw InvalidCastException.
        /// </summary>
        public static string GetGeneaIconLink(string idno)
        {
            int iVal = 1;
            string imgLink = "~/images/genea_male.png";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sex from member_o where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                while (sqldr.Read())
                {
                    iVal = Convert.ToInt16(sqldr["sex"]);
                    // The first and last branches give the same image; iVal is not returned and
                    // only picks the path.
                    if (iVal <= 0)
                    {
                        iVal = 1;
                        imgLink = "~/images/genea_male.png";
                    }
                    else if (iVal == 2)
                    {
                        iVal = 2;
                        imgLink = "~/images/genea_female.png";
                    }
                    else
                    {
                        imgLink = "~/images/genea_male.png";
                    }
                }
                cmd.Dispose();
                sqldr.Dispose();
            }
            return imgLink;
        }
        /// <summary>
        /// Same choice as GetGeneaIconLink, but returns the 120-sized image files.
        /// </summary>
        public static string GetGeneaIconLink2(string idno)
        {
            int iVal = 1;
            string imgLink = "~/images/genea_male_120.png";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sex from member_o where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                while (sqldr.Read())
                {
                    iVal = Convert.ToInt16(sqldr["sex"]);
                    if (iVal <= 0)
                    {
                        iVal = 1;
                        imgLink = "~/images/genea_male_120.png";
                    }
                    else if (iVal == 2)
                    {
                        iVal = 2;
                        imgLink = "~/images/genea_female_120.png";
                    }
                    else
                    {
                        imgLink = "~/images/genea_male_120.png";
                    }
                }
                cmd.Dispose();
                sqldr.Dispose();
            }
            return imgLink;
        }
        /// <summary>
        /// Same choice as GetGeneaIconLink, but returns the 72-sized image files.
        /// </summary>
        public static string GetGeneaIconLink3(string idno)
        {
            int iVal = 1;
            string imgLink = "~/images/genea_male_72.png";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select sex from member_o where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                SqlDataReader sqldr = cmd.ExecuteReader();
                while (sqldr.Read())
                {
                    iVal = Convert.ToInt16(sqldr["sex"]);
                    if (iVal <= 0)
                    {
                        iVal = 1;
                        imgLink = "~/images/genea_male_72.png";
                    }
                    else if (iVal == 2)
                    {
                        iVal = 2;
                        imgLink = "~/images/genea_female_72.png";
                    }
                    else
                    {
                        imgLink = "~/images/genea_male_72.png";
                    }
                }
                cmd.Dispose();
                sqldr.Dispose();
            }
            return imgLink;
        }
        /// <summary>
        /// Returns the direct binary upline id of a member, or an empty string; GetDownlines does
        /// the reverse lookup.
        /// </summary>
        public static string GetBinaryUpline(string idno)
        {
            string strParentID = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select uplno_m1 from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    strParentID = Convert.ToString(val); ;
                }
                cmd.Dispose();
            }
            return strParentID;
        }
        /// <summary>
        /// Counts member_h rows with the given first, surname and middle names after trimming the
        /// arguments. A null argument throws NullReferenceException at Trim.
        /// </summary>
        public static int CountMemberNameInMemberH(string fname, string sname, string mname)
        {
            int iCnt = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select count(sname) as cnt from member_h where fname=@fname and sname=@sname and mname=@mname", con);
                cmd.Parameters.Add("@fname", SqlDbType.VarChar).Value = fname.Trim();
                cmd.Parameters.Add("@sname", SqlDbType.VarChar).Value = sname.Trim();
                cmd.Parameters.Add("@mname", SqlDbType.VarChar).Value = mname.Trim();
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    iCnt = Convert.ToInt16(val);
                }
                cmd.Dispose();
            }
            return iCnt;
        }
        /// <summary>
        /// Returns the mdate of the member as a culture-formatted short date, or an empty string
        /// when there is no row; a NULL mdate throws InvalidCastException.
        /// </summary>
        public static string GetMembersRegistrationDate(string idno)
        {
            string strResult = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select mdate from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    strResult = Convert.ToDateTime(custOrdSqlReader["mdate"]).ToShortDateString();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return strResult;
        }
        /// <summary>
        /// Sums the non-cancelled wallet_pv amounts for idno whose trantype is 105, 106 or 107; no
        /// rows give 0.
        /// </summary>
        public static decimal GetProductVoucherBalance(string idno)
        {
            decimal dResult = 0.00m;
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select sum(amt) as amt from wallet_pv where idno=@idno and (trantype='105' or trantype='106' or trantype='107') and iscancel=0", sqlDBCon);
                myCommand.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    dResult = Convert.ToDecimal(val);
                }
                myCommand.Dispose();
            }
            return dResult;
        }
        /// <summary>
        /// Returns the cutoff_date of a non-cancelled i_itemhist2 line of refno as a
        /// culture-formatted short date, or the fixed default string when there is no line or the
        /// value is NULL. TOP 1 has no ORDER BY, so the result is well defined only if all lines of
        /// a refno share one cutoff date.
        /// </summary>
        public static string GetDirectSalesCutOffDate(string refno)
        {
            string result = "01/01/1900";
            string sFinalResult = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select top 1 cutoff_date from i_itemhist2 where refno=@refno and iscancel=0", con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value && val != null)
                {
                    result = Convert.ToDateTime(val).ToShortDateString();
                }
                cmd.Dispose();
            }
            if (sFinalResult.Trim().Length <= 0)
            {
                sFinalResult = result;
            }
            return result;
        }
        /// <summary>
        /// datefrom is passed as text to a SmallDateTime parameter and converted when the command
        /// runs. The returned dateto comes from Convert.ToString on a DateTime, so it includes the
        /// time of day in the current culture's format. No row gives an empty string.
        /// </summary>
        public static string GetUnilevelDateTo(string datefrom)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select top 1 dateto from unilevel where datefrom=@datefrom and iscancel=0", con);
                cmd.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = datefrom;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToString(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the direct children of idno, meaning the member_h rows whose uplno_m1 equals it,
        /// ordered by grp, which appears as side. paydate passes through a short-date string into a
        /// DateTime column, so its time is dropped. A NULL in paydate, ispaid or head_ctr makes the
        /// Convert calls throw InvalidCastException.
        /// </summary>
        public static DataTable GetDownlines(string idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("uplno_m1", typeof(string));
            dt.Columns.Add("side", typeof(Int16));
            dt.Columns.Add("pkagecod", typeof(string));
            dt.Columns.Add("ispaid", typeof(bool));
            dt.Columns.Add("head_ctr", typeof(Int16));
            dt.Columns.Add("areacode", typeof(string));
            dt.Columns.Add("cashier", typeof(string));
            dt.Columns.Add("paydate", typeof(DateTime));
            DataRow dr = null;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select idno,grp as side,uplno_m1,pkagecod,ispaid,head_ctr,areacode,paydate from member_h where uplno_m1=@uplno_m1 order by grp", con);
                cmd.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    dr = dt.NewRow();
                    dr["idno"] = custOrdSqlReader["idno"].ToString();
                    dr["uplno_m1"] = custOrdSqlReader["uplno_m1"].ToString();
                    dr["side"] = custOrdSqlReader["side"].ToString();
                    dr["pkagecod"] = custOrdSqlReader["pkagecod"].ToString();
                    dr["ispaid"] = Convert.ToBoolean(custOrdSqlReader["ispaid"]);
                    dr["head_ctr"] = Convert.ToInt16(custOrdSqlReader["head_ctr"]);
                    dr["areacode"] = custOrdSqlReader["areacode"].ToString();
                    dr["paydate"] = Convert.ToDateTime(custOrdSqlReader["paydate"]).ToShortDateString();
                    dt.Rows.Add(dr);
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return dt;
        }
        /// <summary>
        /// Walks the binary tree below idno one level at a time and returns every descendant once,
        /// tagged with lvlno: 1 for direct downlines, 2 for their downlines, and so on.
        /// GetDownlines runs once for idno and once for each descendant found, so a tree of 30
        /// members below idno issues 31 queries.
        /// </summary>
        public static DataTable GetGenealogy(string idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("lvlno", typeof(string));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("uplno_m1", typeof(string));
            dt.Columns.Add("grp", typeof(Int16));
            dt.Columns.Add("side", typeof(Int16));
            dt.Columns.Add("pkagecod", typeof(string));
            dt.Columns.Add("ispaid", typeof(bool));
            dt.Columns.Add("head_ctr", typeof(Int16));
            dt.Columns.Add("areacode", typeof(string));
            dt.Columns.Add("cashier", typeof(string));
            dt.Columns.Add("paydate", typeof(DateTime));
            DataRow dr = null;
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            int iCount = 0;
            bool bFlag = false;
            int nGrp = 0;
            int level = 0;

            // Level 1 holds the direct downlines of idno, in the side order that GetDownlines
            // returns.
            DataTable dtGrp = GetDownlines(idno);
            if (dtGrp.Rows.Count > 0)
            {
                level += 1;
                foreach (DataRow dtgrp in dtGrp.Rows)
                {
                    nGrp = Convert.ToInt16(dtgrp["side"]);
                    dr = dt.NewRow();
                    dr["lvlno"] = level;
                    dr["idno"] = dtgrp["idno"].ToString();
                    dr["uplno_m1"] = dtgrp["uplno_m1"].ToString();
                    dr["grp"] = nGrp;
                    dr["side"] = Convert.ToInt16(dtgrp["side"]);
                    dr["pkagecod"] = dtgrp["pkagecod"].ToString();
                    dr["ispaid"] = Convert.ToBoolean(dtgrp["ispaid"]);
                    dr["head_ctr"] = dtgrp["head_ctr"].ToString();
                    dr["areacode"] = dtgrp["areacode"].ToString();
                    // The short-date string goes back into a DateTime column, so the stored
                    // paydate has no time of day.
                    dr["paydate"] = Convert.ToDateTime(dtgrp["paydate"]).ToShortDateString();
                    dt.Rows.Add(dr);
                    // After the loop, dt1 holds a copy of all level-1 rows and becomes the first
                    // frontier; the dt2 copy here is thrown away.
                    dt1 = dt.Copy(); 
                    dt2 = dt.Copy();
                    dt2.Dispose();
                }
                iCount = dt1.Rows.Count;
                if (iCount <= 0)
                {
                    bFlag = false;
                }
                else
                {
                    bFlag = true;
                }

            }
            // dt3 is the frontier, the members whose downlines the next pass fetches. When idno
            // has no downlines, bFlag is still false and dt is returned with its columns but no
            // rows.
            dt3 = dt1.Copy();
            dt1.Rows.Clear();
            dt1.Dispose();
            string cIdno = "";
            // The loop ends only when a whole level yields no downlines, so it relies on the
            // upline links having no cycles; a member reachable from itself would keep it running.
            while (bFlag)
            {
                level += 1;
                foreach (DataRow rows3 in dt3.Rows)
                {
                    cIdno = rows3["idno"].ToString();
                    DataTable dtGrp2 = GetDownlines(cIdno);
                    foreach (DataRow dtgrp2 in dtGrp2.Rows)
                    {
                        nGrp = Convert.ToInt16(dtgrp2["side"]);
                        dr = dt.NewRow();
                        dr["lvlno"] = level;
                        dr["idno"] = dtgrp2["idno"].ToString();
                        dr["uplno_m1"] = dtgrp2["uplno_m1"].ToString();
                        dr["grp"] = nGrp;
                        dr["side"] = Convert.ToInt16(dtgrp2["side"]);
                        dr["pkagecod"] = dtgrp2["pkagecod"].ToString();
                        dr["ispaid"] = Convert.ToBoolean(dtgrp2["ispaid"]);
                        dr["head_ctr"] = dtgrp2["head_ctr"].ToString();
                        dr["areacode"] = dtgrp2["areacode"].ToString();
                        dr["paydate"] = Convert.ToDateTime(dtgrp2["paydate"]).ToShortDateString();
                        dt.Rows.Add(dr);

                        // The same child also goes into dt1, which collects the next frontier; the
                        // lvlno of 1 there is never read, only idno is.
                        dr = dt1.NewRow();
                        dr["lvlno"] = 1;
                        dr["idno"] = dtgrp2["idno"].ToString();
                        dr["uplno_m1"] = dtgrp2["uplno_m1"].ToString();
                        dr["grp"] = nGrp;
                        dr["side"] = Convert.ToInt16(dtgrp2["side"]);
                        dr["pkagecod"] = dtgrp2["pkagecod"].ToString();
                        dr["ispaid"] = Convert.ToBoolean(dtgrp2["ispaid"]);
                        dr["head_ctr"] = dtgrp2["head_ctr"].ToString();
                        dr["areacode"] = dtgrp2["areacode"].ToString();
                        dr["paydate"] = Convert.ToDateTime(dtgrp2["paydate"]).ToShortDateString();
                        dt1.Rows.Add(dr);
                    }
                }
                dt3.Rows.Clear();
                dt3.Dispose();
                // The frontier passes from dt1 through dt2 into dt3: a non-empty next level
                // becomes dt3 for another pass, and an empty one ends the walk.
                dt2 = dt1.Copy();
                dt1.Rows.Clear();
                dt1.Dispose();
                if (dt2.Rows.Count > 0)
                {
                    dt3 = dt2.Copy();
                    dt2.Rows.Clear();
                    dt2.Dispose();
                }
                else
                {
                    bFlag = false;
                    dt3.Rows.Clear();
                    dt3.Dispose();
                }
            }
            return dt;
        }
        /// <summary>
        /// Returns the ordate of the latest dealcard row for idno as a short date. With no row,
        /// ExecuteScalar gives null, which Convert.ToDateTime turns into DateTime.MinValue, so the
        /// result is that date's short form rather than an empty string.
        /// </summary>
        public static string GetCodeGenerateDate(string idno)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select top 1 ordate from dealcard where idno=@idno order by autoid desc", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDateTime(val).ToShortDateString();
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// paytype arrives as text for a SmallInt parameter and is converted when the command runs,
        /// so non-numeric text fails at execution. An unknown paytype gives 0.
        /// </summary>
        public static decimal GetIDCost(string paytype)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select amt from id_paytype where paytype=@paytype", con);
                cmd.Parameters.Add("@paytype", SqlDbType.SmallInt).Value = paytype;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Sums the non-cancelled wide_wallet_ecom amounts for idno; no rows give 0.
        /// </summary>
        public static decimal GetEwalletEcomBalance(string idno)
        {
            decimal balance = 0.00m;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("select sum(amt) as amt from wide_wallet_ecom where idno=@idno and iscancel=0", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    balance = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return balance;
        }
        /// <summary>
        /// Same as the GetLocalUserID(int) overload: returns the current wa_reference_id counter
        /// for trantype, then increments it on a second connection, with the Int16 limit on the
        /// value read.
        /// </summary>
        public static int CreateLocalUserID(int trantype)
        {
            int iValue = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("select * from wa_reference_id where trantype=@trantype", con);
                cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    iValue = Convert.ToInt16(custOrdSqlReader["id"]); ;
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
                {
                    SqlCommand myCommand = new SqlCommand("update wa_reference_id set id=id+1 where trantype=@trantype", sqlDBCon);
                    myCommand.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = trantype;
                    sqlDBCon.Open();
                    myCommand.ExecuteNonQuery();
                    myCommand.Dispose();
                }
            }
            return iValue;
        }
        /// <summary>
        /// Returns the trimmed areacode of the wa_groups row for idno; if several match, the last
        /// row read wins.
        /// </summary>
        public static string GetHubAreacode(string idno)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT areacode FROM  wa_groups WHERE idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    result = custOrdSqlReader["areacode"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the trimmed account_type of the dealcard row with this refno, or an empty
        /// string.
        /// </summary>
        public static string GetAccountType(string refno)
        {
            string acct_type = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT account_type FROM dealcard WHERE refno=@refno", con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    acct_type = custOrdSqlReader["account_type"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                con.Close();
            }
            return acct_type;
        }
        /// <summary>
        /// Returns the trimmed idno of the dealcard row with this refno, or an empty string.
        /// </summary>
        public static string GetRefNOID(string refno)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT idno FROM dealcard WHERE refno=@refno", con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                con.Open();
                var custOrdSqlReader = cmd.ExecuteReader();
                while (custOrdSqlReader.Read())
                {
                    result = custOrdSqlReader["idno"].ToString().Trim();
                }
                cmd.Dispose();
                custOrdSqlReader.Dispose();
                con.Close();
            }
            return result;
        }
        /// <summary>
        /// Returns gsc from a weekhst row for refno and idno with gsc above zero. ExecuteScalar
        /// reads only the first row, and the query has no ORDER BY, so when several rows match, SQL
        /// Server decides which one comes first. No match gives 0.
        /// </summary>
        public static decimal GetMemberGroupSales(string refno, string idno)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT gsc FROM weekhst WHERE refno=@refno and idno=@idno and gsc > 0", con);
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Sums grosscomm over the non-cancelled weekhst rows for idno; no rows give 0.
        /// </summary>
        public static decimal GetTotalCommission(string idno)
        {
            decimal dResult = 0.00m;
            using (SqlConnection sqlDBCon = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand myCommand = new SqlCommand("select sum(grosscomm) as grosscomm from weekhst where idno=@idno and iscancel=0", sqlDBCon);
                myCommand.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                sqlDBCon.Open();
                Object val = myCommand.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    dResult = Convert.ToDecimal(val);
                }
                myCommand.Dispose();
            }
            return dResult;
        }
        /// <summary>
        /// Returns status_desc for an order status, limited to rows with trantype 2 and stat 1; any
        /// other status gives an empty string.
        /// </summary>
        public static string GetOrderStatus(int status)
        {
            string orderstat = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT status_desc FROM inv_order_status WHERE trantype = '2' and stat = '1' and status=@status", con);
                cmd.Parameters.Add("@status", SqlDbType.SmallInt).Value = status;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    orderstat = Convert.ToString(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return orderstat;
        }
        /// <summary>
        /// Returns the fee of a bank, or 0.
        /// </summary>
        public static decimal GetBankProcessingFee(short bankid)
        {
            decimal result = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT fee FROM banks WHERE bankid=@bankid", con);
                cmd.Parameters.Add("@bankid", SqlDbType.SmallInt).Value = bankid;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToDecimal(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return result;
        }
        /// <summary>
        /// Returns bank_type as an int, or 0 for an unknown bank.
        /// </summary>
        public static int GetBankType(short bankid)
        {
            int result = 0;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT bank_type FROM banks WHERE bankid=@bankid", con);
                cmd.Parameters.Add("@bankid", SqlDbType.SmallInt).Value = bankid;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToInt16(val); ;
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns the active (stat=1) URL stored for url_code, or an empty string.
        /// </summary>
        public static string GetSystemPath(short url_code)
        {
            string sVal = "";
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("SELECT url FROM system_path_url WHERE url_code=@url_code and stat=1", con);
                cmd.Parameters.Add("@url_code", SqlDbType.SmallInt).Value = url_code;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    sVal = Convert.ToString(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return sVal;
        }
        /// <summary>
        /// Returns bank_name; the int argument is sent as SmallInt, so values outside the Int16
        /// range fail when the command runs.
        /// </summary>
        public static string GetBankName(int bankid)
        {
            string sVal = "";
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("SELECT bank_name FROM banks WHERE bankid=@bankid", con);
                cmd.Parameters.Add("@bankid", SqlDbType.SmallInt).Value = bankid;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    sVal = Convert.ToString(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return sVal;
        }
        /// <summary>
        /// idcode arrives as text for a SmallInt parameter and is converted when the command runs;
        /// an unknown code gives an empty string.
        /// </summary>
        public static string GetIDName(string idcode)
        {
            string result = "";
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT iddetails FROM id_list WHERE idcode=@idcode", con);
                cmd.Parameters.Add("@idcode", SqlDbType.SmallInt).Value = idcode;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToString(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return result;
        }
        /// <summary>
        /// Returns the isverified flag of member_o for idno; a missing row gives false.
        /// </summary>
        public static bool GetAccountIsValidated(string idno)
        {
            bool result = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT isverified FROM member_o WHERE idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    result = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return result;
        }
        /// <summary>
        /// Returns 1 when idno is in member_h and has no member_memo row of memo_type 0, and 0
        /// otherwise; the count is held in a short and widened to int on return.
        /// </summary>
        public static int GetTAC(string idno)
        {
            short numbers = 0;
            string strConnection = WebClass1.GetConnectionString();
            using (SqlConnection con = new SqlConnection(strConnection))
            {
                SqlCommand cmd = new SqlCommand("SELECT count(idno) cnt FROM member_h WHERE idno not in (select idno from member_memo where memo_type = '0') and idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    numbers = Convert.ToInt16(val);
                }
                cmd.Dispose();
                con.Close();
            }
            return numbers;
        }
        /// <summary>
        /// Returns true only when some member_identification row with this primaryid is marked
        /// verified; the filter makes any returned value true.
        /// </summary>
        public static bool GetMememberIDStatus(string idno)
        {
            bool bisverified = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT isverified FROM member_identification WHERE primaryid=@idno and isverified=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bisverified = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return bisverified;
        }
        /// <summary>
        /// Returns true only when the member_o row for idno is verified.
        /// </summary>
        public static bool GetMemberInfoStatus(string idno)
        {
            bool bisverified = false;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT isverified FROM member_o WHERE idno=@idno and isverified=1", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                var val = cmd.ExecuteScalar();
                if (val != DBNull.Value)
                {
                    bisverified = Convert.ToBoolean(val);
                }
                cmd.Dispose();
            }
            return bisverified;
        }
        /// <summary>
        /// Counts the member_h accounts that share primaryid, then looks up discount1 in
        /// item_discounts for that head count. Example: three accounts give head_count 3 and that
        /// row's discount1. COUNT always returns a value, so an unknown primaryid gives head_count
        /// 0 despite the starting value of 1. A head count with no item_discounts row gives 0.
        /// </summary>
        public static decimal GetMemberDiscountRate(string primaryid)
        {
            int iCount = 1;
            decimal iRate = 0.00m;
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT count(primaryid) as cnt FROM member_h WHERE primaryid=@primaryid", con);
                cmd.Parameters.Add("@primaryid", SqlDbType.Char).Value = primaryid;
                con.Open();
                var val = cmd.ExecuteScalar();
                try
                {
                    if (val != DBNull.Value)
                    {
                        iCount = Convert.ToInt16(val);
                    }
                }
                finally
                {
                    cmd.Dispose();
                    con.Close();
                }
            }
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand("SELECT discount1 FROM item_discounts WHERE head_count=@head_count", con);
                cmd.Parameters.Add("@head_count", SqlDbType.SmallInt).Value = iCount;
                con.Open();
                var val = cmd.ExecuteScalar();
                try
                {
                    if (val != DBNull.Value)
                    {
                        iRate = Convert.ToDecimal(val);
                    }
                }
                finally
                {
                    cmd.Dispose();
                    con.Close();
                }
            }
            return iRate;
        }
        /// <summary>
        /// Returns a value in [minValue, maxValue) from four cryptographically random bytes read as
        /// an unsigned 32-bit number and reduced modulo the range. Example: with 10 and 20 and a
        /// random value of 1234567, 1234567 % 10 is 7, so the result is 17. An empty or inverted
        /// range returns minValue without drawing. A new provider is created and disposed on every
        /// call.
        /// </summary>
        private static int SecureNext(int minValue, int maxValue)
        {
            if (minValue >= maxValue)
            {
                return minValue;
            }
            byte[] buffer = new byte[4];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(buffer);
            }
            // The range is computed as long so that wide spans such as int.MinValue to
            // int.MaxValue do not overflow. The final sum is always below maxValue, so the cast
            // back to int cannot overflow.
            long range = (long)maxValue - minValue;
            return (int)(minValue + (BitConverter.ToUInt32(buffer, 0) % range));
        }
    }
}
