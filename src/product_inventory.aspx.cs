/*
 * Shows one linked account's item history lines of trantype '200', either all of them or only
 * those inside a date range. The first request sets both date boxes to the server date, stores the
 * session id in txtprimaryid and fills ddlaccounts from WebClass1.GetMultipleAccounts. ddloption
 * only shows or hides the date panel. btnSubmit_Click checks the dates; LoadProducts then picks
 * the query from ddloption, filters on ddlaccounts.SelectedValue and binds gv_productlist.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Security;

namespace Dashboard
{
    public partial class product_inventory : System.Web.UI.Page
    {
        public string cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public bool bIsErr = false;
        public string cMsg = "";

        public string cSessionCID = "";
        public string cPrimaryID = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // ToShortDateString uses the current culture, and btnSubmit_Click parses the boxes
                // back with DateTime.TryParse under the same culture.
                this.txtFrom.Text = dSvrDate.ToShortDateString().Trim();
                this.txtTo.Text = dSvrDate.ToShortDateString().Trim();

                GetSessionID();

                // GetSessionID must run first, since the account lookup reads the id it puts in
                // txtprimaryid.
                DataTable Dt  = WebClass1.GetMultipleAccounts(txtprimaryid.Text.ToString().Trim());

                // The "NON" placeholder is added only when accounts exist; it is not filtered out
                // later, so submitting with it selected queries for the id "NON".
                if(Dt.Rows.Count > 0)
                {
                    ListItem li = new ListItem();
                    li.Text = "Select account...";
                    li.Value = "NON";
                    ddlaccounts.Items.Add(li);
                }

                foreach (DataRow dr in Dt.Rows)
                {
                    ListItem li = new ListItem();
                    // Each item shows as "idno - NAME" with the name upper-cased, and its value is
                    // the bare idno.
                    li.Text = dr["idno"].ToString() + " - " + dr["memname"].ToString().ToUpper();
                    li.Value = dr["idno"].ToString();
                    ddlaccounts.Items.Add(li);
                }

                Dt.Dispose();
            }
        }

        protected void GetSessionID()
        {
            cSessionCID = WebClass1.GetSessionCID();
            cPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);
            txtprimaryid.Text = cPrimaryID.ToString().Trim();
        }

        protected void ddlaccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// "0" and "1" hide the date panel and "2" shows it; LoadProducts treats every value other
        /// than "2" as no date filter.
        /// </summary>
        protected void ddloption_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ddloption.SelectedValue == "0")
            {
                pnl_dateranged.Visible = false;
            }
            else if (ddloption.SelectedValue == "1")
            {
                pnl_dateranged.Visible = false;
            }
            else if(ddloption.SelectedValue == "2")
            {
                pnl_dateranged.Visible = true;
            }
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The dates must be dates within SmallDateTime's range, even when the chosen option
            // does not use them.
            DateTime dFrom, dTo, dLowest = new DateTime(1900, 1, 1), dHighest = new DateTime(2079, 6, 6);
            // Both bounds are inclusive, and a From date later than To still passes here; the
            // ranged query then simply returns no rows.
            if (DateTime.TryParse(txtFrom.Text, out dFrom) && DateTime.TryParse(txtTo.Text, out dTo) &&
                dFrom >= dLowest && dTo >= dLowest && dFrom <= dHighest && dTo <= dHighest)
            {
                cMsg = "";
                LoadProducts();
            }
            else
            {
                cMsg = "Invalid Date Ranged!";
            }

            // After LoadProducts, cMsg holds "No Record Found!" or "", so this repeats the text
            // LoadProducts already put in lblMsg.
            lblMsg.Text = cMsg;
        }

        protected void LoadProducts()
        {
            DataTable Dt = new DataTable();
            DataColumn auto = new DataColumn("autoid", typeof(System.Int16));
            auto.AutoIncrement = true;
            auto.AutoIncrementSeed = 1;

            Dt.Columns.Add(auto);
            Dt.Columns.Add("trandate", typeof(System.DateTime));
            Dt.Columns.Add("refno", typeof(System.String));
            Dt.Columns.Add("partic", typeof(System.String));
            Dt.Columns.Add("selpri", typeof(System.Decimal));
            Dt.Columns.Add("qty", typeof(System.Int64));
            Dt.Columns.Add("netamt", typeof(System.Decimal));
            DataRow Dr = null;
            var selectstr = "";

            // Any option other than "2", including an unset one, runs the unfiltered query, so the
            // else-if below always holds when reached.
            if (ddloption.SelectedValue != "2")
            {
                selectstr = "SELECT refno, trandate, itmcod, partic, selpri, qty, netamt FROM i_itemhist2 WHERE idno=@idno and trantype='200' and iscancel='0' ORDER BY trandate";
            }
            else if (ddloption.SelectedValue == "2")
            {
                // Converting trandate to style 112 text and back drops its time of day, so rows
                // compare by calendar day: a line at 17:30 on the To day still matches @dto.
                selectstr = "SELECT refno, trandate, itmcod, partic, selpri, qty, netamt FROM i_itemhist2 WHERE idno=@idno and (convert(datetime,convert(varchar(10),trandate,112))>=@dfrom and convert(datetime,convert(varchar(10),trandate,112))<=@dto) and trantype='200' and iscancel='0' ORDER BY trandate";
            }

            using (SqlConnection cn = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand(selectstr, cn);

                // Parameters match the two query texts: option 2 adds the date range.
                if (ddloption.SelectedValue == "2")
                {
                    cmd.Parameters.Add("@idno", SqlDbType.Char).Value = ddlaccounts.SelectedValue.ToString().Trim();
                    cmd.Parameters.Add("@dfrom", SqlDbType.SmallDateTime).Value = txtFrom.Text.ToString().Trim();
                    cmd.Parameters.Add("@dto", SqlDbType.SmallDateTime).Value = txtTo.Text.ToString().Trim();
                }
                else
                {
                    cmd.Parameters.Add("@idno", SqlDbType.Char).Value = ddlaccounts.SelectedValue.ToString().Trim();
                }

                cn.Open();

                SqlDataReader dr = cmd.ExecuteReader();
                try
                {
                    if (dr.HasRows == false)
                    {
                        cMsg = "No Record Found!";
                    }
                    else
                    {
                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                Dr = Dt.NewRow();
                                // The trimmed text is converted back by the DateTime column, so it
                                // must parse under the current culture.
                                Dr["trandate"] = dr["trandate"].ToString().Trim();
                                Dr["refno"] = dr["refno"].ToString().Trim();
                                Dr["partic"] = dr["partic"].ToString().Trim();
                                Dr["selpri"] = Convert.ToDecimal(dr["selpri"].ToString().Trim());
                                // The stored quantity's sign is flipped for display: -3 shows as 3
                                // and 3 as -3; netamt keeps its stored sign.
                                Dr["qty"] = Convert.ToInt64(dr["qty"].ToString().Trim()) * (-1);

                                Dr["netamt"] = Convert.ToDecimal(dr["netamt"].ToString().Trim());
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

            gv_productlist.DataSource = Dt;
            gv_productlist.DataBind();
            Dt.Dispose();
            lblMsg.Text = cMsg.ToString().Trim();
        }

        protected void gv_productlist_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            
        }
    }
}
