/*
 * Runs a three-step product ordering wizard for the member in the current session, using a
 * MultiView: step 0 picks a branch, step 1 builds a cart, and step 2 shows a summary and saves the
 * order. The cart is a DataTable kept in Session so it survives postbacks. The item grid is
 * rebound from that table after each add or delete. On submit, the rendered grid rows are read
 * back cell by cell and inserted one row at a time into member_i_order under the reference number
 * made on first load. Branch, item and account data come from wa_groups, i_items and member_h
 * through parameterized queries.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Data.SqlClient;

namespace Dashboard
{
    /// <summary>
    /// ASP.NET creates a new instance of this page for every request. Plain instance fields
    /// therefore start from their initializers on each postback, and only Session, ViewState and
    /// control state carry data between steps.
    /// </summary>
    public class order_product : System.Web.UI.Page
    {
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Taken when the page instance is built, so it holds the time of the current request.
        /// SaveItemsOrders writes it as both the server date and the order date.
        /// </summary>
        public DateTime dSvrDate = DateTime.Now;
        public string cMsg = "";
        public string cSessionCID = "";
        public string dDatefrom = DateTime.Now.ToShortDateString();
        public string dDateto = DateTime.Now.ToShortDateString();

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
        /// Error flag shared by the item handlers within one request. It resets to false on every
        /// postback because the page instance is new.
        /// </summary>
        public bool bIsErr = false;
        /// <summary>
        /// Running totals that GridView1_RowDataBound adds to as data rows bind. They start at zero
        /// on each request, so a full rebind yields fresh sums rather than adding to earlier ones.
        /// </summary>
        public int nOQTY = 0;
        public decimal nGrossAmt = 0;
        public decimal nDiscountedAmt = 0;
        public decimal nTotalDiscount = 0;
        public decimal nTotAmt = 0;
        /// <summary>
        /// Cart table stored in Session under a page-specific key. Every access reads or writes the
        /// session entry. Until CreateItemsDataTable has run in this session, reads return null.
        /// </summary>
        DataTable dtItems { get { return (DataTable)Session["order_product.dtItems"]; } set { Session["order_product.dtItems"] = value; } }
        /// <summary>
        /// Set by CreateItemSummaryTable and then filled through AddRow. The filled table is kept
        /// in ViewState, not in this field.
        /// </summary>
        DataTable dtItemSummary;

        protected ScriptManager ScriptManager1;
        protected Panel pnl_header;
        protected Label lblMsg;
        protected Panel pnl_main;
        protected MultiView MultiView;
        protected View vv1;
        protected UpdatePanel UpdatePanel0;
        protected DropDownList ddlocation;
        protected Label lblemail;
        protected Label lblconno;
        protected Label lblcountry;
        protected Label lblprovince;
        protected Label lblcity;
        protected Label lblbrgy;
        protected Label lbladdress;
        protected Button btnvv2;
        protected View vv2;
        protected UpdatePanel UpdatePanel1;
        protected Label txtrefno;
        protected DropDownList ddlItem;
        protected TextBox txtSelPri;
        protected TextBox txtItemPrice;
        protected DropDownList ddlqty;
        protected Button btnAddItem;
        protected Label lblcname;
        protected Label lblcnamesub;
        protected Panel pnl_item_list;
        protected GridView gv_itemlist;
        protected Panel pnl_payment;
        protected Button btnvv3;
        protected Button btnback;
        protected View vv3;
        protected UpdatePanel UpdatePanel2;
        protected Label lblcrefno;
        protected Label lblcIDNumber;
        protected Label lblcSoldTo;
        protected GridView gv_order_summary;
        protected Label label3;
        protected Label lblgrossamt;
        protected Label label2;
        protected Label lbltotdisc;
        protected Label label1;
        protected Label lbltotal;
        protected Label lblcBranch;
        protected Label lblcEmail;
        protected Label lblcContactNo;
        protected Label lblcCountry;
        protected Label lblcProvince;
        protected Label lblcCity;
        protected Label lblcBrgy;
        protected Label lblcAddress;
        protected Button btnSubmit;
        protected Button btnnewtrans;
        protected Button btnvv4;
        protected Panel pnl_footer;
        protected TextBox txtprimaryid;

        /// <summary>
        /// First-load setup only; postbacks keep control state and the session cart.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The order matters. txtprimaryid must be filled before GetAccountInformation and the
            // discount lookups read it. The reference number is fixed here once per wizard run.
            // CreateItemsDataTable replaces any cart left in the session by an earlier visit.
            if (!Page.IsPostBack)
            {
                cSessionCID = WebClass1.GetSessionCID();
                cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);
                MultiView.ActiveViewIndex = 0;
                txtprimaryid.Text = cPrimaryID.ToString().Trim();
                LoadItemList();
                GetAccountInformation(txtprimaryid.Text.ToString().Trim());
                LoadBranch();
                txtrefno.Text = WebClass1.GetTransactionID(22);
                lblcrefno.Text = txtrefno.Text.ToString().Trim();
                CreateItemsDataTable();
                PopulateQty();
            }
        }
        /// <summary>
        /// Fills the quantity list with 0 through 1000, which is 1001 entries with 0 first.
        /// btnAddItem rejects 0, and it resets the list to "0" after each add, so that entry must
        /// exist.
        /// </summary>
        protected void PopulateQty()
        {
            ddlqty.Items.Clear();
            for (int i = 0; i < 1001; i++)
            {
                ListItem ddl = new ListItem();
                ddl.Text = i.ToString();
                ddl.Value = i.ToString();
                ddlqty.Items.Add(ddl);
            }
        }

        /// <summary>
        /// Fills the branch list with active groups, sorted by name and shown in upper case, with
        /// each area code as the value.
        /// </summary>
        protected void LoadBranch()
        {
            ddlocation.Items.Clear();
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd =new SqlCommand("SELECT areacode,areaname FROM wa_groups WHERE stat=1 ORDER BY areaname",cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    ListItem ddl = new ListItem();
                    ddl.Text = "Select Branch";
                    // The "NONE" value marks the placeholder entry. btnvv2_Click checks for it
                    // before leaving step 0.
                    ddl.Value = "NONE";
                    ddlocation.Items.Add(ddl);
                    while (dr.Read())
                    {
                        ListItem ddl1 = new ListItem();
                        ddl1.Text = dr["areaname"].ToString().Trim().ToUpper();
                        ddl1.Value = dr["areacode"].ToString();
                        ddlocation.Items.Add(ddl1);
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
        /// <summary>
        /// Fills the item list with active items, sorted by description, with each item code as the
        /// value.
        /// </summary>
        protected void LoadItemList()
        {
            ddlItem.Items.Clear();
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT itmcod, partic FROM i_items WHERE stat = '1' ORDER BY partic", cn);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // The "Select Item" placeholder is added only when at least one item exists. With
                // no items the list stays empty, and the SelectedIndex > 0 checks elsewhere still
                // block adding.
                if (dr.HasRows)
                {
                    ListItem ddl = new ListItem();
                    ddl.Text = "Select Item";
                    ddl.Value = "NON";
                    ddlItem.Items.Add(ddl);
                    while (dr.Read())
                    {
                        ListItem ddl1 = new ListItem();
                        ddl1.Text = dr["partic"].ToString();
                        ddl1.Value = dr["itmcod"].ToString();
                        ddlItem.Items.Add(ddl1);
                    }
                }
                cmd.Dispose();
                dr.Dispose();
                cn.Close();
            }
        }
        /// <summary>
        /// Shows the list price and the member price for the chosen item. Index 0 is the
        /// placeholder, so it disables the add button and skips the lookup.
        /// </summary>
        protected void ddlItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            decimal selpri = 0;
            decimal disc = 0;
            decimal discounted_amt = 0;
            btnAddItem.Enabled = ddlItem.SelectedIndex > 0 ? true : false;

            if (ddlItem.SelectedIndex<=0)
            {
                cMsg = "Invalid Item";
                bIsErr = true;
            }
            else
            {
                using (SqlConnection cn = new SqlConnection(cnString))
                {
                    string sql = "SELECT selpri1 FROM i_items WHERE itmcod=@itmcod";
                    SqlCommand cmd = new SqlCommand(sql, cn);
                    cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = ddlItem.SelectedValue;
                    cn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    // If several rows match, the last one read wins. If no row matches, selpri
                    // stays 0 and both price boxes show 0.00.
                    while (dr.Read())
                    {
                        selpri = Convert.ToDecimal(dr["selpri1"]);
                    }
                    cmd.Dispose();
                    dr.Dispose();
                }
            }
            txtrefno.Text = txtrefno.Text;
            // Member price equals list price minus list price times the member's discount rate.
            // For example, a list price of 250 at a rate of 0.10 gives a discount of 25 and a
            // shown price of 225.00. When no item is chosen, selpri is 0 and both boxes show 0.00.
            disc = selpri * WebClass1.GetMemberDiscountRate(txtprimaryid.Text.ToString().Trim());
            discounted_amt = selpri - disc;
            // The "{0:N}" format gives two decimals with group separators in the current culture,
            // for example 1,250.00.
            txtSelPri.Text =string.Format("{0:N}", selpri);
            txtItemPrice.Text = string.Format("{0:N}", discounted_amt);
            ddlqty.Focus();
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Adds the chosen item and quantity to the session cart and rebinds the item grid. The
        /// prices are fetched again from the database rather than taken from the price text boxes.
        /// </summary>
        protected void btnAddItem_Click(object sender, EventArgs e)
        {
            int n = 0;
            // The list only holds "0" to "1000", so the parse normally succeeds. A failed parse
            // leaves n at 0.
            bool isNumeric = int.TryParse(ddlqty.SelectedValue, out n);
            decimal selpri = 0;
            decimal price = 0;
            if (ddlItem.SelectedIndex > 0)
            {
                // Same price rule as ddlItem_SelectedIndexChanged, but both values are rounded to
                // two places with midpoints away from zero. For example, list 150 at rate 0.05
                // gives 142.50, and a computed 99.995 becomes 100.00.
                decimal listPrice = GetItemSellingPrice(ddlItem.SelectedValue);
                decimal memberDisc = listPrice * WebClass1.GetMemberDiscountRate(txtprimaryid.Text.ToString().Trim());
                selpri = Math.Round(listPrice, 2, MidpointRounding.AwayFromZero);
                price = Math.Round(listPrice - memberDisc, 2, MidpointRounding.AwayFromZero);
            }
            decimal totpri = 0;
            decimal disc = 0;
            decimal discounted_amt = 0;

            // Checks run in order, and the first failure sets the message. An invalid item stops
            // the quantity checks, and a quantity of 0 gives "Invalid Quantity".
            if (ddlItem.SelectedIndex <= 0)
            {
                cMsg = "Invalid Item";
                bIsErr = true;
            }
            if (!bIsErr)
            {
                if (!isNumeric)
                {
                    cMsg = "Invalid number";
                    bIsErr = true;
                }
                else if (n <= 0)
                {
                    cMsg = "Invalid Quantity";
                    bIsErr = true;
                }
            }
            // A row is added only when no earlier check set bIsErr.
            if (!bIsErr)
            {
                if (!isNumeric)
                {
                    cMsg = "Invalid amount values";
                    bIsErr = true;
                }
                else
                {
                    // Safe for Int16, since the quantity list tops out at 1000.
                    n = Convert.ToInt16(ddlqty.SelectedValue);
                    disc = price * n * discounted_amt;
                    totpri = (price * n)-disc;
                    DataRow dr = null;
                    // The cart row takes its autoid from the column's auto-increment. The
                    // discounted column holds the rounded member unit price.
                    dr = dtItems.NewRow();
                    dr["itmcod"] = ddlItem.SelectedValue;
                    dr["partic"] = ddlItem.SelectedItem.Text.ToString().Trim();
                    dr["selpri"] = selpri;
                    dr["discounted"] = price;
                    dr["qty"] = n;
                    dr["totpri"] = totpri;
                    dtItems.Rows.Add(dr);
                    gv_itemlist.DataSource=dtItems;
                    gv_itemlist.DataBind();
                    ddlItem.Focus();
                    // After a successful add, the item and quantity reset to their first entries,
                    // so the next add needs a fresh choice.
                    ddlItem.SelectedIndex = 0;
                    txtItemPrice.Text = "0";
                    ddlqty.SelectedValue = "0";
                }
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Returns selpri1 for one item code, or 0 when no row matches. If several rows match, the
        /// last one read wins.
        /// </summary>
        private decimal GetItemSellingPrice(string itmcod)
        {
            decimal selpri = 0;
            using (SqlConnection cn = new SqlConnection(cnString))
            using (SqlCommand cmd = new SqlCommand("SELECT selpri1 FROM i_items WHERE itmcod=@itmcod", cn))
            {
                cmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                cn.Open();
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    while (dr.Read())
                    {
                        selpri = Convert.ToDecimal(dr["selpri1"]);
                    }
                }
            }
            return selpri;
        }
        /// <summary>
        /// Saves only when the item grid has rendered rows, because SaveItemsOrders reads the grid
        /// rather than dtItems.
        /// </summary>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            if (gv_itemlist.Rows.Count > 0) { SaveItemsOrders(); }
            else { cMsg = "No Items to Save!"; }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Inserts one member_i_order row for each rendered grid row, using the current reference
        /// number, member ID and chosen branch. Each row opens and closes its own connection, so
        /// rows written before a failure stay in the table.
        /// </summary>
        protected void SaveItemsOrders()
        {

            string itmcod = "";
            string s_partic = "";
            int qty = 0;
            decimal selpri = 0;
            decimal price = 0;
            decimal netpri = 0;
            decimal totpri = 0;
            int nTransType = 800;
            int i = 0;
            // The count is taken from the grid as rendered, so rows deleted through
            // GridView1_RowCommand and then rebound are not included.
            int rows = gv_itemlist.Rows.Count;
            int n = 0;
            string message = null;

            while (i < rows)
            {
                // Cells are read by position 1 to 6, with cell 0 skipped. The grid's column order
                // must match these positions and the matching ones in AddRow.
                itmcod = gv_itemlist.Rows[i].Cells[1].Text;
                s_partic = gv_itemlist.Rows[i].Cells[2].Text;
                price = Convert.ToDecimal(gv_itemlist.Rows[i].Cells[3].Text);
                selpri = Convert.ToDecimal(gv_itemlist.Rows[i].Cells[4].Text);
                qty = Convert.ToInt16(gv_itemlist.Rows[i].Cells[5].Text);
                totpri = Convert.ToDecimal(gv_itemlist.Rows[i].Cells[6].Text);
                // The discount column gets the difference between cell 3 and cell 4 times the
                // quantity. For example, 100 and 90 with a quantity of 2 give 20.
                netpri = (price - selpri) * qty;
                try
                {
                    // If an insert throws, i is not incremented, the finally block below runs, and
                    // then the exception leaves the loop.
                    using (SqlConnection cn = new SqlConnection(cnString))
                    {
                        string sql = "INSERT INTO member_i_order (" +
                            "idno, " +
                            "refno, " +
                            "svrdate, " +
                            "dateorder, " +
                            "trantype, " +
                            "itmcod, " +
                            "selpri, " +
                            "price, " +
                            "discount, " +
                            "req_qty, " +
                            "rcv_qty, " +
                            "del_qty, " +
                            "pen_qty, " +
                            "netamt, " +
                            "usrname, " +
                            "source_areacod, " +
                            "destination_areacod, " +
                            "areacode" +
                            ") VALUES (" +
                            "@idno, " +
                            "@refno, " +
                            "@svrdate, " +
                            "@dateorder, " +
                            "@trantype, " +
                            "@itmcod, " +
                            "@selpri, " +
                            "@price, " +
                            "@discount, " +
                            "@req_qty, " +
                            "@rcv_qty, " +
                            "@del_qty, " +
                            "@pen_qty, " +
                            "@netamt, " +
                            "@usrname, " +
                            "@source_areacod, " +
                            "@destination_areacod, " +
                            "@areacode" +
                                ")";

                        SqlCommand cmd1 = new SqlCommand(sql, cn);
                        cmd1.Parameters.Add("@status", SqlDbType.SmallInt).Value = 0;
                        cmd1.Parameters.Add("@idno", SqlDbType.Char).Value = txtprimaryid.Text.ToString().Trim();
                        cmd1.Parameters.Add("@refno", SqlDbType.Char).Value = txtrefno.Text.ToString().Trim();
                        cmd1.Parameters.Add("@svrdate", SqlDbType.SmallDateTime).Value = dSvrDate.ToString();
                        cmd1.Parameters.Add("@dateorder", SqlDbType.SmallDateTime).Value = dSvrDate.ToString();
                        cmd1.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                        cmd1.Parameters.Add("@partic", SqlDbType.VarChar).Value = s_partic;
                        cmd1.Parameters.Add("@trantype", SqlDbType.SmallInt).Value = nTransType;
                        cmd1.Parameters.Add("@selpri", SqlDbType.Decimal).Value = selpri;
                        cmd1.Parameters.Add("@price", SqlDbType.Decimal).Value = price;
                        cmd1.Parameters.Add("@discount", SqlDbType.Decimal).Value = netpri;
                        cmd1.Parameters.Add("@req_qty", SqlDbType.SmallInt).Value = qty;
                        cmd1.Parameters.Add("@rcv_qty", SqlDbType.SmallInt).Value = 0;
                        cmd1.Parameters.Add("@del_qty", SqlDbType.SmallInt).Value = 0;
                        cmd1.Parameters.Add("@pen_qty", SqlDbType.SmallInt).Value = "-" + qty;
                        cmd1.Parameters.Add("@netamt", SqlDbType.Decimal).Value = totpri;
                        cmd1.Parameters.Add("@usrname", SqlDbType.Char).Value = "";
                        cmd1.Parameters.Add("@source_areacod", SqlDbType.Char).Value = "";
                        // The chosen branch code is written both as the destination and as the
                        // row's area code.
                        cmd1.Parameters.Add("@destination_areacod", SqlDbType.Char).Value = ddlocation.SelectedValue;
                        cmd1.Parameters.Add("@areacode", SqlDbType.Char).Value = ddlocation.SelectedValue;
                        // The command and connection are released whether the insert succeeds or
                        // throws.
                        try
                        {
                            cn.Open();
                            n = cmd1.ExecuteNonQuery();
                        }
                        finally
                        {
                            cmd1.Dispose();
                            cn.Close();
                        }
                    }
                    i++;
                }
                finally
                {
                    // Runs after every row. It locks the step-2 controls and enables the
                    // new-transaction button, so the same order cannot be submitted again from
                    // this page.
                    cMsg = "Order Successfully Transacted!";
                    ddlocation.Enabled = false;
                    btnSubmit.Enabled = false;
                    pnl_main.Enabled = true;
                    pnl_item_list.Enabled = false;
                    btnnewtrans.Enabled = true;
                    btnvv4.Enabled = false;
                    // i equals rows only after the last row's increment. The SMS call therefore
                    // happens once, after the final insert, and only when that insert reported
                    // affected rows.
                    if (n>0 && i == rows)
                    {
                        message = SMS_Controller.CreateMessage("SMS", "SendSMS", "VELRARO", txtrefno.Text.ToString().Trim(), txtprimaryid.Text.ToString().Trim(), 4);
                    }
                }
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Refreshes the branch details whenever a branch is chosen, including the placeholder.
        /// </summary>
        protected void ddlocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            GetBranchDetails(ddlocation.SelectedValue);
        }

        /// <summary>
        /// Loads one active branch and copies its details into both the step-0 labels and the
        /// step-2 confirmation labels. The query is bound to ddlocation.SelectedValue.
        /// </summary>
        protected void GetBranchDetails(string areacode)
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM wa_groups WHERE areacode=@areacode and stat=1", cn);
                cmd.Parameters.Add("@areacode", SqlDbType.Char).Value = ddlocation.SelectedValue;
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    // When the placeholder "NONE" is chosen, no row is returned. The fields keep
                    // their empty initial values, so the labels are cleared.
                    while (dr.Read())
                    {
                        cFullname = dr["owner"].ToString().Trim();
                        cAreacod = dr["areacode"].ToString().Trim();
                        cCountry = dr["country"].ToString().Trim();
                        cProvince = dr["province"].ToString().Trim();
                        cCity = dr["city"].ToString().Trim();
                        cBrgy = dr["brgy"].ToString().Trim();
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
            lbladdress.Text= cHubAddress;
            lblemail.Text = cHubEmail;
            lblconno.Text = cHubContactNo;

            // Shows the upper-cased display name from the dropdown, not the areaname column read
            // above.
            lblcBranch.Text = ddlocation.SelectedItem.Text;
            lblcCountry.Text = cCountry;
            lblcProvince.Text = cProvince;
            lblcCity.Text = cCity;
            lblcBrgy.Text = cBrgy;
            lblcAddress.Text = cHubAddress;
            lblcEmail.Text = cHubEmail;
            lblcContactNo.Text = cHubContactNo;
        }
        /// <summary>
        /// Checks that the member ID exists in member_h and shows the member's name. When the ID is
        /// unknown, it shows an error message.
        /// </summary>
        protected void GetAccountInformation(string idno)
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand("SELECT fname,sname,mname,recip " +
                    "FROM member_h " +
                    "WHERE idno=@idno " +
                    "ORDER BY autoid", cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno.ToString().Trim();
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (!dr.HasRows)
                    {
                        cMsg = "Invalid Primaryid ID Details!";
                    }
                    else
                    {
                        if (dr.HasRows)
                        {
                            cMsg = "";
                            // Rows are ordered by autoid, so when the ID matches several rows, the
                            // name from the last one stays on the label. The name is built as
                            // first, middle and surname, separated by spaces.
                            while (dr.Read())
                            {
                                lblcSoldTo.Text = dr["fname"].ToString().Trim() + " " + dr["mname"].ToString().Trim() + " " + dr["sname"].ToString().Trim();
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
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Moves from branch choice to item entry, but only after a real branch is chosen.
        /// </summary>
        protected void btnvv2_Click(object sender, EventArgs e)
        {
            // Keeps step 0 active and clears any message while the placeholder branch is chosen.
            if (ddlocation.SelectedValue=="NONE") { cMsg = ""; }
            else { MultiView.ActiveViewIndex = 1; }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Moves to the summary step. The item grid must have at least one rendered row.
        /// </summary>
        protected void btnvv3_Click(object sender, EventArgs e)
        {
            bool isErr = false;

            if (gv_itemlist.Rows.Count <= 0)
            {
                isErr = true;
                ddlItem.Focus();
                cMsg = "Please Select Product to Purchase...";
            }
            else if (txtrefno.Text != null & isErr == false || txtrefno.Text.Length >= 8 & isErr == false)
            {
                cMsg = "";
                isErr = false;
                // The summary grid is cleared and then rebound from a fresh snapshot of the item
                // grid, so it always reflects the current cart.
                lblcSoldTo.Text = WebClass1.GetMemberName(txtprimaryid.Text.ToString().Trim());
                gv_order_summary.DataSource = null;
                gv_order_summary.DataBind();
                GetData();
                BindSecondaryGrid();
                MultiView.ActiveViewIndex = 2;
            }
            lblMsg.Text = cMsg;
        }
        /// <summary>
        /// Removes a cart row. The command argument is the row's position in the grid, which
        /// matches the position in the unsorted DataView over dtItems.
        /// </summary>
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if ((e.CommandName == "Select"))
            {
                int index = Convert.ToInt16(e.CommandArgument);
                // Deleting through the view removes the row from the session table itself, so the
                // removal lasts across postbacks. Deleting through the view also keeps autoid
                // values unchanged.
                DataView dv = new DataView(dtItems);
                dv.Delete(index);
                gv_itemlist.DataSource = dv;
                gv_itemlist.DataBind();
            }
        }
        /// <summary>
        /// Adds up the quantity, gross amount, discounted amount and line totals as each data row
        /// binds. The sums are written in the footer, which binds after all data rows.
        /// </summary>
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Gross and discounted amounts are unit prices times quantity. The total uses the
                // stored line total as is.
                int nRowQty = Convert.ToInt32(DataBinder.Eval(e.Row.DataItem, "qty"));
                nOQTY = nOQTY + nRowQty;
                nGrossAmt = nGrossAmt + (Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "selpri")) * nRowQty);
                nDiscountedAmt = nDiscountedAmt + (Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "discounted")) * nRowQty);
                nTotAmt = nTotAmt + Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "totpri"));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                // Example: two rows with list prices 100 and 50 and member prices 90 and 45, each
                // with a quantity of 1, give gross 150.00, discount 15.00 and total 135.00.
                nTotalDiscount =nGrossAmt-nDiscountedAmt;
                e.Row.Cells[6].Text = string.Format("{0:N}",nTotAmt);
                e.Row.Cells[6].Font.Bold = true;
                e.Row.Cells[6].HorizontalAlign = HorizontalAlign.Right;
                lblgrossamt.Text = string.Format("{0:N}", nGrossAmt);
                lbltotdisc.Text = string.Format("{0:N}", nTotalDiscount);
                lbltotal.Text =  string.Format("{0:N}", nTotAmt);
            }
        }
        /// <summary>
        /// Returns to branch choice. The cart stays in the session.
        /// </summary>
        protected void btnback_Click(object sender, EventArgs e)
        {
            MultiView.ActiveViewIndex = 0;
        }

        /// <summary>
        /// Returns from the summary to item entry. It is disabled once an order is saved.
        /// </summary>
        protected void btnvv4_Click(object sender, EventArgs e)
        {
            MultiView.ActiveViewIndex = 1;

        }

        /// <summary>
        /// A redirect reloads the page as a fresh GET. Page_Load then issues a new reference number
        /// and an empty cart.
        /// </summary>
        protected void btnnewtrans_Click(object sender, EventArgs e)
        {
            Response.Redirect("order_product.aspx");
        }
        /// <summary>
        /// Copies the rendered item grid into a new summary table and stores it in ViewState under
        /// "SelectedRecords" for BindSecondaryGrid. The table is rebuilt on every call, so nothing
        /// from an earlier snapshot is kept.
        /// </summary>
        void GetData()
        {
            DataTable dt = CreateItemSummaryTable();
            for (int i = 0; i < gv_itemlist.Rows.Count; i++)
            {
                dt = AddRow(gv_itemlist.Rows[i], dt);
            }
            ViewState["SelectedRecords"] = dt;
        }

        /// <summary>
        /// Replaces the session cart with an empty table. It must run before btnAddItem_Click or
        /// GridView1_RowCommand touch dtItems.
        /// </summary>
        protected void CreateItemsDataTable()
        {
            dtItems = new DataTable();
            // A read-only auto-increment key that starts at 1, so each added row gets the next
            // number without code setting it.
            DataColumn dCol = new DataColumn("autoid", typeof(Int16));
            dCol.AutoIncrement = true;
            dCol.AutoIncrementSeed = 1;
            dCol.ReadOnly = true;
            dtItems.Columns.Add(dCol);
            dtItems.Columns.Add("itmcod", typeof(string));
            dtItems.Columns.Add("partic", typeof(string));
            dtItems.Columns.Add("selpri", typeof(decimal));
            dtItems.Columns.Add("discounted", typeof(decimal));
            // Int16 is enough, since quantities come from the 0 to 1000 list.
            dtItems.Columns.Add("qty", typeof(Int16));
            dtItems.Columns.Add("totpri", typeof(decimal));
        }

        /// <summary>
        /// Appends one summary row from a grid row's cells 1 to 6. The cell text is assigned to
        /// typed columns, so the DataTable converts it to decimal or Int16, and text that cannot be
        /// converted throws.
        /// </summary>
        private DataTable AddRow(GridViewRow gvRow, DataTable dtItemSummary)
        {
                // Adding with no values creates an empty row that the lines below fill in. autoid
                // is left unset here because this table has no auto-increment.
                dtItemSummary.Rows.Add();
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["itmcod"] = gvRow.Cells[1].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["partic"] = gvRow.Cells[2].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["selpri"] = gvRow.Cells[3].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["discounted"] = gvRow.Cells[4].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["qty"] = gvRow.Cells[5].Text;
                dtItemSummary.Rows[dtItemSummary.Rows.Count - 1]["totpri"] = gvRow.Cells[6].Text;
                // Marks the rows as unchanged before the table is stored in ViewState.
                dtItemSummary.AcceptChanges();
            return dtItemSummary;
        }

        /// <summary>
        /// Binds the summary grid from the snapshot that GetData stored. GetData must run first in
        /// the same request, or the source is null.
        /// </summary>
        protected void BindSecondaryGrid()
        {
            DataTable dtbl = (DataTable)ViewState["SelectedRecords"];
            gv_order_summary.DataSource = dtbl;
            gv_order_summary.DataBind();
        }

        /// <summary>
        /// Builds an empty summary table with the same column names as the cart, and assigns it to
        /// dtItemSummary. Here autoid is a plain column rather than an auto-increment key.
        /// </summary>
        private DataTable CreateItemSummaryTable()
        {
            dtItemSummary = new DataTable();
            dtItemSummary.Columns.Add("autoid", typeof(Int16));
            dtItemSummary.Columns.Add("itmcod", typeof(string));
            dtItemSummary.Columns.Add("partic", typeof(string));
            dtItemSummary.Columns.Add("selpri", typeof(decimal));
            dtItemSummary.Columns.Add("discounted", typeof(decimal));
            dtItemSummary.Columns.Add("qty", typeof(Int16));
            dtItemSummary.Columns.Add("totpri", typeof(decimal));
            dtItemSummary.AcceptChanges();
            return dtItemSummary;
        }
    }
}
