/*
 * Builds an SMS text for one member transaction and sends it through API_Controller.ExecuteSMSAPI.
 * CreateMessage first loads up to five text fragments from system_sms_messages for the API type,
 * brand and sms_tranid. It then runs a member query chosen by sms_tranid to get the name, ID,
 * reference, dates, mobile number and, for some IDs, an amount. The fragments and member values
 * are joined with single spaces in an order fixed per sms_tranid. The text is sent only when both
 * queries return rows, the mobile number is not blank and the country code is "63"; otherwise null
 * is returned without sending.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace Dashboard
{
    public class SMS_Controller
    {
        /// <summary>
        /// Returns whatever ExecuteSMSAPI returns, or null when nothing is sent; refno and idno
        /// select the member row, and sms_tranid picks both the template row and the member query.
        /// </summary>
        public static string CreateMessage(string api_type, string api_function, string api_brand, string refno, string idno, int sms_tranid = 0)
        {
            string cnString = WebClass1.GetConnectionString();
            bool bIsErr = false;
            decimal nNetAmt = 0;
            decimal nQty = 0;
            string rtnSMS = null;
            string refstr = null;
            string idstr = null;
            string namestr = null;
            string mobilecodestr = null;
            string mobilestr = null;
            // Both dates default to today's server date at midnight, because the ToShortDateString
            // round trip drops the time; they are overwritten when a member row is read.
            DateTime paydate = Convert.ToDateTime(WebClass1.GetSeverDate().ToShortDateString());
            DateTime expdate = Convert.ToDateTime(WebClass1.GetSeverDate().ToShortDateString());
            string l1_sms_message = null;
            string l2_sms_message = null;
            string l3_sms_message = null;
            string l4_sms_message = null;
            string l5_sms_message = null;
            string sms_message = null;

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // The template row must match all three keys: API type, brand and transaction ID.
                SqlCommand cmd1 = new SqlCommand("SELECT api_type, api_brand, sms_tranid, sms_trandesc, l1_sms_message, l2_sms_message, l3_sms_message, l4_sms_message, l5_sms_message FROM system_sms_messages WHERE api_type=@api_type and api_brand=@api_brand and sms_tranid=@sms_tranid", cn);
                cmd1.Parameters.Add("@api_type", SqlDbType.Char).Value = api_type;
                cmd1.Parameters.Add("@api_brand", SqlDbType.Char).Value = api_brand;
                cmd1.Parameters.Add("@sms_tranid", SqlDbType.SmallInt).Value = sms_tranid;
                cn.Open();

                SqlDataReader sqlReader1 = cmd1.ExecuteReader();

                if (sqlReader1.HasRows)
                {

                    // If several template rows match, the last one read wins; a NULL column
                    // becomes an empty string through ToString.
                    while (sqlReader1.Read())
                    {
                        l1_sms_message = sqlReader1["l1_sms_message"].ToString().Trim();
                        l2_sms_message = sqlReader1["l2_sms_message"].ToString().Trim();
                        l3_sms_message = sqlReader1["l3_sms_message"].ToString().Trim();
                        l4_sms_message = sqlReader1["l4_sms_message"].ToString().Trim();
                        l5_sms_message = sqlReader1["l5_sms_message"].ToString().Trim();
                    }
                    cmd1.Dispose();
                    sqlReader1.Dispose();
                    cn.Close();
                    bIsErr = false;

                }
                else if (!sqlReader1.HasRows)
                {
                    cmd1.Dispose();
                    sqlReader1.Dispose();
                    cn.Close();
                    // A missing template sets the error flag, and the member query below then
                    // leaves it set, so no message is sent.
                    bIsErr = true;
                }
            }

            string SMSSelect = "";
            if (sms_tranid == 0)
            {
                // The mobileno expression skips leading characters that are 0, + or the letter O
                // and keeps the next 10 characters, so "00123456789012" becomes "1234567890".
                SMSSelect = "SELECT a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) as mobileno FROM member_h a, member_o b WHERE a.idno=b.idno and a.idno=@idno and a.refno=@refno";
            }
            else if (sms_tranid == 1)
            {
                // Joins member_o on primaryid, so the mobile number and country code come from the
                // primary account while the name and refno come from the account itself.
                SMSSelect = "SELECT a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.primaryid, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) as mobileno FROM member_h a, member_o b WHERE a.primaryid=b.idno and a.idno=@idno and a.refno=@refno";
            }
            else if (sms_tranid == 2)
            {
                SMSSelect = "SELECT a.svrdate, a.paydate, a.expdate,  a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) as mobileno FROM member_h a, member_o b WHERE a.idno=b.idno and a.idno=@idno and a.refno=@refno";
            }
            else if (sms_tranid == 3)
            {
                // The reference is matched on the profit_wallet row rather than member_h, and
                // netamt is negated, so -250.00 stored there is shown as 250.00.
                SMSSelect = "SELECT a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) as mobileno, (c.netamt * -1) as netamt FROM member_h a, member_o b, profit_wallet c WHERE a.idno = b.idno and a.idno = c.idno and a.idno=@idno and c.refno=@refno";
            }
            else if (sms_tranid == 4)
            {
                // Totals netamt over the non-cancelled member_i_order lines of the reference;
                // GROUP BY repeats every selected member column so the sum comes back with the
                // member data.
                SMSSelect = "SELECT a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) as mobileno, (sum(c.netamt)) as netamt FROM member_h a, member_o b, member_i_order c WHERE a.idno = b.idno and a.idno = c.idno and a.idno=@idno and c.refno=@refno and c.iscancel=0 GROUP BY a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) ";
            }
            else if (sms_tranid == 5)
            {
                // Same shape as case 4, but sums amt from member_p_order rows where this member is
                // the dealer.
                SMSSelect = "SELECT a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) as mobileno, (sum(c.amt)) as netamt FROM member_h a, member_o b, member_p_order c WHERE a.idno = b.idno and a.idno = c.dealer_idno and a.idno=@idno and c.refno=@refno and c.iscancel=0 GROUP BY a.svrdate, a.paydate, a.expdate, a.refno, a.idno, a.fname, a.sname, a.mname, b.mobile_countrycode, substring(b.mobileno, patindex('%[^0+O]%', b.mobileno), 10) ";
            }

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd2 = new SqlCommand(SMSSelect, cn);
                cmd2.Parameters.Add("@idno", SqlDbType.Char).Value = idno.ToString().Trim();
                cmd2.Parameters.Add("@refno", SqlDbType.Char).Value = refno.ToString().Trim();
                cn.Open();
                SqlDataReader sqlReader2 = cmd2.ExecuteReader();

                // A member query with no rows sets the flag; a flag already set by a missing
                // template also skips the block below, so the reset to false happens only when
                // both lookups succeeded.
                if (!sqlReader2.HasRows)
                {
                    bIsErr = true;
                }
                if (sqlReader2.HasRows && !bIsErr)
                {
                    // If more than one member row comes back, the last row's values are kept.
                    while (sqlReader2.Read())
                    {
                        idstr = sqlReader2["idno"].ToString().Trim();
                        namestr = sqlReader2["fname"].ToString().Trim() + " " + sqlReader2["mname"].ToString().Trim() + " " + sqlReader2["sname"].ToString().Trim();
                        refstr = sqlReader2["refno"].ToString().Trim();
                        paydate = Convert.ToDateTime(sqlReader2["paydate"].ToString().Trim());
                        expdate = Convert.ToDateTime(sqlReader2["expdate"].ToString().Trim());
                        mobilecodestr = sqlReader2["mobile_countrycode"].ToString().Trim();
                        mobilestr = sqlReader2["mobileno"].ToString().Trim();
                        // Case 3 keeps its amount in nNetAmt; cases 4 and 5 keep their sum in
                        // nQty, which is later printed as the amount.
                        if (sms_tranid == 3)
                        {
                            nNetAmt = Convert.ToDecimal(sqlReader2["netamt"]);
                        }
                        else if (sms_tranid == 4 || sms_tranid == 5)
                        {
                            nQty = Convert.ToDecimal(sqlReader2["netamt"]);
                        }
                    }
                    bIsErr = false;
                }

                cmd2.Dispose();
                sqlReader2.Dispose();
                cn.Close();
            }


            // A blank mobile number stops sending even when both lookups succeeded.
            if (bIsErr == false && mobilestr != null && mobilestr != "")
            {
                if (sms_tranid == 0)
                {
                    // Reads as "l1 name l2 idno l3 paydate l4 refno"; an empty middle name leaves
                    // two spaces in the name, and paydate.ToString() follows the current culture
                    // and includes the time.
                    sms_message = l1_sms_message + " " + namestr.ToString().Trim() + " " + l2_sms_message + " " + idstr.ToString().Trim() + " " + l3_sms_message + " " + paydate.ToString().Trim() + " " + l4_sms_message + " " + refstr.ToString().Trim();
                }
                else if (sms_tranid == 1)
                {
                    // Case 1 prints no date, so l3 and l4 sit next to each other.
                    sms_message = l1_sms_message + " " + namestr.ToString().Trim() + " " + l2_sms_message + " " + idstr.ToString().Trim() + " " + l3_sms_message + " " + l4_sms_message + " " + refstr.ToString().Trim();
                }
                else if (sms_tranid == 2)
                {
                    // Same layout as case 0 but with the expiry date in place of the pay date.
                    sms_message = l1_sms_message + " " + namestr.ToString().Trim() + " " + l2_sms_message + " " + idstr.ToString().Trim() + " " + l3_sms_message + " " + expdate.ToString().Trim() + " " + l4_sms_message + " " + refstr.ToString().Trim();

                }
                else if (sms_tranid == 3)
                {
                    // The negated wallet amount leads the text, followed by the ID and reference.
                    sms_message = l1_sms_message + " " + Convert.ToDecimal(nNetAmt).ToString() + " " + l2_sms_message + " " + idstr.ToString().Trim() + " " + l3_sms_message + " " + l4_sms_message + " " + refstr.ToString().Trim();
                }
                else if (sms_tranid == 4)
                {
                    // Fragments l1 to l4 come first with no member values between them, then
                    // refno, a peso sign, l5 and the summed amount.
                    sms_message = l1_sms_message + " " + l2_sms_message + " " + l3_sms_message + " " + l4_sms_message + " " + refstr.ToString().Trim() + " ₱ " + l5_sms_message + " " + Convert.ToDecimal(nQty).ToString();
                }
                else if (sms_tranid == 5)
                {
                    sms_message = l1_sms_message + " " + l2_sms_message + " " + l3_sms_message + " " + l4_sms_message + " " + refstr.ToString().Trim() + " ₱ " + l5_sms_message + " " + Convert.ToDecimal(nQty).ToString();
                }

                if (sms_message != null || sms_message != "")
                {
                    // Only country code "63" is sent; the recipient is the code and the trimmed
                    // number joined with no separator, for example "63" + "1234567890" gives
                    // "631234567890".
                    if (mobilecodestr == "63")
                    {
                        rtnSMS = API_Controller.ExecuteSMSAPI(api_type.ToString().Trim(), api_function.ToString().Trim(), api_brand.ToString().Trim(), mobilecodestr.ToString().Trim() + mobilestr.ToString().Trim(), sms_message.ToString().Trim());
                    }
                }
            }

            // Stays null whenever a lookup failed, the number was blank or the country code was
            // not "63".
            return rtnSMS;
        }
    }
}
