/*
 * Runs a three-step product order in a MultiView: view 0 picks the delivery branch and shows its
 * details, view 1 builds an item list, and view 2 shows a summary before submitting. The item list
 * is a DataTable kept in Session, so it survives postbacks. Each add appends a row and rebinds
 * gv_itemlist, whose RowDataBound handler sums line totals into the footer and the total labels.
 * On submit, SaveItemsOrders reads the grid's cell text back and inserts one member_i_order row
 * per line under the reference number made on first load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;

namespace Dashboard
{
    public partial class beta_order_product : System.Web.UI.Page
    {
        /// <summary>
        /// The fields below are created fresh with each request's page instance, so a value set in
        /// one handler does not carry over to the next postback.
        /// </summary>
        public String cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Captured when the page instance is created; SaveItemsOrders writes it as both the server
        /// date and the order date of every row in one submit.
        /// </summary>
        public DateTime dSvrDate = System.DateTime.Now;
        public string cMsg = "";
        public string cSessionCID = "";
        public string dDatefrom = System.DateTime.Now.ToShortDateString();
        public string dDateto = System.DateTime.Now.ToShortDateString();
        public string cIDNO = "";
        public string cPrimaryID = "";
        public string cAreacod = "";
        public string cFullname = "";
        public string cAreaName = "";
        public string cCountry = "";
        public string cProvince = "";
        public string cCity = "";
        public string cBrgy = "";
        public string cZipCode = "";
        public string cHubAddress = "";
        public string cHubEmail = "";
        public string cHubContactNo = "";

        /// <summary>
        /// Starts false on each request; btnAddItem_Click sets it on the first failed check so the
        /// checks after it are skipped.
        /// </summary>
        public bool bIsErr;
        /// <summary>
        /// Running sum built by GridView1_RowDataBound during one DataBind; it starts at 0 per
        /// request, so each bind totals the rows from scratch.
        /// </summary>
        public decimal nTotAmt = 0;
        /// <summary>
        /// The working item list, kept in Session under a page-specific key so it survives
        /// postbacks; CreateItemsDataTable must run before any read, and it replaces the list with
        /// an empty one on each first load.
        /// </summary>
        private DataTable dtItems { get { return (DataTable)Session["beta_order_product.dtItems"]; } set { Session["beta_order_product.dtItems"] = value; } }
        /// <summary>
        /// Set by CreateItemSummaryTable; GetData and BindSecondaryGrid use locals of the same
        /// name, and the table they share travels through ViewState.
        /// </summary>
        private DataTable dtItemSummary;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Setup runs only on the first request; on postbacks the dropdowns, labels and
            // reference number keep their values from view state.
            if (!IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);

                MultiView.ActiveViewIndex = 0;

                // Must be filled before GetAccountInformation, which reads the member id back from
                // this box.
                txtprimaryid.Text = cPrimaryID.ToString().Trim();

                LoadItemList();
                GetAccountInformation(txtprimaryid.Text.ToString().Trim());
                LoadBranch();

                // The reference number is generated once per visit and kept in the label, so every
                // row saved by SaveItemsOrders shares it; lblcrefno shows the same value on the
                // summary view.
                txtrefno.Text = WebClass1.GetTransactionID(22);
                lblcrefno.Text = txtrefno.Text.ToString().Trim();

                // Starting a new empty Session list here drops any items left from an earlier
                // visit.
                CreateItemsDataTable();
                PopulateQty();
            }
        }
        protected void PopulateQty()
        {
            ddlqty.Items.Clear();
            // Offers quantities 0 through 1000 (1001 entries); 0 stays selectable, but
            // btnAddItem_Click rejects it.
            for (int i = 0; i < 1001; i++)
            {
                ListItem list = new ListItem();
                list.Text = i.ToString();
                list.Value = i.ToString();
                ddlqty.Items.Add(list);
            }
        }
        protected void LoadBranch()
        {
            ddlocation.Items.Clear();
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string sqlselect = "SELECT areacode,areaname FROM wa_groups WHERE stat=1 ORDER BY areaname";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    {
                        // The placeholder at index 0 carries the value NONE, which btnvv2_Click
                        // checks to keep the user on the branch step.
                        ListItem list = new ListItem();
                        list.Text = "Select Branch";
                        list.Value = "NONE";
                        ddlocation.Items.Add(list);
                    }
                    while (dr.Read())
                    {
                        ListItem list = new ListItem();
                        // Shows the area name in upper case, while the value keeps the raw area
                        // code used by the branch lookup and the saved order.
                        list.Text = dr["areaname"].ToString().Trim().ToUpper();
                        list.Value = dr["areacode"].ToString();
                        ddlocation.Items.Add(list);
                    }
                }
                finally
                {
                    // Runs even if reading fails, so the reader and connection are released.
                    cmd.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }
        }

        protected void LoadItemList()
        {
            ddlItem.Items.Clear();
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string sqlselect = "SELECT itmcod, partic FROM i_items WHERE stat = '1' ORDER BY partic";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // The placeholder is added only when items exist; with no rows the list stays
                // empty, SelectedIndex is -1, and the item handlers treat that like the
                // placeholder.
                if (dr.HasRows)
                {
                    {
                        ListItem list = new ListItem();
                        list.Text = "Select Item";
                        list.Value = "NON";
                        ddlItem.Items.Add(list);
                    }
                    while (dr.Read())
                    {
                        ListItem list = new ListItem();
                        list.Text = dr["partic"].ToString();
                        list.Value = dr["itmcod"].ToString();
                        ddlItem.Items.Add(list);
                    }
                }
                cmd.Dispose();
                dr.Dispose();
                cn.Close();
            }
        }
        protected void ddlItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Add is enabled only for a real item, not for the placeholder at index 0.
            btnAddItem.Enabled = (ddlItem.SelectedIndex > 0) ? true : false;

            String itmcod = ddlItem.SelectedValue;
            decimal nQty = 0;
            decimal nPPV = 0;
            decimal nPrice = 0;

            if (ddlItem.SelectedIndex <= 0)
            {
                cMsg = "Invalid Item";
                bIsErr = true;
            }
            else
            {
                using (SqlConnection cn = new SqlConnection(cnString))
                {
                    string sqlselect = "SELECT selpri1 FROM i_items WHERE itmcod=@itmcod";
                    SqlCommand cmd = new SqlCommand(sqlselect, cn);

                    cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = ddlItem.SelectedValue;
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    // If several rows share the code, the last one read sets the price.
                    while (dr.Read())
                    {
                        nPrice = Convert.ToDecimal(dr["selpri1"]);
                    }
                    cmd.Dispose();
                    dr.Dispose();
                }

            }

            txtrefno.Text = txtrefno.Text;
            // Shown with group separators and two decimals, e.g. 1500 becomes 1,500.00; this text
            // is for display only, since btnAddItem_Click reads the price again from the database.
            txtItemPrice.Text = String.Format("{0:N}", nPrice);
            // nPPV is not assigned after its declaration in this method, so this shows 0.
            txtPPVProducts.Text = nPPV.ToString();
            ddlqty.Focus();
            lblMsg.Text = cMsg;
        }
        protected void btnAddItem_Click(object sender, EventArgs e)
        {
            int val = 0;
            // The quantity comes from the dropdown text; TryParse guards the conversion before the
            // checks below.
            bool canConvert = Int32.TryParse(ddlqty.SelectedValue, out val);
            // The price is read again from i_items at add time rather than taken from the price
            // box; the placeholder gives 0 without a query.
            decimal vatable_rate = (ddlItem.SelectedIndex > 0) ? GetItemPrice(ddlItem.SelectedValue) : 0;
            decimal amt = 0;
            decimal vat_sales = 0;
            decimal vat_amt = 0;

            // The checks run in order and stop at the first failure: item, then parse, then a
            // quantity above zero; the message from that check is shown.
            if (ddlItem.SelectedIndex <= 0)
            {
                cMsg = "Invalid Item";
                bIsErr = true;
            }
            if (!bIsErr)
            {
                if (!canConvert)
                {
                    cMsg = "Invalid number";
                    bIsErr = true;
                }
                else if (val <= 0)
                {
                    cMsg = "Invalid Quantity";
                    bIsErr = true;
                }

            }
            if (!bIsErr)
            {
                if (!canConvert)
                {
                    cMsg = "Invalid amount values";
                    bIsErr = true;
                }
                else
                {
                    val = Convert.ToInt16(ddlqty.SelectedValue);
                    // vat_sales stays 0 in this method, so vat_amt is 0 and the line total is
                    // price times quantity, e.g. 150.00 x 3 = 450.00.
                    vat_amt = vatable_rate * val * vat_sales;
                    amt = vatable_rate * val - vat_amt;

                    DataRow dr = null;
                    // Appending to the Session table keeps earlier lines in the list; autoid fills
                    // itself from the column's seed.
                    dr = dtItems.NewRow();
                    dr["itmcod"] = ddlItem.SelectedValue;
                    dr["partic"] = ddlItem.SelectedItem.Text.ToString().Trim();
                    dr["selpri"] = vatable_rate;
                    dr["qty"] = val;
                    dr["totpri"] = amt;

                    dtItems.Rows.Add(dr);

                    // Rebinding fires GridView1_RowDataBound, which recomputes the footer and
                    // total labels from every row.
                    gv_itemlist.DataSource = dtItems;
                    gv_itemlist.DataBind();

                    ddlItem.Focus();
                    // Resets the inputs to the placeholder item, a zero price and quantity 0,
                    // ready for the next line.
                    ddlItem.SelectedIndex = 0;
                    txtItemPrice.Text = "0";
                    txtPPVProducts.Text = "0";
                    ddlqty.SelectedValue = "0";


                }
            }
            lblMsg.Text = cMsg;
        }
        private decimal GetItemPrice(string itmcod)
        {
            // Returns 0 when the code has no row; with duplicate codes the last row read wins.
            decimal nPrice = 0;
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string sqlselect = "SELECT selpri1 FROM i_items WHERE itmcod=@itmcod";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                cn.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        nPrice = Convert.ToDecimal(dr["selpri1"]);
                    }
                }
                cmd.Dispose();
            }
            return nPrice;
        }
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // Counts the rows bound in the grid, so an empty list only shows the message and never
            // touches the database.
            if (gv_itemlist.Rows.Count > 0)
            {
                SaveItemsOrders();
            }
            else
            {
                cMsg = "No Items to Save!";
            }
            lblMsg.Text = cMsg;
        }
        protected void SaveItemsOrders()
        {
            string cItmCOd = "";
            string cpartic = "";
            int nReqQty = 0;
            decimal nPPrice = 0;
            decimal nNetAmt = 0;

            //vars
            int nTranType = 800;

            string cxRemarks = "PRODUCT ORDER";
            // The ordering member's id is taken from the session again, not from txtprimaryid.
            string cOrderIdNo = WebClass1.GetSessionIDNo(WebClass1.GetSessionCID());
            int i = 0;
            int cnt = gv_itemlist.Rows.Count;
            // One INSERT per grid row, each on its own connection; i advances only after that
            // row's insert returns.
            while (i < cnt)
            {
                // Values come from the rendered cell text, so the grid's columns must be: cell 1
                // item code, 2 description, 3 price, 4 quantity, 5 line total; the price and total
                // text must be something Convert.ToDecimal can parse.
                cItmCOd = gv_itemlist.Rows[i].Cells[1].Text;
                cpartic = gv_itemlist.Rows[i].Cells[2].Text;
                nPPrice = Convert.ToDecimal(gv_itemlist.Rows[i].Cells[3].Text);
                nReqQty = Convert.ToInt16(gv_itemlist.Rows[i].Cells[4].Text);
                nNetAmt = Convert.ToDecimal(gv_itemlist.Rows[i].Cells[5].Text);

                try
                {

                    using (SqlConnection cn = new SqlConnection(cnString))
                    {
                        string sqlinsert = "INSERT INTO member_i_order (idno, refno, svrdate, dateorder, trantype, itmcod, selpri, req_qty, rcv_qty, del_qty, pen_qty, netamt, usrname, source_areacod, destination_areacod) " +
                                           "VALUES (@idno, @refno, @svrdate, @dateorder, @trantype, @itmcod, @selpri, @req_qty, @rcv_qty, @del_qty, @pen_qty, @netamt, @usrname, @source_areacod, @destination_areacod)";

                        SqlCommand cmd = new SqlCommand(sqlinsert, cn);

                        cmd.Parameters.Add("@status", SqlDbType.SmallInt).Value = 0;
                        cmd.Parameters.Add("@idno", SqlDbType.Char).Value = cOrderIdNo.ToString().Trim();
                        cmd.Parameters.Add("@refno", SqlDbType.Char).Value = txtrefno.Text.ToString().Trim();
                        // Both dates come from dSvrDate as text and are converted to SmallDateTime
                        // by the parameter.
                        cmd.Parameters.Add("@svrdate", SqlDbType.SmallDateTime).Value = dSvrDate.ToString();
                        cmd.Parameters.Add("@dateorder", SqlDbType.SmallDateTime).Value = dSvrDate.ToString();

                        cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = cItmCOd;
                        cmd.Parameters.Add("@partic", SqlDbType.VarChar).Value = cpartic;
                        cmd.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = nTranType;
                        cmd.Parameters.Add("@selpri", SqlDbType.Decimal).Value = nPPrice;
                        cmd.Parameters.Add("@req_qty", SqlDbType.SmallInt).Value = nReqQty;
                        cmd.Parameters.Add("@rcv_qty", SqlDbType.SmallInt).Value = 0;
                        cmd.Parameters.Add("@del_qty", SqlDbType.SmallInt).Value = 0;
                        // The pending quantity is the requested count negated as text, e.g. 5 is
                        // sent as -5; the received and delivered counts start at 0.
                        cmd.Parameters.Add("@pen_qty", SqlDbType.SmallInt).Value = "-" + nReqQty;

                        cmd.Parameters.Add("@netamt", SqlDbType.Decimal).Value = nNetAmt;
                        cmd.Parameters.Add("@usrname", SqlDbType.Char).Value = "";
                        cmd.Parameters.Add("@source_areacod", SqlDbType.Char).Value = "";
                        // The destination is the branch code picked on the first view.
                        cmd.Parameters.Add("@destination_areacod", SqlDbType.Char).Value = ddlocation.SelectedValue;

                        try
                        {
                            cn.Open();
                            cmd.ExecuteNonQuery();
                        }
                        finally
                        {
                            cmd.Dispose();
                            cn.Close();
                        }
                    }
                    i++;
                }
                finally
                {
                    // Runs after each row's attempt; it locks the branch, submit, item list and
                    // back controls and enables New Transaction, so the same list cannot be
                    // submitted again from this view.
                    cMsg = "Order Successfully Transacted!";
                    ddlocation.Enabled = false;
                    btnSubmit.Enabled = false;
                    pnl_main.Enabled = true;
                    pnl_item_list.Enabled = false;
                    btnnewtrans.Enabled = true;

                    btnvv4.Enabled = false;
                }
            }

            lblMsg.Text = cMsg;
        }

        protected void ddlocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking a branch fills both the detail labels on the first view and the branch
            // labels on the summary view.
            GetBranchDetails(ddlocation.SelectedValue);
        }

        /// <summary>
        /// Reads the active wa_groups row for the selected branch and copies its fields to the
        /// labels on view 0 and view 2; if no active row matches, the fields keep their empty
        /// defaults and the labels are cleared.
        /// </summary>
        protected void GetBranchDetails(string areacode)
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                string sqlselect = "SELECT * FROM wa_groups WHERE areacode=@areacode and stat=1";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cmd.Parameters.Add("@areacode", SqlDbType.Char).Value = ddlocation.SelectedValue;
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    while (dr.Read())
                    {
                        cFullname = dr["owner"].ToString().Trim();
                        cAreacod = dr["areacode"].ToString().Trim();
                        cCountry = dr["country"].ToString().Trim();
                        cProvince = dr["province"].ToString().Trim();
                        cCity = dr["city"].ToString().Trim();
                        cZipCode = dr["zipcode"].ToString().Trim();
                        cAreaName = dr["areaname"].ToString().Trim();
                        cHubAddress = dr["title1"].ToString().Trim();
                        cHubEmail = dr["email"].ToString().Trim();
                        cHubContactNo = dr["conno"].ToString().Trim();
                    }
                }
                finally
                {
                    cmd.Dispose();
                    dr.Dispose();
                    cn.Close();
                }
            }
            lblcountry.Text = cCountry;
            lblprovince.Text = cProvince;
            lblcity.Text = cCity;
            lblbrgy.Text = cBrgy;
            lbladdress.Text = cHubAddress;
            lblemail.Text = cHubEmail;
            lblconno.Text = cHubContactNo;

            // The branch name comes from the dropdown text, already upper-cased by LoadBranch.
            lblcBranch.Text = ddlocation.SelectedItem.Text;
            lblcCountry.Text = cCountry;
            lblcProvince.Text = cProvince;
            lblcCity.Text = cCity;
            lblcBrgy.Text = cBrgy;
            lblcAddress.Text = cHubAddress;
            lblcEmail.Text = cHubEmail;
            lblcContactNo.Text = cHubContactNo;
        }
        protected void GetAccountInformation(String idno)
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Rows come back in autoid order, so when an id has several the last row's name is
                // shown.
                string sqlselect = "SELECT fname,sname,mname,recip FROM member_h WHERE idno=@idno ORDER BY autoid";
                SqlCommand cmd = new SqlCommand(sqlselect, cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno.ToString().Trim();
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                {
                    try
                    {
                        // An unknown id leaves lblcSoldTo unchanged and shows the message; a match
                        // clears any earlier message.
                        if (!dr.HasRows)
                        {
                            cMsg = "Invalid Primaryid ID Details!";
                        }
                        if (dr.HasRows)
                        {
                            cMsg = "";
                            while (dr.Read())
                            {
                                // The name is assembled as first, middle, then surname, each
                                // trimmed; an empty middle name leaves a double space.
                                lblcSoldTo.Text = dr["fname"].ToString().Trim() + " " + dr["mname"].ToString().Trim() + " " + dr["sname"].ToString().Trim();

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
            }
            lblMsg.Text = cMsg;
        }
        protected void btnvv2_Click(object sender, EventArgs e)
        {
            // The placeholder keeps the user on the branch view with an empty message; any real
            // branch moves on to the item view.
            if (ddlocation.SelectedValue == "NONE")
            {
                cMsg = "";
            }
            else
            {
                MultiView.ActiveViewIndex = 1;
            }
            lblMsg.Text = cMsg;
        }
        protected void btnvv3_Click(object sender, EventArgs e)
        {
            bool iserr = false;
            // With no items the user stays on the item view with a prompt; otherwise the summary
            // view is built.
            if (gv_itemlist.Rows.Count <= 0)
            {
                iserr = true;
                ddlItem.Focus();
                cMsg = "Please Select Product to Purchase...";
            }
            else if (txtrefno.Text != null && !iserr || txtrefno.Text.Length >= 8 && !iserr)
            {
                cMsg = "";
                iserr = false;

                // The sold-to name is reloaded through WebClass1 here, replacing the one set on
                // first load.
                lblcSoldTo.Text = WebClass1.GetMemberName(txtprimaryid.Text.ToString().Trim());

                // Clearing the summary grid first means it shows only the rows gathered below.
                this.gv_order_summary.DataSource = null;
                this.gv_order_summary.DataBind();

                // GetData must run before BindSecondaryGrid, because it stores the table in
                // ViewState that the bind then reads.
                GetData();
                BindSecondaryGrid();

                MultiView.ActiveViewIndex = 2;
            }
            lblMsg.Text = cMsg;
        }

        protected void GridView1_RowCommand(Object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Select")
            {
                // The argument is the row position, which matches the view's position because the
                // grid binds the whole table in order; deleting a row still in the Added state
                // removes it from the Session table, so later rebinds do not bring it back.
                int val = Convert.ToInt16(e.CommandArgument.ToString());
                DataView dv = new DataView(dtItems);
                dv.Delete(val);
                this.gv_itemlist.DataSource = dv;
                this.gv_itemlist.DataBind();
            }
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row adds its line total; e.g. lines of 450.00 and 150.00 give 600.00.
                nTotAmt += Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "totpri"));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Footer cell 5 gets the grid's sum, and the gross and total labels on the summary
                // view get the same figure.
                e.Row.Cells[5].Text = String.Format("{0:N}", nTotAmt);
                e.Row.Cells[5].Font.Bold = true;
                e.Row.Cells[5].HorizontalAlign = HorizontalAlign.Right;

                lblgrossamt.Text = String.Format("{0:N}", nTotAmt);
                lbltotal.Text = String.Format("{0:N}", nTotAmt);
            }
        }

        /// <summary>
        /// Returns to the branch view; the item list stays in Session.
        /// </summary>
        protected void btnback_Click(object sender, EventArgs e)
        {
            MultiView.ActiveViewIndex = 0;
        }

        protected void btnvv4_Click(object sender, EventArgs e)
        {
            // Goes back from the summary view to the item view.
            MultiView.ActiveViewIndex = 1;
        }

        protected void btnnewtrans_Click(object sender, EventArgs e)
        {
            // Loads order_product.aspx; this page's Session list is only reset when this page next
            // loads fresh.
            Response.Redirect("order_product.aspx");
        }

        /// <summary>
        /// Copies every row in gv_itemlist into a new summary table and stores it in ViewState
        /// under SelectedRecords, where BindSecondaryGrid reads it in this or a later request.
        /// </summary>
        private void GetData()
        {
            DataTable dtItemSummary = CreateItemSummaryTable();
            for (int i = 0; i < gv_itemlist.Rows.Count; i++)
            {
                dtItemSummary = AddRow(gv_itemlist.Rows[i], dtItemSummary);

            }
            this.ViewState["SelectedRecords"] = dtItemSummary;
        }

        /// <summary>
        /// Builds the empty item table with a read-only autoid numbered from 1, plus the item
        /// columns that btnAddItem_Click fills.
        /// </summary>
        protected void CreateItemsDataTable()
        {
            dtItems = new DataTable();

            //create master table
            DataColumn autoid = new DataColumn("autoid", typeof(Int16));
            autoid.AutoIncrement = true;
            autoid.AutoIncrementSeed = 1;
            autoid.ReadOnly = true;
            dtItems.Columns.Add(autoid);

            dtItems.Columns.Add("itmcod", typeof(string));
            dtItems.Columns.Add("partic", typeof(string));
            dtItems.Columns.Add("selpri", typeof(decimal));
            dtItems.Columns.Add("qty", typeof(Int16));
            dtItems.Columns.Add("totpri", typeof(decimal));
        }

        /// <summary>
        /// Appends one row built from a grid row's cell text, using the same cell positions as
        /// SaveItemsOrders; the strings are converted to each column's type on assignment, and
        /// AcceptChanges marks the row unchanged.
        /// </summary>
        private DataTable AddRow(GridViewRow gvRow, DataTable dtItemSummary)
        {
                dtItemSummary.Rows.Add();
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["itmcod"] = gvRow.Cells[1].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["partic"] = gvRow.Cells[2].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["selpri"] = gvRow.Cells[3].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["qty"] = gvRow.Cells[4].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["totpri"] = gvRow.Cells[5].Text;
                dtItemSummary.AcceptChanges();
            return dtItemSummary;
        }
        /// <summary>
        /// Reads the table GetData stored in ViewState and binds it to the summary grid.
        /// </summary>
        protected void BindSecondaryGrid()
        {
            DataTable dtItemSummary = (DataTable)this.ViewState["SelectedRecords"];
            this.gv_order_summary.DataSource = dtItemSummary;
            this.gv_order_summary.DataBind();
        }

        /// <summary>
        /// Builds the empty summary table with the same columns as the item table, but with a plain
        /// autoid that AddRow leaves unset.
        /// </summary>
        private DataTable CreateItemSummaryTable()
        {
            dtItemSummary = new DataTable();

            //create master table
            dtItemSummary.Columns.Add("autoid", typeof(Int16));
            dtItemSummary.Columns.Add("itmcod", typeof(string));
            dtItemSummary.Columns.Add("partic", typeof(string));
            dtItemSummary.Columns.Add("selpri", typeof(decimal));
            dtItemSummary.Columns.Add("qty", typeof(Int16));
            dtItemSummary.Columns.Add("totpri", typeof(decimal));

            dtItemSummary.AcceptChanges();
            return dtItemSummary;
        }
    }
}
