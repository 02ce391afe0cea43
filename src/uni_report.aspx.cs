/*
 * Shows one account's group sales rows for a chosen period in a grid with a footer total. On first
 * load it takes the logged-in member's ID from the session, fills the account list with that
 * member's linked accounts and fills the period list with distinct date ranges from monthst.
 * Submit requires a real choice in both lists, reads the matching non-cancelled grpsales rows into
 * a DataTable and binds it. The row-bound handler sums the override column during that bind and
 * writes the total into the footer.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class uni_report : System.Web.UI.Page
    {
        /// <summary>
        /// Field initializers run for each page instance, so the server date and connection string
        /// are fetched on every request, postbacks included.
        /// </summary>
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";

        public string cSessionCID = "";
        public string cPrimaryID = "";
        public bool bIsErr;

        /// <summary>
        /// Starts at 0 on each request and is filled only while gv_unilevelhst binds, so the footer
        /// shows the total of the rows bound in that same pass.
        /// </summary>
        public decimal nTotalAmt;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                GetSessionID();

                // Relies on GetSessionID having just written the primary ID into txtprimaryid.
                DataTable dtx = WebClass1.GetMultipleAccounts(txtprimaryid.Text.ToString().Trim());
               
                // The "NON" placeholder is added only when accounts exist; with none, the list
                // stays empty.
                if (dtx.Rows.Count > 0)
                {
                    ListItem defSelect = new ListItem();
                    defSelect.Text = "Select account...";
                    defSelect.Value = "NON";
                    ddlaccounts.Items.Add(defSelect);
                }

                foreach (DataRow dr in dtx.Rows)
                {
                    ListItem oItem = new ListItem();
                    // Item text is "idno - NAME" with the name upper-cased, while the value is the
                    // bare idno later passed to GetGroupSalesDetails.
                    oItem.Text = dr["idno"].ToString() + " - " + dr["memname"].ToString().ToUpper();
                    oItem.Value = dr["idno"].ToString();
                    ddlaccounts.Items.Add(oItem);

                }

                dtx.Dispose();
                GetPeriodCovered();
            }
        }
        protected void GetSessionID()
        {
            cSessionCID = WebClass1.GetSessionCID();
            cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);
            txtprimaryid.Text = cPrimaryID.ToString().Trim();

        }

        protected void GetPeriodCovered()
        {
            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // GROUP BY yields each datefrom/dateto pair once, with the newest period first.
                SqlCommand cmd = new SqlCommand("select datefrom,dateto from monthst group by datefrom,dateto order by datefrom desc", cn);
                
                cn.Open();
                SqlDataReader sqlReader = cmd.ExecuteReader();

                if (sqlReader.HasRows)
                {
                    ListItem defSelect = new ListItem();
                    defSelect.Text = "Select coverage";
                    defSelect.Value = "NON";
                    ddlPeriodCovered.Items.Add(defSelect);

                    while (sqlReader.Read())
                    {

                        ListItem oItem = new ListItem();
                        oItem.Text = Convert.ToDateTime(sqlReader["datefrom"]).ToShortDateString() + " - " + Convert.ToDateTime(sqlReader["dateto"]).ToShortDateString();
                        // The value is datefrom as a short-date string in the current culture;
                        // GetGroupSalesDetails passes it to a SmallDateTime parameter, so it has
                        // to parse back as a date.
                        oItem.Value = Convert.ToDateTime(sqlReader["datefrom"]).ToShortDateString();
                        ddlPeriodCovered.Items.Add(oItem);

                    }
                }
                cmd.Dispose();
                sqlReader.Dispose();
            }
        }

        protected void ddlaccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only sets cMsg; nothing in this handler writes it to lblMsg.
        /// </summary>
        protected void ddlPeriodCovered_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddlaccounts.SelectedValue == "NON")
            {
                cMsg = "Invalid Account";
                return;
            }
            cMsg = "";
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // "NON" is the value of both placeholder items, so this rejects an account or period
            // that was not chosen.
            if (ddlaccounts.SelectedValue != "NON" && ddlPeriodCovered.SelectedValue != "NON")
            {
                cMsg = "";
                GetGroupSalesDetails(ddlaccounts.SelectedValue, ddlPeriodCovered.SelectedValue);
            }
            else
            {
                cMsg = "Invalid Account or Date Cover!";
            }
            // Written after the load, so "No Record Found!" set by GetGroupSalesDetails reaches
            // the label.
            lblMsg.Text = cMsg;
        }

        protected void GetGroupSalesDetails(string idno, string datefrom)
        {
            DataTable dtDetails = new DataTable();
            // autoid numbers rows from 1 as they are added; as an Int16 it can go up to 32767.
            DataColumn col1 = new DataColumn("autoid", typeof(System.Int16));
            col1.AutoIncrement = true;
            col1.AutoIncrementSeed = 1;
            dtDetails.Columns.Add(col1);
            dtDetails.Columns.Add("trandate", typeof(string));
            dtDetails.Columns.Add("levelno", typeof(Int16));
            dtDetails.Columns.Add("rollupno", typeof(Int16));
            dtDetails.Columns.Add("refno", typeof(string));
            dtDetails.Columns.Add("partic", typeof(string));
            dtDetails.Columns.Add("baseval", typeof(decimal));
            dtDetails.Columns.Add("qty", typeof(Int16));
            dtDetails.Columns.Add("comm_rate", typeof(decimal));
            dtDetails.Columns.Add("override", typeof(decimal));

            DataRow dRow = null;
          
            

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                // Ordered by levelno, so the grid lists the rows level by level.
                SqlCommand cmd = new SqlCommand("SELECT * FROM grpsales WHERE idno=@idno and datefrom=@datefrom and iscancel=0 order by levelno", cn);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                cmd.Parameters.Add("@datefrom", SqlDbType.SmallDateTime).Value = datefrom;
                
                cn.Open();

                SqlDataReader sqlReader = cmd.ExecuteReader();

                if (!sqlReader.HasRows)
                {
                    // The empty table is still bound below, so earlier results are cleared from
                    // the grid.
                    cMsg = "No Record Found!";
                }
                else
                {

                    cMsg = "";
                    while (sqlReader.Read())
                    {
                        dRow = dtDetails.NewRow();
                        dRow["trandate"]=sqlReader["svrdate"].ToString().Trim();
                        dRow["levelno"]= Convert.ToInt16(sqlReader["levelno"]);
                        dRow["rollupno"]=Convert.ToInt16(sqlReader["rollupno"]);
                        dRow["refno"]=sqlReader["refno"].ToString();
                        // Looks up the item name separately for each row.
                        dRow["partic"]=WebClass1.GetItemName(sqlReader["itmcod"].ToString());
                        dRow["baseval"] = Convert.ToDecimal(sqlReader["baseval"]);
                        dRow["qty"] = Convert.ToInt16(sqlReader["qty"]);
                        dRow["comm_rate"] = Convert.ToDecimal(sqlReader["comm_rate"]);
                        dRow["override"] =Convert.ToDecimal(sqlReader["override"]);
                        dtDetails.Rows.Add(dRow);
                    }
                }
                cmd.Dispose();
                sqlReader.Close();
                cn.Close();
            }
            // DataBind raises RowDataBound for each row and then for the footer, which is how
            // nTotalAmt gets its value before the footer is drawn.
            gv_unilevelhst.DataSource = dtDetails;
            gv_unilevelhst.DataBind();
            dtDetails.Dispose();
            int RowCount = gv_unilevelhst.Rows.Count;

        }


        protected void gv_unilevelhst_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            { 
                    // For example, override values of 10.50 and 4.25 make nTotalAmt 14.75.
                    nTotalAmt += Convert.ToDecimal(DataBinder.Eval(e.Row.DataItem, "override"));
            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
              
                    // {0:N} prints two decimals with group separators, for example 1234.5 as
                    // "1,234.50" under en-US; cell 9 is the tenth column, which holds override
                    // only if the grid's columns follow the DataTable order.
                    e.Row.Cells[9].Text = string.Format("{0:N}", nTotalAmt);
                    e.Row.Cells[9].HorizontalAlign = HorizontalAlign.Right;
                    e.Row.Cells[9].Font.Bold = true;
              
            }
        }

    }
}
