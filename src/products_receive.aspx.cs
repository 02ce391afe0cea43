/*
 * On the first request, lists the non-cancelled i_itemhist0 lines whose idno is the session member
 * in GridView1, oldest first. Page_Load puts the session id in a hidden text box and passes it to
 * LoadReceivedProducts. That method flips each quantity's sign into the qty column and looks up
 * the item name and the prev_idno member's name through WebClass1 for each line. It then binds the
 * table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;


namespace Dashboard
{
    public partial class products_receive : System.Web.UI.Page
    {

        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";
        public bool bIsErr = false;

        public string cSessionCID = "";

        public DateTime dSvrDate = System.DateTime.Now;

        protected void LoadReceivedProducts(string idno)
        {
            lblMsg.Attributes.Add("class", "alert-danger");
            DataTable dtitem = new DataTable();
            dtitem.Columns.Add("autoid", typeof(System.Int16));
            dtitem.Columns.Add("itmcod", typeof(System.String));
            dtitem.Columns.Add("partic", typeof(System.String));
            dtitem.Columns.Add("qty", typeof(System.Int16));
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
            // autoid has no AutoIncrement here, so i numbers the rows 1, 2, 3 in read order.
            int i = 1;
            Int32 lnqty = 0;
            Int32 lnstatusid = 1;

            string lnqty_in = "";
            string lnqty_out = "";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Same table as the marked list, but keyed on idno rather than prev_idno.
                SqlCommand cmd = new SqlCommand("select * from i_itemhist0 where idno=@idno and iscancel=0 order by trandate", cn);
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
                        lnstatusid = Convert.ToInt16(dr["item_statusid"]);

                        lccode = dr["itmcod"].ToString().Trim();

                        // Convert.ToInt16 throws OverflowException outside -32768 to 32767; the
                        // sign is then flipped, so a stored -2 shows as 2.
                        lnqty = Convert.ToInt16(dr["qty"]) * -1;
                        
                        dritem = dtitem.NewRow();
                        dritem["autoid"] = i++;
                        dritem["itmcod"] = lccode;
                        dritem["partic"] = WebClass1.GetItemName(lccode);
                        // The Int32 value fits the Int16 column because it came from an Int16,
                        // except that flipping -32768 gives 32768, which the column cannot hold,
                        // so the assignment throws.
                        dritem["qty"] = lnqty;
                        
                        // Only the date part survives, parsed back by the DateTime column with
                        // midnight as the time.
                        dritem["trandate"] = Convert.ToDateTime(dr["trandate"]).ToShortDateString();
                        dritem["refno"] = dr["refno"].ToString();
                        dritem["prev_idno"] = dr["prev_idno"].ToString();
                        dritem["idno"] = dr["idno"].ToString();
                        // memname names the prev_idno member, not the session member in idno.
                        dritem["memname"] = WebClass1.GetMemberName(dr["prev_idno"].ToString());
                        dritem["status_desc"] = dr["status_desc"].ToString();
                        dtitem.Rows.Add(dritem);
                    }
                }
                cmd.Dispose();
                // The using block then closes the connection.
                dr.Close();
            }
            GridView1.DataSource = dtitem;
            GridView1.DataBind();
            dtitem.Dispose();
            // cMsg stays empty unless no line matched.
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

                LoadReceivedProducts(txtIDNumber.Text);
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }
    }
}
