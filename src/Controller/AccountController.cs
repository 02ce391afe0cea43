/*
 * Builds an in-memory table of account rows for one member ID by running one of three SQL queries
 * against member_h, chosen by qtype. GetAccountList opens its own connection, reads every matching
 * row in svrdate order and copies primaryid and idno into a fresh DataTable that it hands back to
 * the caller.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

namespace Dashboard.Controller
{
    public class AccountController
    {
        

        public static DataTable GetAccountList(string primaryid, int qtype = 0)
        {
            DataTable dt = new DataTable();
            
            // The table always has these five columns, but only primaryid and idno are copied from
            // the reader, so pts and package stay DBNull in every row.
            dt.Columns.Add("primaryid", typeof(System.String));
            dt.Columns.Add("idno", typeof(System.String));
            dt.Columns.Add("memname", typeof(System.String));
            dt.Columns.Add("pts", typeof(System.Int16));
            dt.Columns.Add("package", typeof(System.String));

            DataRow dr = null;

            string sqlcmd = null;
            if (qtype == 0)
            {
                sqlcmd = "SELECT primaryid, idno FROM member_h WHERE primaryid=@primaryid and primaryid <>'' ORDER BY svrdate";
            }
            else if (qtype == 1)
            {
                // qtype 1 matches rows where the ID is either the old or the current primary id
                // and returns old_primaryid under the name primaryid, so callers read one column
                // either way.
                sqlcmd = "SELECT old_primaryid as primaryid, idno FROM member_h WHERE old_primaryid=@old_primaryid or primaryid=@primaryid ORDER BY svrdate";
            }
            else if (qtype == 2)
            {
                sqlcmd = "SELECT primaryid, idno, datediff(day,expdate,getdate()) as days_expired FROM member_h WHERE datediff(day,expdate,getdate()) <= 90 and primaryid=@primaryid or idno=@idno ORDER BY svrdate";
            }
           
            using (SqlConnection con = new SqlConnection(WebClass1.GetConnectionString()))
            {
                SqlCommand cmd = new SqlCommand(sqlcmd, con);
                // All three parameters get the same input, so whichever names the chosen query
                // uses are bound.
                cmd.Parameters.Add("@primaryid", System.Data.SqlDbType.Char).Value = primaryid;
                cmd.Parameters.Add("@old_primaryid", System.Data.SqlDbType.Char).Value = primaryid;
                cmd.Parameters.Add("@idno", System.Data.SqlDbType.Char).Value = primaryid;
                con.Open();
                SqlDataReader myReader = cmd.ExecuteReader();
                try
                {

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            dr = dt.NewRow();
                            dr["primaryid"] = myReader["primaryid"].ToString();
                            dr["idno"] = myReader["idno"].ToString();

                            dt.Rows.Add(dr);
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    myReader.Dispose();
                    con.Close();
                }
            }
            return dt;
            
        }

    }
}
