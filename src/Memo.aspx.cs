/*
 * Shows memos from the memos table in a grid, or the text of Condition.txt, with a dropdown
 * switching a MultiView between the two. LoadMemo copies each memo row into an in-memory
 * DataTable, adding a filepath made of a fixed base URL plus the file name, and binds it to
 * gv_memo. For each data row, gv_memo_RowDataBound copies that filepath into the image, hyperlink
 * and label in the grid's fourth column. cMsg carries the empty-result message from LoadMemo to
 * lblMsg.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class memo : System.Web.UI.Page
    {
        public bool bIsErr = false;
        public string cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = DateTime.Now;
        public string cMsg = "";
        public string cSessionCID = "";
        /// <summary>
        /// These dates are formatted as strings with the current culture's short date pattern.
        /// </summary>
        public string dDatefrom = DateTime.Now.ToShortDateString();
        public string dDateto = DateTime.Now.ToShortDateString();
        public string cIDNO = "";
        public decimal nAmount = 0;
        public string cPrimaryID = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            // Session values are read only here, so cSessionCID and cPrimaryID stay empty on
            // postbacks.
            if (!IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);


                //Get news and memo from table memos
                LoadMemo();
                // Index 0 is the grid view, matching the "0" dropdown choice below.
                mv_memo.ActiveViewIndex = 0;
            }
        }

        protected void ddlmemotype_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Dropdown values other than "0" and "1" leave the current view unchanged.
            if (ddlmemotype.SelectedValue == "0")
            {
                LoadMemo();
                mv_memo.ActiveViewIndex = 0;
            }
            else if (ddlmemotype.SelectedValue == "1")
            {
                // lbltac is a TextBox; it receives an empty string when the file is absent.
                lbltac.Text = LoadTAC("Condition.txt");
                mv_memo.ActiveViewIndex = 1;
            }
        }

        protected string LoadTAC(string filename)
        {
            string fileContent = string.Empty;
            // MapPath turns the app-relative folder into a physical path, and the file name is
            // joined onto it.
            string filePath = Path.Combine(Server.MapPath("~/images/memo/tac/"), filename);

            // Check if the file exists
            if (File.Exists(filePath))
            {
                // Read the file content
                using (StreamReader reader = new StreamReader(filePath))
                {
                    fileContent = reader.ReadToEnd();
                }
            }
            return fileContent;
        }
        protected void LoadMemo()
        {

            string mobile_imagePath = "https://portal.members.example/images/memos/";
            DataTable dt = new DataTable();
            // autoid numbers rows 1, 2, 3 in the order they are added; as Int16 it ranges up to
            // 32767.
            DataColumn id = new DataColumn("autoid", typeof(Int16));
            id.AutoIncrement = true;
            id.AutoIncrementSeed = 1;
            dt.Columns.Add(id);
            dt.Columns.Add("memoid", typeof(Int16));
            dt.Columns.Add("memo_date", typeof(DateTime));
            dt.Columns.Add("subject", typeof(string));
            dt.Columns.Add("filename", typeof(string));
            dt.Columns.Add("filepath", typeof(string));
            DataRow dr = null;
            // retrieve data
            using (SqlConnection conn = new SqlConnection(cnString))
            {
                // Newest memos come first, and that order reaches the grid because rows are
                // appended in read order.
                SqlCommand cmd = new SqlCommand("SELECT memoid, trandate, subject, filename FROM memos ORDER BY trandate desc", conn);

                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();

                try
                {
                    // With no rows the message is set and the empty table is bound here, then
                    // bound again after the finally block.
                    if (!rd.HasRows)
                    {
                        cMsg = "No Record Found!";
                        gv_memo.DataSource = dt;
                        gv_memo.DataBind();
                    }

                    if (rd.HasRows)
                    {
                        while (rd.Read())
                        {
                            dr = dt.NewRow();
                            dr["memoid"] = Convert.ToInt16(rd["memoid"]);
                            // The trimmed text of trandate is stored into the DateTime column,
                            // which converts it on assignment.
                            dr["memo_date"] = rd["trandate"].ToString().Trim();
                            dr["subject"] = rd["subject"].ToString().Trim();
                            dr["filename"] = rd["filename"].ToString().Trim();
                            // Each filepath is the base URL with the trimmed file name appended,
                            // so "a.jpg" becomes the base plus "a.jpg".
                            dr["filepath"] = mobile_imagePath + rd["filename"].ToString().Trim();
                            dt.Rows.Add(dr);
                        }
                    }
                }
                finally
                {
                    // The finally block releases the command and reader and closes the connection
                    // even if reading throws.
                    cmd.Dispose();
                    rd.Dispose();
                    conn.Close();
                }
            }
            // finish
            gv_memo.DataSource = dt;
            gv_memo.DataBind();
            dt.Dispose();
            // Shows "No Record Found!" after an empty query, otherwise the empty string cMsg
            // started with.
            lblMsg.Text = cMsg.ToString().Trim();
        }
        protected void gv_memo_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped because they carry no DataItem.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string img_file = DataBinder.Eval(e.Row.DataItem, "filepath").ToString().Trim();
                // Both values come from the same filepath column, so the image, link target and
                // label all show one URL.
                string hyp_link = DataBinder.Eval(e.Row.DataItem, "filepath").ToString().Trim();

                // All three controls are looked up in the fourth cell, so the grid template must
                // place gv_img, hyp_memo and lblFilePath there.
                Image img_memo = (Image)e.Row.Cells[3].FindControl("gv_img");
                img_memo.ImageUrl = img_file;

                HyperLink hyp_memo = (HyperLink)e.Row.Cells[3].FindControl("hyp_memo");
                hyp_memo.NavigateUrl = hyp_link;

                Label lbl_File = (Label)e.Row.Cells[3].FindControl("lblFilePath");
                lbl_File.Text = hyp_link;

            }
        }

        protected void btnsubmit_Click(object sender, EventArgs e)
        {

        }

    }
}
