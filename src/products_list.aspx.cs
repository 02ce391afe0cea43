/*
 * Lets a logged-in member pick an item they hold and enter a quantity, then either mark it for
 * themselves or move it to another ID number. The choice is recorded as a negative-quantity row in
 * i_itemhist0. Page_Load loads the grid of held items once, Button1_Click picks a row and opens
 * the quantity view, btnSubmit_Click validates and opens the confirm view, and btnConfirm_Click
 * validates again before inserting. Validation recomputes available stock from the database
 * through GetItemAvailableQty. The handlers share cMsg and bIsErr, which start fresh on each
 * request, and the MultiView index chooses which step is shown.
 */
using Dashboard.Model;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class product_list : System.Web.UI.Page
    {
        /// <summary>
        /// Set by the validation steps. Once true it stays true for the rest of the request and
        /// stops both the move to the confirm view and the insert.
        /// </summary>
        public bool bIsErr;
        public string cnString = WebClass1.GetConnectionString();
        /// <summary>
        /// Message collected during a request and copied to lblMsg by the handlers at their end;
        /// the last assignment wins.
        /// </summary>
        public string cMsg = "";
        public string cSessionCID = "";
        public DateTime dSvrDate = DateTime.Now;

        protected void ValidateIDNumber()
        {
            // Checks the destination ID number entered for a transfer. When it is unknown,
            // submitting is disabled until a later check finds it.
            bool bValidateMemberID = WebClass1.IsIDNumberRegistered(txtDestinationIDNumber.Text);

            string memberName = "";

            if (!bValidateMemberID)
            {
                memberName = "";
                this.cMsg = "ID Number not found!";
                btnSubmit.Enabled = false;
                bIsErr = true;
            }
            else
            {
                btnSubmit.Enabled = true;
                memberName = WebClass1.GetMemberName(txtDestinationIDNumber.Text);
            }

            lblMemberName.Text = memberName;
            // Writes the message here as well, because the TextChanged handler calls only this
            // method and nothing else would show it.
            lblMsg.Text = this.cMsg;
        }

        protected void ValidateFields()
        {
            // Styles the message as an error up front, since every message this method can set is
            // an error.
            lblMsg.Attributes.Add("class", "alert-danger");

            // Recomputed from the database each time, so the label shows current stock even if it
            // changed since the item was picked.
            int availableQty = GetItemAvailableQty(txtIDNumber.Text, lblSeletecItemCode.Text);
            lblAvailableQty.Text = availableQty.ToString();
            int validateQty = 0;

            bool tryValidateQty = Int32.TryParse(txtQty.Text, out validateQty);

            // TryParse fails on empty, non-numeric or out-of-range text, and zero and negatives
            // are refused too. For example "abc" or "0" gives Invalid Qty, while "5" against 3
            // available gives the insufficient message.
            if (!tryValidateQty || validateQty <= 0)
            {
                this.cMsg = "Invalid Qty!";
                this.bIsErr = true;
            }
            else
            {
                if (availableQty < validateQty)
                {
                    this.cMsg = "Insuficient Quantity!";
                    this.bIsErr = true;
                }
            }

            // Runs only when the quantity checks passed.
            if (!bIsErr)
            {
                if (availableQty <= 0)
                {
                    this.cMsg = "Invalid available quantity!";
                    this.bIsErr = true;
                }
            }
        }

        /// <summary>
        /// Computes what is left for one ID number and item: the negated sum of i_itemhist2
        /// quantities plus the sum of negative i_itemhist0 quantities where that ID is the previous
        /// owner. For example, sums of -10 and -3 give 10 + (-3) = 7. Cancelled rows are excluded
        /// in both queries.
        /// </summary>
        private int GetItemAvailableQty(string idno, string itmcod)
        {
            int deductQty1 = 0;
            int deductQty2 = 0;
            int availableQty = 0;

            //--get item available quantity
            using (SqlConnection myCon = new SqlConnection(cnString))
            {
                SqlCommand myCmd = new SqlCommand("select SUM(qty) as qty from i_itemhist2 where idno=@idno and itmcod =@itmcod and iscancel=0",myCon);
                myCmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                myCmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                myCon.Open();
                var result = myCmd.ExecuteScalar();
                // SUM over no matching rows returns NULL, which arrives as DBNull, so this term
                // stays 0.
                if (result != System.DBNull.Value)
                {
                    deductQty1 = Convert.ToInt32(result) * -1;
                }
                myCmd.Dispose();
            }

            using (SqlConnection myCon = new SqlConnection(cnString))
            {
                // Only negative rows count here. These are the rows btnConfirm_Click inserts, so
                // each confirmed marking lowers the next result.
                SqlCommand myCmd = new SqlCommand("select SUM(qty) as qty from i_itemhist0 where prev_idno=@idno and itmcod =@itmcod and qty<0 and iscancel=0",myCon);
                myCmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                myCmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = itmcod;
                myCon.Open();
                var result = myCmd.ExecuteScalar();
                if (result != System.DBNull.Value)
                {
                    deductQty2 = Convert.ToInt32(result);
                }
                myCmd.Dispose();
            }

            availableQty = (deductQty1 + deductQty2);

            return availableQty;
        }

        /// <summary>
        /// Builds an in-memory table with one row per distinct item the member holds in
        /// i_itemhist2, ordered by item description, then binds it to GridView1.
        /// </summary>
        protected void LoadProducts(string idno)
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("autoid", typeof(Int16));
            dt.Columns.Add("itmcod", typeof(String));
            dt.Columns.Add("partic", typeof(String));
            dt.Columns.Add("qty", typeof(Int16));
            dt.Columns.Add("stat", typeof(bool));

            DataRow dr = null;

            string seleteditemcode = "";

            int autoid = 1;
            int itmQty = 0;

            using (SqlConnection myCon = new SqlConnection(cnString))
            {
                SqlCommand myCmd = new SqlCommand("select h.itmcod,i.partic from i_itemhist2 h, i_items i where h.idno=@idno and h.iscancel=0 and (h.itmcod=i.itmcod) group by h.itmcod,i.partic order by i.partic",myCon);
                myCmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                myCon.Open();
                SqlDataReader myReader = myCmd.ExecuteReader();

                while (myReader.Read())
                {
                    seleteditemcode = myReader["itmcod"].ToString().Trim();

                    // Called while the reader is still open. It opens its own connections, so two
                    // more queries run for each item.
                    itmQty = GetItemAvailableQty(idno, seleteditemcode);

                    dr = dt.NewRow();

                    // Numbers the rows 1, 2, 3 in reading order.
                    dr["autoid"] = autoid++;
                    dr["itmcod"] = seleteditemcode;
                    dr["partic"] = WebClass1.GetItemName(seleteditemcode);
                    dr["qty"] = itmQty;
                    // True only when some stock remains; zero or a negative result gives false.
                    dr["stat"] = itmQty > 0;

                    dt.Rows.Add(dr);
                }

                myCmd.Dispose();
                myReader.Close();
            }

            GridView1.DataSource = dt;
            GridView1.DataBind();
            dt.Dispose();
        }

        protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs only on the first request. Postbacks rely on the values already held in the
			// controls instead of reloading.
			if (!IsPostBack)
			{
                string cIDNo = "";
                string cSponsor = "";

                this.cSessionCID = WebClass1.GetSessionCID();

                cIDNo = WebClass1.GetSessionIDNo(this.cSessionCID);
                cSponsor = WebClass1.GetSessionIDNo(this.cSessionCID);

                // Hidden text box holding the member's ID number. Every later handler reads the ID
                // from here rather than from the session.
                txtIDNumber.Text = cIDNo.Trim();
                txtIDNumber.Visible = false;

                lblUserName.Text = WebClass1.GetWebUserAccount(txtIDNumber.Text);

                LoadProducts(txtIDNumber.Text);

                // The list is view 0. The page moves to view 1 after a row is picked, 2 after a
                // valid submit and 3 after a successful insert.
                MultiView1.ActiveViewIndex = 0;
                // The destination panel stays hidden until option 2 is chosen.
                Panel1.Visible = false;
            }
		}

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            MultiView1.ActiveViewIndex = 1;

            Button btn = (Button)sender;

            // The button sits inside a grid row, so its naming container is that row.
            GridViewRow row = (GridViewRow)btn.NamingContainer;

            // Takes the item code from the second cell, so the grid's column order must keep it
            // there.
            string itemcode = row.Cells[1].Text;

            lblSeletecItemCode.Text = itemcode;
            lblSelectedProductName.Text = WebClass1.GetItemName(itemcode);

            int availableQty = GetItemAvailableQty(txtIDNumber.Text, itemcode);

            lblAvailableQty.Text = availableQty.ToString();
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            ValidateFields();

            // Option 2 is the one that needs a destination ID number.
            if (ddlMarkingOptions.SelectedValue == "2")
            {
                if (txtDestinationIDNumber.Text.Trim().Length <= 0)
                {
                    cMsg = "Please enter destination ID Number!";
                    bIsErr = true;
                }
                else
                {
                    ValidateIDNumber();
                }
            }

            if (!bIsErr)
            {
                MultiView1.ActiveViewIndex = 2;
            }

            // Shown whether or not validation passed, so an empty cMsg clears an older message.
            lblMsg.Text = this.cMsg;
        }

        protected void ddlMarkingOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            Panel1.Visible = ddlMarkingOptions.SelectedValue == "2";
        }

        protected void txtDestinationIDNumber_TextChanged(object sender, EventArgs e)
        {
            ValidateIDNumber();
        }

        protected void btnConfirm_Click(object sender, EventArgs e)
        {
            lblMsg.Attributes.Add("class", "alert-danger");

            // Validates again at confirm time, because the quantity and stock can change between
            // Submit and Confirm.
            ValidateFields();

            if(!bIsErr)
            {
                //--insert marking
                int availableQty = Convert.ToInt32(lblAvailableQty.Text);
                // Parsing is only reached after ValidateFields has just accepted txtQty as a
                // positive whole number.
                int markQty = Convert.ToInt32(txtQty.Text);

                string cReferenceNo = WebClass1.CreateReferenceNumber(11);
                lblReferenceNo.Text = cReferenceNo;

                string cPrevIDNo = txtIDNumber.Text;

                string cNewIDNo = "";

                // Option 1 keeps the item with the same ID number; any other option sends it to
                // the destination ID.
                if (ddlMarkingOptions.SelectedValue == "1")
                {
                    cNewIDNo = cPrevIDNo;
                }
                else
                {
                    cNewIDNo = txtDestinationIDNumber.Text;
                }

                using (SqlConnection myCon = new SqlConnection(cnString))
                {
                    SqlCommand sqlCmd = new SqlCommand("insert into i_itemhist0 (refno,trandate,itmcod,qty,ptvalue,prev_idno,idno,item_statusid,status_desc,usrname)  values (@refno, @trandate, @itmcod, @qty, @ptvalue, @prev_idno, @idno, @item_statusid, @status_desc, @usrname)",myCon);

                    sqlCmd.Parameters.Add("@refno", SqlDbType.Char).Value = this.lblReferenceNo.Text;
                    sqlCmd.Parameters.Add("@trandate", SqlDbType.SmallDateTime).Value = this.dSvrDate;
                    sqlCmd.Parameters.Add("@itmcod", SqlDbType.Char).Value = this.lblSeletecItemCode.Text;
                    // Stored negative, for example 4 becomes -4. GetItemAvailableQty's second
                    // query sums these rows, so an available 7 drops to 3.
                    sqlCmd.Parameters.Add("@qty", SqlDbType.BigInt).Value = (markQty * -1);
                    sqlCmd.Parameters.Add("@ptvalue", SqlDbType.Decimal).Value = Model.WebClass2.GetProductPoints(this.lblSeletecItemCode.Text);
                    sqlCmd.Parameters.Add("@prev_idno", SqlDbType.Char).Value = txtIDNumber.Text;
                    sqlCmd.Parameters.Add("@idno", SqlDbType.Char).Value = cNewIDNo;
                    // The selected value is text and is converted to a small integer when the
                    // command runs, so option values must be numeric.
                    sqlCmd.Parameters.Add("@item_statusid", SqlDbType.SmallInt).Value = ddlMarkingOptions.SelectedValue;
                    sqlCmd.Parameters.Add("@status_desc", SqlDbType.VarChar).Value = ddlMarkingOptions.SelectedItem.Text;
                    sqlCmd.Parameters.Add("@usrname", SqlDbType.Char).Value = lblUserName.Text;
                    myCon.Open();

                    int result = sqlCmd.ExecuteNonQuery();

                    sqlCmd.Dispose();

                    // Moves to the done view only when the row was written.
                    if (result >0)
                    {
                         MultiView1.ActiveViewIndex = 3;
                    }    
                }
            }

            lblMsg.Text = this.cMsg;
        }

        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // Returns to quantity entry with the entered values still in place.
            MultiView1.ActiveViewIndex = 1;
        }

        protected void btnBack_Click(object sender, EventArgs e)
        {
            // A fresh request runs Page_Load's first-load branch, which rebuilds the list with
            // updated stock.
            Response.Redirect("~/products_list.aspx");
        }
    }
}
