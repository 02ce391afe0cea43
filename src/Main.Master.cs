/*
 * Master page that, on the first request only, resolves the member ID from the session through
 * WebClass1, shows that member's first name in the header label and passes the ID to
 * LoadDashboard. Field initializers run each time the master page object is built, so the
 * connection string and server date are fetched on every request, postbacks included. cSessionCID
 * and cIDNo are filled only in the non-postback branch, so they stay empty on postbacks. Two
 * private helpers each sum one balance column of member_h for an ID with their own query.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class Main : System.Web.UI.MasterPage
    {
        public bool bIsErr = false;

        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";
        public string cSessionCID = "";
        public string cFname = "";
        public string cSname = "";
        public string cFullname = "";
        public string cIDNo = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs only on the first request; on postbacks lblname keeps its text from view state.
            if (!IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cIDNo = WebClass1.GetSessionIDNo(cSessionCID);

                // Must follow the assignment of cIDNo, because GetMemberDetails reads that field
                // instead of taking a parameter.
                GetMemberDetails();

                LoadDashboard(cIDNo);

            }
        }
        protected void LoadDashboard(string idno)
        {

        }
        protected void GetMemberDetails()
        {
            DataTable dt = new DataTable();
            dt = WebClass1.GetPrimaryAccountDetails(cIDNo.ToString().Trim());

            // With several rows the last row's fname wins; with none the label keeps its markup
            // text.
            foreach (DataRow dr in dt.Rows)
            {
                lblname.Text = dr["fname"].ToString().Trim();

            }
            dt.Dispose();
        }

        /// <summary>
        /// SUM yields NULL when no member_h row matches, which ExecuteScalar returns as DBNull, so
        /// the result stays 0; rows with 5 and 7 return 12.
        /// </summary>
        private long GetLeftPoints(string idno)
        {
            long bal_a = 0;
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                String query = "SELECT sum(endbal_a) as endbal_a FROM member_h WHERE idno=@idno";

                SqlCommand cmd = new SqlCommand(query, conn);
                // The ID is passed as a fixed-length Char parameter.
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                conn.Open();
                var result = cmd.ExecuteScalar();
                if (result != DBNull.Value)
                {
                    bal_a = Convert.ToInt64(result);
                }
                cmd.Dispose();

            }
            return bal_a;
        }

        /// <summary>
        /// Same pattern as GetLeftPoints but over endbal_b; Int64 and long are the same type.
        /// </summary>
        private Int64 GetRightPoints(string idno)
        {
            long bal_b = 0;
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                String query = "SELECT sum(endbal_b) as endbal_b FROM member_h WHERE idno=@idno";

                SqlCommand cmd = new SqlCommand(query, conn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                conn.Open();
                var result = cmd.ExecuteScalar();
                if (result != DBNull.Value)
                {
                    bal_b = Convert.ToInt64(result);
                }
                cmd.Dispose();

            }
            return bal_b;
        }
    }
}
