/*
 * Lists the logged-in member's orders for one chosen status and shows the item lines of a selected
 * order in a modal popup. On the first request Page_Load copies the session member id into
 * txtprimaryid and LoadStatus fills ddlstatus. btnSubmit_Click then calls GetProductOrderSummary,
 * which totals member_i_order lines per order and binds gv_orders. A Details button in a gv_orders
 * row hands that row's reference number to GetOrderItemsDetails, which binds gv_ordereditems and
 * opens ModalPopupExtender1. Each request builds a new page object, so the postback handlers read
 * the member id from the session again.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace Dashboard
{
    public partial class order_product_summary : System.Web.UI.Page
    {
        /// <summary>
        /// Field initializers run each time a request creates the page, so the connection string is
        /// fetched once per request.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = System.DateTime.Now;
        public bool bIsErr = false;
        public string cMsg = "";
        public decimal nTotAmt;

        /// <summary>
        /// cSessionCID and cPrimaryID are filled only in Page_Load's first-request branch; on
        /// postbacks they are back to empty strings.
        /// </summary>
        public string cSessionCID = "";
        public string cIDNO = "";
        public string cPrimaryID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);
                txtprimaryid.Text = cPrimaryID.ToString().Trim();

                // The status list is built only on the first request, so later postbacks depend on
                // ddlstatus keeping its items between requests; without them SelectedValue is ""
                // and btnSubmit_Click does nothing.
                LoadStatus();
            }
        }
        protected void LoadStatus()
        {
            ddlstatus.Items.Clear();
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Each item's value is the status code as text, which btnSubmit_Click converts to
                // Int16 for the order query, so codes must fit that type.
                string sqlstr = "SELECT status, status_desc FROM inv_order_status WHERE trantype= '2' and stat=1 ORDER BY status";
                SqlCommand cmd = new SqlCommand(sqlstr, cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    // The "NON" placeholder is added only when some status exists; with no rows
                    // the list stays empty.
                    if (dr.HasRows == true)
                    {
                        ListItem li = new ListItem();
                        li.Text = "Select Status";
                        li.Value = "NON";
                        ddlstatus.Items.Add(li);

                        while (dr.Read())
                        {
                            ListItem l = new ListItem();

                            l.Text = dr["status_desc"].ToString().Trim();
                            l.Value = dr["status"].ToString();
                            ddlstatus.Items.Add(l);
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    cn.Close();
                }
            }
        }

        protected void ddlstatus_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds one grid row per order of member idno with the given status code and binds it to
        /// gv_orders. The autoid column is left unset on each row, so AutoIncrement numbers them 1,
        /// 2, 3 in read order; as Int16 it holds at most 32767.
        /// </summary>
        protected void GetProductOrderSummary(string idno, Int16 status)
        {
            DataTable Dt = new DataTable();
            DataColumn auto = new DataColumn("autoid", typeof(System.Int16));
            auto.AutoIncrement = true;
            auto.AutoIncrementSeed = 1;

            Dt.Columns.Add(auto);
            Dt.Columns.Add("dateorder", typeof(System.String));
            Dt.Columns.Add("refno", typeof(System.String));
            Dt.Columns.Add("status", typeof(System.String));
            Dt.Columns.Add("totamt", typeof(System.Decimal));
            DataRow Dr = null;
            // Only non-cancelled orders of this member and status are listed, one row per order
            // with the sum of its item lines, oldest first by server date.
            var selectstr = "SELECT dateorder, refno, order_status, sum(netamt) as netamt FROM member_i_order WHERE idno=@idno and order_status=@order_status and iscancel=0 GROUP BY dateorder, refno, order_status ORDER BY min(svrdate)";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand(selectstr, cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cmd.Parameters.Add("@order_status", SqlDbType.SmallInt).Value = status;

                cn.Open();

                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (dr.HasRows == true)
                    {
                        if(dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                Dr = Dt.NewRow();

                                Dr["refno"] = dr["refno"].ToString().Trim();
                                // The date is kept as the text ToString gives for the database
                                // value, so its display format follows the server culture rather
                                // than a fixed pattern.
                                Dr["dateorder"] = dr["dateorder"].ToString().Trim();
                                // The grid's status column shows the text WebClass1.GetOrderStatus
                                // returns for the code, not the code itself.
                                Dr["status"] = WebClass1.GetOrderStatus(Convert.ToInt16(dr["order_status"]));
                                // netamt is the SUM over the order's lines; if every line's netamt
                                // is NULL the sum is DBNull and Convert.ToDecimal throws.
                                Dr["totamt"] = Convert.ToDecimal(dr["netamt"]);
                                Dt.Rows.Add(Dr);
                            }
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }

            gv_orders.DataSource = Dt;
            gv_orders.DataBind();
            Dt.Dispose();
        }

        protected void btnDetails_Click(object sender, EventArgs e)
        {

        }

        protected void gv_orders_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            

        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // "NON" is the placeholder value added by LoadStatus and an empty list gives ""; any
            // other value is a status code and must parse as Int16 for the query.
            if(ddlstatus.SelectedValue != "NON" && ddlstatus.SelectedValue != "")
            {
                GetProductOrderSummary(WebClass1.GetSessionIDNo(WebClass1.GetSessionCID()).ToString().Trim(), Convert.ToInt16(ddlstatus.SelectedValue.ToString().Trim()));
            }
        }

        protected void gv_ordereditems_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
        }

        protected void btnDetails_Click1(object sender, EventArgs e)
        {
            Button btnDetails = (Button)sender;
            GridViewRow gvitems = (GridViewRow)btnDetails.NamingContainer;
            // Cells[2] is the row's third column, so this depends on the grid's column order; Text
            // is HTML-encoded for a bound field and empty for a template column.
            var refno = gvitems.Cells[2].Text;
            lblSelectedRefNo.Text = refno;

            GetOrderItemsDetails(refno);
        }

        /// <summary>
        /// Lists the non-cancelled item lines of order refno for the session member in autoid
        /// order, binds them to gv_ordereditems and opens the popup. Item names come from one
        /// WebClass1.GetItemName call per line.
        /// </summary>
        protected void GetOrderItemsDetails(string refno)
        {
            DataTable Dt = new DataTable();
            DataColumn auto = new DataColumn("autoid", typeof(System.Int64));
            auto.AutoIncrement = true;
            auto.AutoIncrementSeed = 1;

            Dt.Columns.Add(auto);
            Dt.Columns.Add("partic", typeof(System.String));
            Dt.Columns.Add("selpri", typeof(System.Decimal));
            Dt.Columns.Add("qty", typeof(System.Int64));
            Dt.Columns.Add("totamt", typeof(System.Decimal));
            DataRow Dr = null;
            var selectstr = "SELECT itmcod, selpri, req_qty, netamt FROM member_i_order WHERE idno=@idno and refno=@refno and iscancel=0 ORDER BY autoid";
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand(selectstr, cn);
                // Filtering on the session id as well as refno keeps the popup to the current
                // member's own lines even though refno comes from the page.
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = WebClass1.GetSessionIDNo(WebClass1.GetSessionCID()).ToString().Trim();
                cmd.Parameters.Add("@refno", SqlDbType.Char).Value = refno;

                cn.Open();

                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (dr.HasRows == true)
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                Dr = Dt.NewRow();

                                Dr["partic"] = WebClass1.GetItemName(dr["itmcod"].ToString().Trim());
                                // A NULL selpri or req_qty turns into "" and Convert then throws
                                // FormatException, which the finally block does not catch.
                                Dr["selpri"] = Convert.ToDecimal(dr["selpri"].ToString().Trim());
                                Dr["qty"] = Convert.ToInt64(dr["req_qty"].ToString().Trim());
                                Dr["totamt"] = Convert.ToDecimal(dr["netamt"]);
                                Dt.Rows.Add(Dr);
                            }
                        }
                    }
                }
                finally
                {
                    cmd.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }

            gv_ordereditems.DataSource = Dt;
            gv_ordereditems.DataBind();
            Dt.Dispose();

            // Show is called after binding so the popup opens on this response with the new lines
            // already in place.
            ModalPopupExtender1.Show();
        }
    }
}
