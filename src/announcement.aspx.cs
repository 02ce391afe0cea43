/*
 * Shows the member either a terms-and-conditions text or the newest active memo, and records
 * agreement. On first load, Page_Load reads the session's ID number, and WebClass1.GetTAC chooses
 * the view: 1 loads a text file into view index 1, and any other value loads the memo into view
 * index 0. Submitting inserts an agreed row into member_memo and, if a row was written, reloads
 * this page. Closing returns to home.aspx.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Dashboard
{
    public partial class announcement : System.Web.UI.Page
    {
        /// <summary>
        /// Field initialisers run for every request's page instance, so this is the server date at
        /// construction. SaveAnnouncement writes it to both date columns.
        /// </summary>
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";
        public string cSessionCID = "";
        public string cIDNo = "";
        public bool bIsErr;

        protected void Page_Load(object sender, EventArgs e)
        {
            int accepted = 0;

            // Only the first request picks the view. On postbacks, view state keeps the active
            // view and label texts.
            if (!this.IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cIDNo = WebClass1.GetSessionIDNo(cSessionCID);
                txtprimaryid.Text = cIDNo;
                accepted = WebClass1.GetTAC(cIDNo);

                if (accepted == 1)
                {
                    lbltitle.Text = "Terms and Conditions";
                    lbltac.Text = LoadTAC("Condition.txt");
                    mv_memo.ActiveViewIndex = 1;
                }
                else
                {
                    this.LoadMemo();
                    mv_memo.ActiveViewIndex = 0;
                }
            }
        }

        protected void btnsubmit_Click(object sender, EventArgs e)
        {
            this.SaveAnnouncement();
        }

        protected void btnclose_Click(object sender, EventArgs e)
        {
            Response.Redirect("home.aspx");
        }

        /// <summary>
        /// Maps the file inside the site's ~/images/memo/tac/ folder. A missing file returns an
        /// empty string, so the text box stays blank.
        /// </summary>
        protected string LoadTAC(string filename)
        {
            string tacmsg = string.Empty; 
            string memoPath = "https://portal.example/images/memos/tac/";
            string filePath = Path.Combine(Server.MapPath("~/images/memo/tac/"), filename);

            if (File.Exists(filePath))
            {
                using (StreamReader reader = new StreamReader(filePath))
                {
                    tacmsg = reader.ReadToEnd();
                }
            }

            return tacmsg;
        }

        protected void SaveMemo()
        {

        }

        /// <summary>
        /// Takes the single newest memos row by trandate with stat 1 and isdeleted 0. It shows that
        /// row's subject as the title and the memo folder URL plus filename as the image.
        /// </summary>
        protected void LoadMemo()
        {
            string memoPath = "https://portal.example/images/memos/";
            string cSubject = "";
            string cfilename = "";
            string memoid = "";
            int memotype = 0;

            string fileObject = "<object data=\"{0}\" type=\"application/pdf\" width=\"100%\" height=\"100%\">";
            fileObject += "If you are unable to view file, you can download from <a href = \"{0}\">here</a>";
            fileObject += " or download <a target = \"_blank\" href = \"http://get.adobe.com/reader/\">Adobe PDF Reader</a> to view the file.";
            fileObject += "</object>";

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                SqlCommand sqlcmd1 = new SqlCommand("SELECT top 1 * FROM memos WHERE stat=1 and isdeleted = 0 ORDER BY trandate DESC", conn);
                conn.Open();

                SqlDataReader reader = sqlcmd1.ExecuteReader();

                if (reader.HasRows)
                {
                    try
                    {
                        while (reader.Read())
                        {
                            memoid = reader["memoid"].ToString().Trim();
                            // Convert.ToInt32 throws if memo_type is null or not numeric, because
                            // the column's string form is then empty or non-numeric.
                            memotype = Convert.ToInt32(reader["memo_type"].ToString().Trim());
                            cSubject = reader["subject"].ToString().Trim();
                            cfilename = reader["filename"].ToString().Trim();
                        }
                    }
                    finally
                    {
                        sqlcmd1.Dispose();
                        reader.Dispose();
                        conn.Close();
                    }
                }
                else
                {
                    sqlcmd1.Dispose();
                    reader.Dispose();
                    conn.Close();

                    // With no active memo, the user goes to home.aspx. Response.Redirect ends the
                    // request, so the label assignments below are not reached.
                    Response.Redirect("home.aspx");
                }
            }

            lbltitle.Text = cSubject.ToString().Trim();
            img_memo.ImageUrl = memoPath + cfilename;
        }

        protected void SaveAnnouncement()
        {
            int cnt = 0;

            // Session values are read again here because instance fields set in Page_Load are
            // rebuilt empty on each postback.
            cSessionCID = WebClass1.GetSessionCID();
            cIDNo = WebClass1.GetSessionIDNo(cSessionCID);

            using (SqlConnection conn = new SqlConnection(cnString))
            {
                string query = "INSERT INTO member_memo (svrdate, dateposted, idno, memoid, memo_type, isagreed, stat) VALUES (@svrdate,@dateposted,@idno,@memoid,@memo_type,@isagreed,@stat)";

                SqlCommand sqlcmd = new SqlCommand(query, conn);
                // The server date is passed as a string to a SmallDateTime parameter, which stores
                // it to the minute.
                sqlcmd.Parameters.Add("@svrdate", SqlDbType.SmallDateTime).Value = dSvrDate.ToString();
                sqlcmd.Parameters.Add("@dateposted", SqlDbType.SmallDateTime).Value = dSvrDate.ToString();
                sqlcmd.Parameters.Add("@idno", SqlDbType.Char).Value = cIDNo.ToString().Trim();
                sqlcmd.Parameters.Add("@memoid", SqlDbType.SmallInt).Value = 0;
                sqlcmd.Parameters.Add("@memo_type", SqlDbType.SmallInt).Value = 0;
                sqlcmd.Parameters.Add("@isagreed", SqlDbType.Bit).Value = true;
                sqlcmd.Parameters.Add("@stat", SqlDbType.Bit).Value = true;
                try
                {
                    conn.Open();
                    cnt = sqlcmd.ExecuteNonQuery();
                }
                finally
                {
                    // The redirect only happens when the insert reports at least one row. If
                    // ExecuteNonQuery throws, cnt stays 0, there is no redirect, and the exception
                    // propagates after cleanup.
                    if (cnt > 0) { Response.Redirect("announcement.aspx"); }
                    sqlcmd.Dispose();
                    conn.Close();
                }
            }
        }
    }
}
