/*
 * On the first request, lists the non-cancelled i_itemhist0 lines whose prev_idno is the session
 * member in GridView1, oldest first. Page_Load puts the session id in a hidden text box and passes
 * it to LoadMarkedProducts. That method flips each quantity's sign and places it under qty_in or
 * qty_out by item_statusid. It also looks up item and member names through WebClass1 for each
 * line, then binds the table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace Dashboard
{
    public partial class products_marked : System.Web.UI.Page
    {
        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";
        public bool bIsErr = false;

        public string cSessionCID = "";

        public DateTime dSvrDate = System.DateTime.Now;

        protected void LoadMarkedProducts(string idno)
        {
            lblMsg.Attributes.Add("class", "alert-danger");
            DataTable dtitem = new DataTable();
            dtitem.Columns.Add("autoid", typeof(System.Int16));
            dtitem.Columns.Add("itmcod", typeof(System.String));
            dtitem.Columns.Add("partic", typeof(System.String));
            dtitem.Columns.Add("qty_in", typeof(System.String));
            dtitem.Columns.Add("qty_out", typeof(System.String));
            dtitem.Columns.Add("trandate", typeof(System.DateTime));
            dtitem.Columns.Add("refno", typeof(System.String));
            dtitem.Columns.Add("prev_idno", typeof(System.String));
            dtitem.Columns.Add("idno", typeof(System.String));
            dtitem.Columns.Add("status_desc", typeof(System.String));
            dtitem.Columns.Add("memname", typeof(System.String));
            DataRow dritem = null;
            string lccode;
            // autoid is a plain column here, so i numbers the rows 1, 2, 3 in read order.
            int i = 1;
            Int32 lnqty = 0;
            Int32 lnstatusid = 1;

            string lnqty_in = "";
            string lnqty_out = "";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("select * from i_itemhist0 where prev_idno=@idno and iscancel=0 order by trandate", cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;

                cn.Open();

                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows == false)
                {
                    cMsg = "No records found!";
                }
                else
                {
                    while (dr.Read())
                    {
                        // Convert.ToInt16 throws OverflowException for a value outside -32768 to
                        // 32767, for item_statusid and qty alike.
                        lnstatusid = Convert.ToInt16(dr["item_statusid"]);

                        lccode = dr["itmcod"].ToString().Trim();

                        lnqty = Convert.ToInt16(dr["qty"]) * -1;

                        // Status 1 puts the quantity under qty_out and any other status puts it
                        // under qty_in; the other column gets "" so it shows blank. A stored -4
                        // with status 1 shows 4 as out.
                        if (lnstatusid == 1)
                        {
                            lnqty_in = "";
                            lnqty_out = lnqty.ToString();
                        }
                        else
                        {
                            lnqty_in = lnqty.ToString();
                            lnqty_out = "";
                        }

                        dritem = dtitem.NewRow();
                        dritem["autoid"] = i++;
                        dritem["itmcod"] = lccode;
                        dritem["partic"] = WebClass1.GetItemName(lccode);
                        dritem["qty_in"] = lnqty_in;
                        dritem["qty_out"] = lnqty_out;
                        // Only the date part is kept as text, then parsed back by the DateTime
                        // column, so the grid value has midnight as its time.
                        dritem["trandate"] = Convert.ToDateTime(dr["trandate"]).ToShortDateString();
                        dritem["refno"] = dr["refno"].ToString();
                        dritem["prev_idno"] = dr["prev_idno"].ToString();
                        dritem["idno"] = dr["idno"].ToString();
                        // memname is the name for the line's idno, not for the session member held
                        // in prev_idno.
                        dritem["memname"] = WebClass1.GetMemberName(dr["idno"].ToString());
                        dritem["status_desc"] = dr["status_desc"].ToString();
                        dtitem.Rows.Add(dritem);
                    }
                }
                cmd.Dispose();
                // The using block closes the connection after the reader is closed here.
                dr.Close();
            }
            GridView1.DataSource = dtitem;
            GridView1.DataBind();
            dtitem.Dispose();
            // cMsg is empty unless no line matched.
            lblMsg.Text = cMsg;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string LcMemberID = "";
                string primaryno = "";
                cSessionCID = WebClass1.GetSessionCID();
                LcMemberID = WebClass1.GetSessionIDNo(cSessionCID);
                primaryno = WebClass1.GetSessionIDNo(cSessionCID);

                this.txtIDNumber.Text = LcMemberID;
                // With Visible false the box is not rendered, but it still holds the id for the
                // call below.
                this.txtIDNumber.Visible = false;

                MultiView1.ActiveViewIndex = 0;

                LoadMarkedProducts(txtIDNumber.Text);
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }



    }
}
