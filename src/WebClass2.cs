/*
 * Reads figures from the SQL Server database named by the "cnstr" connection string: a member's
 * wallet balance, summed from the non-cancelled profit_wallet rows, and an item's point value from
 * i_items. Each lookup opens its own connection through GetConnectionString, runs one
 * parameterized scalar query and returns 0 when the database gives no value.
 */
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using System.Data.SqlClient;

namespace Dashboard.Model
{
    public class WebClass2
    {
        public static string GetConnectionString()
        {
            // Indexing a missing "cnstr" entry yields null, so this line throws instead of
            // returning a connection string.
            return System.Configuration.ConfigurationManager.ConnectionStrings["cnstr"].ConnectionString;
        }

        public static decimal GetWalletBalance(string idno)
        {
            Decimal nBal = 0;
            using (SqlConnection cn = new SqlConnection(GetConnectionString()))
            {
                String Qstr = "select sum(amt) as amt from profit_wallet where idno=@idno and iscancel=0";
                using (SqlCommand cmd = new SqlCommand(Qstr, cn))
                {
                    cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                    cn.Open();
                    Object o = cmd.ExecuteScalar();
                    // SUM over zero matching rows still returns one row holding NULL, which
                    // arrives as DBNull, so an account with no rows keeps a balance of 0.
                    if (o != DBNull.Value)
                    {
                        nBal = Convert.ToDecimal(o);
                    }
                    cmd.Dispose();
                }
            }
            return nBal;
        }

        public static decimal GetProductPoints(string itmcod)
        {
            Decimal nPts = 0;
            using (SqlConnection cn = new SqlConnection(GetConnectionString()))
            {
                String Qstr = "select ptvalue from i_items where itmcod=@itmcod";
                using (SqlCommand cmd = new SqlCommand(Qstr, cn))
                {
                    cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                    cn.Open();
                    Object o = cmd.ExecuteScalar();
                    // A NULL ptvalue leaves 0. When no item matches, ExecuteScalar returns null,
                    // which passes this check, and Convert.ToDecimal turns that null into 0.
                    if (o != DBNull.Value)
                    {
                        nPts = Convert.ToDecimal(o);
                    }
                    cmd.Dispose();
                }
            }
            return nPts;
        }
    }
}
