/*
 * Renders a member's placement tree as a center member and up to fourteen descendants: seven in
 * slots under the left child and seven under the right. Each slot shows an id, name, package, a
 * points figure from WebClass1 and a date. Page_Load picks the center, either from a linkid query
 * value checked by IsInOwnLine or from the session's primary account. It then fills the account
 * dropdown and calls GetGenea, which calls GetDirectDownlines once per parent slot and decides
 * which empty slots show signup and add-account buttons. Click handlers redirect to signup,
 * addaccount or back to this page, passing ids read from the slot labels. IsInOwnLine,
 * CheckDownline and GetExtremeGroup walk member_h up or down, and FindMyUpline supplies one
 * member's row at a time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dashboard
{
    public partial class genealogy : System.Web.UI.Page
    {
        /// <summary>
        /// Read once when the page object is built. Every query on this page opens its own
        /// connection from this string and closes it through a using block.
        /// </summary>
        public string cnString = WebClass1.GetConnectionString();
        public DateTime dSvrDate = System.DateTime.Now;
        /// <summary>
        /// Message buffer written by GetExtremeGroup, btnfindmember_Click and CheckDownline.
        /// ASP.NET builds a new page object per request, so it starts empty on every request and
        /// only reaches the screen when a handler copies it into lblMsg.
        /// </summary>
        public string cMsg = "";
        /// <summary>
        /// Filled in Page_Load on the first request and passed straight to
        /// WebClass1.GetSessionIDNo. No other code on this page reads it.
        /// </summary>
        public string cSessionCID = "";
        /// <summary>
        /// Set by CheckDownline when the searched id has no member_h row. While true, the upline
        /// walk there never starts. Like the other fields it lasts only for the current request.
        /// </summary>
        public bool bIsErr;
        public int nCounter;
        public int nLevelNo;
        public int nCurrLevelNo;
        /// <summary>
        /// Set by CheckBrowserCaps from Request.Browser. Page_Load reads it to show or hide
        /// pnl_otherheads.
        /// </summary>
        public bool iSonMobileview;

        /// <summary>
        /// Maps the sex column of member_o to an icon path. A stored 2 gives the female icon; any
        /// other value, including 0 or a negative, gives the default icon. With no matching row the
        /// default set before the query is returned, and with several rows the last row read
        /// decides.
        /// </summary>
        public string GetGeneaIconLink(string idno)
        {
            int nGender = 1;
            string cImageURL = "~/images/genea_icon.png";

            using (SqlConnection con1 = new SqlConnection(cnString))
            {
                SqlCommand cmd1 = new SqlCommand("select sex from member_o where idno=@idno", con1);
                cmd1.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con1.Open();
                SqlDataReader dr1 = cmd1.ExecuteReader();
                while (dr1.Read())
                {
                    nGender = Convert.ToInt16(dr1["sex"]);
                    // Zero or below is normalised to 1. For example, a stored 0 ends up as
                    // genea_icon.png, the same as a stored 1.
                    if (nGender <= 0)
                    {
                        nGender = 1;
                        cImageURL = "~/images/genea_icon.png";
                    }
                    else if (nGender == 2)
                    {
                        nGender = 2;
                        cImageURL = "~/images/genea_female.png";
                    }
                    else
                    {
                        cImageURL = "~/images/genea_icon.png";
                    }
                }
                cmd1.Dispose();
                dr1.Dispose();
            }

            return cImageURL;
        }

        /// <summary>
        /// Returns the members whose uplno_m1 equals idno and whose isterminated is 0, copied into
        /// a DataTable with fixed typed columns. This lets GetGenea read them by name after the
        /// reader and connection are gone. An id with no children gives an empty table that still
        /// has all seven columns.
        /// </summary>
        public DataTable GetDirectDownlines(string idno)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("recip", typeof(string));
            dt.Columns.Add("uplno_m1", typeof(string));
            dt.Columns.Add("pkagecod", typeof(string));
            dt.Columns.Add("pkagedes", typeof(string));
            dt.Columns.Add("grp", typeof(Int16));
            dt.Columns.Add("mdate", typeof(DateTime));

            DataRow dr1 = null;

            using (SqlConnection con = new SqlConnection(cnString))
            {
                // Ordering by grp puts a grp 1 child ahead of a grp 2 child. Rows that share a grp
                // come back in no set order, and GetGenea keeps whichever of them it writes last.
                SqlCommand cmd = new SqlCommand("select idno,uplno_m1,grp,pkagecod,pkagedes,recip,mdate from member_h where uplno_m1=@idno and isterminated=0 order by grp", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    dr1 = dt.NewRow();
                    dr1["idno"] = dr["idno"].ToString();
                    dr1["recip"] = dr["recip"].ToString();
                    dr1["uplno_m1"] = dr["uplno_m1"].ToString();
                    dr1["pkagecod"] = dr["pkagecod"].ToString();
                    dr1["pkagedes"] = dr["pkagedes"].ToString();
                    // grp is stored as Int16 so GetGenea can convert it back and compare it with 1
                    // and 2.
                    dr1["grp"] = Convert.ToInt16(dr["grp"]);
                    // The short date string is converted back into the DateTime column, so the
                    // time of day is dropped before GetGenea formats it again with {0:d}.
                    dr1["mdate"] = Convert.ToDateTime(dr["mdate"]).ToShortDateString();
                    dt.Rows.Add(dr1);
                }
                cmd.Dispose();
                dr.Dispose();
                con.Close();
            }

            return dt;
        }

        /// <summary>
        /// Fills a fixed binary layout below the given id. The center's grp 1 and grp 2 children go
        /// to Left1 and Right1. On each side, slot k's grp 1 and grp 2 children go to slots 2k and
        /// 2k+1; for example, Left3's children land in Left6 and Left7. Levels must run top-down,
        /// because each child query reads the id label that the step above it just wrote.
        /// </summary>
        protected void GetGenea(string idno)
        {
            //idlevel 1
            lblLeft1Downline.Text = "";
            // Every slot is cleared first because this method also runs on postbacks (dropdown
            // change, member search), where labels keep their previous text through view state.
            // Without the reset, a slot that is empty for the new center would still show the old
            // member.
            lblLeft2Downline.Text = "";
            lblLeft3Downline.Text = "";
            lblLeft4Downline.Text = "";
            lblLeft5Downline.Text = "";
            lblLeft6Downline.Text = "";
            lblLeft7Downline.Text = "";

            lblLeft1IDNo.Text = ""; lblLeft1Name.Text = ""; lblLeft1Paydate.Text = ""; lblLeft1Package.Text = "";
            lblLeft2IDNo.Text = ""; lblLeft2Name.Text = ""; lblLeft2Paydate.Text = ""; lblLeft2Package.Text = "";
            lblLeft3IDNo.Text = ""; lblLeft3Name.Text = ""; lblLeft3Paydate.Text = ""; lblLeft3Package.Text = "";
            lblLeft4IDNo.Text = ""; lblLeft4Name.Text = ""; lblLeft4Paydate.Text = ""; lblLeft4Package.Text = "";
            lblLeft5IDNo.Text = ""; lblLeft5Name.Text = ""; lblLeft5Paydate.Text = ""; lblLeft5Package.Text = "";
            lblLeft6IDNo.Text = ""; lblLeft6Name.Text = ""; lblLeft6Paydate.Text = ""; lblLeft6Package.Text = "";
            lblLeft7IDNo.Text = ""; lblLeft7Name.Text = ""; lblLeft7Paydate.Text = ""; lblLeft7Package.Text = "";

            // All signup and add buttons start hidden. Only the visibility rules after each level
            // below switch any of them back on.
            btnLeft1.Visible = false; btnLeft1Add.Visible = false;
            btnLeft2.Visible = false; btnLeft2Add.Visible = false;
            btnLeft3.Visible = false; btnLeft3Add.Visible = false;
            btnLeft4.Visible = false; btnLeft4Add.Visible = false;
            btnLeft5.Visible = false; btnLeft5Add.Visible = false;
            btnLeft6.Visible = false; btnLeft6Add.Visible = false;
            btnLeft7.Visible = false; btnLeft7Add.Visible = false;

            lblRight1Downline.Text = "";
            lblRight2Downline.Text = "";
            lblRight3Downline.Text = "";
            lblRight4Downline.Text = "";
            lblRight5Downline.Text = "";
            lblRight6Downline.Text = "";
            lblRight7Downline.Text = "";

            lblRight1IDNo.Text = ""; lblRight1Name.Text = ""; lblRight1Paydate.Text = ""; lblRight1Package.Text = "";
            lblRight2IDNo.Text = ""; lblRight2Name.Text = ""; lblRight2Paydate.Text = ""; lblRight2Package.Text = "";
            lblRight3IDNo.Text = ""; lblRight3Name.Text = ""; lblRight3Paydate.Text = ""; lblRight3Package.Text = "";
            lblRight4IDNo.Text = ""; lblRight4Name.Text = ""; lblRight4Paydate.Text = ""; lblRight4Package.Text = "";
            lblRight5IDNo.Text = ""; lblRight5Name.Text = ""; lblRight5Paydate.Text = ""; lblRight5Package.Text = "";
            lblRight6IDNo.Text = ""; lblRight6Name.Text = ""; lblRight6Paydate.Text = ""; lblRight6Package.Text = "";
            lblRight7IDNo.Text = ""; lblRight7Name.Text = ""; lblRight7Paydate.Text = ""; lblRight7Package.Text = "";

            btnRight1.Visible = false; btnRight1Add.Visible = false;
            btnRight2.Visible = false; btnRight2Add.Visible = false;
            btnRight3.Visible = false; btnRight3Add.Visible = false;
            btnRight4.Visible = false; btnRight4Add.Visible = false;
            btnRight5.Visible = false; btnRight5Add.Visible = false;
            btnRight6.Visible = false; btnRight6Add.Visible = false;
            btnRight7.Visible = false; btnRight7Add.Visible = false;

            // Every image gets the default icon here, and nothing later in this method changes it.
            imgCenter.ImageUrl = "~/images/genea_icon.png";
            imgLeft1.ImageUrl = "~/images/genea_icon.png";
            imgLeft2.ImageUrl = "~/images/genea_icon.png";
            imgLeft3.ImageUrl = "~/images/genea_icon.png";
            imgLeft4.ImageUrl = "~/images/genea_icon.png";
            imgLeft5.ImageUrl = "~/images/genea_icon.png";
            imgLeft6.ImageUrl = "~/images/genea_icon.png";
            imgLeft7.ImageUrl = "~/images/genea_icon.png";
            imgRight1.ImageUrl = "~/images/genea_icon.png";
            imgRight2.ImageUrl = "~/images/genea_icon.png";
            imgRight3.ImageUrl = "~/images/genea_icon.png";
            imgRight4.ImageUrl = "~/images/genea_icon.png";
            imgRight5.ImageUrl = "~/images/genea_icon.png";
            imgRight6.ImageUrl = "~/images/genea_icon.png";
            imgRight7.ImageUrl = "~/images/genea_icon.png";

            int nGrp = 0;
            // Level 1 reads the center's children. Rows whose grp is neither 1 nor 2 are skipped.
            DataTable cArray = GetDirectDownlines(idno);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblLeft1IDNo.Text = xRow["idno"].ToString();
                    lblLeft1Name.Text = xRow["recip"].ToString();
                    lblLeft1Package.Text = xRow["pkagedes"].ToString();
                    // Each filled slot makes one WebClass1.GetRemainingPoints call with the id
                    // written just above, and its result goes into the Downline label.
                    lblLeft1Downline.Text = WebClass1.GetRemainingPoints(lblLeft1IDNo.Text);
                    // mdate already holds only a date, so {0:d} prints it in the current culture's
                    // short date form.
                    lblLeft1Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblRight1IDNo.Text = xRow["idno"].ToString();
                    lblRight1Name.Text = xRow["recip"].ToString();
                    lblRight1Package.Text = xRow["pkagedes"].ToString();
                    lblRight1Downline.Text = WebClass1.GetRemainingPoints(lblRight1IDNo.Text);
                    lblRight1Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // An empty Left1 shows both placement buttons and hides the id link, and a filled one
            // does the reverse. Trim means an id made only of spaces counts as empty.
            btnLeft1.Visible = lblLeft1IDNo.Text.Trim().Length <= 0;
            btnLeft1Add.Visible = lblLeft1IDNo.Text.Trim().Length <= 0;
            lblLeft1IDNo.Visible = lblLeft1IDNo.Text.Trim().Length > 0;

            btnRight1.Visible = lblRight1IDNo.Text.Trim().Length <= 0;
            btnRight1Add.Visible = lblRight1IDNo.Text.Trim().Length <= 0;
            lblRight1IDNo.Visible = lblRight1IDNo.Text.Trim().Length > 0;

            //idlevel 2
            nGrp = 0;
            // Level 2 on the left: Left1's grp 1 child goes to Left2 and its grp 2 child to Left3.
            cArray = GetDirectDownlines(lblLeft1IDNo.Text);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblLeft2IDNo.Text = xRow["idno"].ToString();
                    lblLeft2Name.Text = xRow["recip"].ToString();
                    lblLeft2Package.Text = xRow["pkagedes"].ToString();
                    lblLeft2Downline.Text = WebClass1.GetRemainingPoints(lblLeft2IDNo.Text);
                    lblLeft2Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblLeft3IDNo.Text = xRow["idno"].ToString();
                    lblLeft3Name.Text = xRow["recip"].ToString();
                    lblLeft3Package.Text = xRow["pkagedes"].ToString();
                    lblLeft3Downline.Text = WebClass1.GetRemainingPoints(lblLeft3IDNo.Text);
                    lblLeft3Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // Child buttons follow the parent. If Left1 is vacant (its own button is showing),
            // Left2 and Left3 get no buttons because there is no parent to place under. If Left1
            // holds an id, each vacant child slot gets its signup and add buttons and each filled
            // one shows its id link.
            if (btnLeft1.Visible)
            {
                btnLeft2.Visible = false;
                btnLeft2Add.Visible = false;
                btnLeft3.Visible = false;
                btnLeft3Add.Visible = false;
            }
            else if (lblLeft1IDNo.Text.Trim().Length > 0)
            {
                btnLeft2.Visible = lblLeft2IDNo.Text.Trim().Length <= 0;
                btnLeft2Add.Visible = lblLeft2IDNo.Text.Trim().Length <= 0;
                lblLeft2IDNo.Visible = lblLeft2IDNo.Text.Trim().Length > 0;

                btnLeft3.Visible = lblLeft3IDNo.Text.Trim().Length <= 0;
                btnLeft3Add.Visible = lblLeft3IDNo.Text.Trim().Length <= 0;
                lblLeft3IDNo.Visible = lblLeft3IDNo.Text.Trim().Length > 0;
            }

            //idlevel 3
            nGrp = 0;
            // Level 3, first half: Left2's grp 1 child goes to Left4 and its grp 2 child to Left5.
            cArray = GetDirectDownlines(lblLeft2IDNo.Text);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblLeft4IDNo.Text = xRow["idno"].ToString();
                    lblLeft4Name.Text = xRow["recip"].ToString();
                    lblLeft4Package.Text = xRow["pkagedes"].ToString();
                    lblLeft4Downline.Text = WebClass1.GetRemainingPoints(lblLeft4IDNo.Text);
                    lblLeft4Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblLeft5IDNo.Text = xRow["idno"].ToString();
                    lblLeft5Name.Text = xRow["recip"].ToString();
                    lblLeft5Package.Text = xRow["pkagedes"].ToString();
                    lblLeft5Downline.Text = WebClass1.GetRemainingPoints(lblLeft5IDNo.Text);
                    lblLeft5Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // Same parent rule one level down, keyed on btnLeft2 as set by the level 2 step. That
            // step must therefore run before this one.
            if (btnLeft2.Visible)
            {
                btnLeft4.Visible = false;
                btnLeft4Add.Visible = false;
                btnLeft5.Visible = false;
                btnLeft5Add.Visible = false;
            }
            else if (lblLeft2IDNo.Text.Trim().Length > 0)
            {
                btnLeft4.Visible = lblLeft4IDNo.Text.Trim().Length <= 0;
                btnLeft4Add.Visible = lblLeft4IDNo.Text.Trim().Length <= 0;
                lblLeft4IDNo.Visible = lblLeft4IDNo.Text.Trim().Length > 0;

                btnLeft5.Visible = lblLeft5IDNo.Text.Trim().Length <= 0;
                btnLeft5Add.Visible = lblLeft5IDNo.Text.Trim().Length <= 0;
                lblLeft5IDNo.Visible = lblLeft5IDNo.Text.Trim().Length > 0;
            }

            nGrp = 0;
            // Level 3, second half: Left3's grp 1 child goes to Left6 and its grp 2 child to
            // Left7.
            cArray = GetDirectDownlines(lblLeft3IDNo.Text);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblLeft6IDNo.Text = xRow["idno"].ToString();
                    lblLeft6Name.Text = xRow["recip"].ToString();
                    lblLeft6Package.Text = xRow["pkagedes"].ToString();
                    lblLeft6Downline.Text = WebClass1.GetRemainingPoints(lblLeft6IDNo.Text);
                    lblLeft6Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblLeft7IDNo.Text = xRow["idno"].ToString();
                    lblLeft7Name.Text = xRow["recip"].ToString();
                    lblLeft7Package.Text = xRow["pkagedes"].ToString();
                    lblLeft7Downline.Text = WebClass1.GetRemainingPoints(lblLeft7IDNo.Text);
                    lblLeft7Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // Left6 and Left7 get buttons only when Left3 holds an id.
            if (btnLeft3.Visible)
            {
                btnLeft6.Visible = false;
                btnLeft6Add.Visible = false;
                btnLeft7.Visible = false;
                btnLeft7Add.Visible = false;
            }
            else if (lblLeft3IDNo.Text.Trim().Length > 0)
            {
                btnLeft6.Visible = lblLeft6IDNo.Text.Trim().Length <= 0;
                btnLeft6Add.Visible = lblLeft6IDNo.Text.Trim().Length <= 0;
                lblLeft6IDNo.Visible = lblLeft6IDNo.Text.Trim().Length > 0;

                btnLeft7.Visible = lblLeft7IDNo.Text.Trim().Length <= 0;
                btnLeft7Add.Visible = lblLeft7IDNo.Text.Trim().Length <= 0;
                lblLeft7IDNo.Visible = lblLeft7IDNo.Text.Trim().Length > 0;
            }

            //of the right
            //idlevel 2
            nGrp = 0;
            // The right side mirrors the left with the same slot numbering, starting from the
            // Right1 id written at level 1. Right1's children fill Right2 and Right3.
            cArray = GetDirectDownlines(lblRight1IDNo.Text);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblRight2IDNo.Text = xRow["idno"].ToString();
                    lblRight2Name.Text = xRow["recip"].ToString();
                    lblRight2Package.Text = xRow["pkagedes"].ToString();
                    lblRight2Downline.Text = WebClass1.GetRemainingPoints(lblRight2IDNo.Text);
                    lblRight2Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblRight3IDNo.Text = xRow["idno"].ToString();
                    lblRight3Name.Text = xRow["recip"].ToString();
                    lblRight3Package.Text = xRow["pkagedes"].ToString();
                    lblRight3Downline.Text = WebClass1.GetRemainingPoints(lblRight3IDNo.Text);
                    lblRight3Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // Right2 and Right3 get buttons only when Right1 holds an id; a vacant Right1 keeps
            // them hidden.
            if (btnRight1.Visible)
            {
                btnRight2.Visible = false;
                btnRight2Add.Visible = false;
                btnRight3.Visible = false;
                btnRight3Add.Visible = false;
            }
            else if (lblRight1IDNo.Text.Trim().Length > 0)
            {
                btnRight2.Visible = lblRight2IDNo.Text.Trim().Length <= 0;
                btnRight2Add.Visible = lblRight2IDNo.Text.Trim().Length <= 0;
                lblRight2IDNo.Visible = lblRight2IDNo.Text.Trim().Length > 0;

                btnRight3.Visible = lblRight3IDNo.Text.Trim().Length <= 0;
                btnRight3Add.Visible = lblRight3IDNo.Text.Trim().Length <= 0;
                lblRight3IDNo.Visible = lblRight3IDNo.Text.Trim().Length > 0;
            }

            nGrp = 0;
            // Right2's children fill Right4 (grp 1) and Right5 (grp 2).
            cArray = GetDirectDownlines(lblRight2IDNo.Text);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblRight4IDNo.Text = xRow["idno"].ToString();
                    lblRight4Name.Text = xRow["recip"].ToString();
                    lblRight4Package.Text = xRow["pkagedes"].ToString();
                    lblRight4Downline.Text = WebClass1.GetRemainingPoints(lblRight4IDNo.Text);
                    lblRight4Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblRight5IDNo.Text = xRow["idno"].ToString();
                    lblRight5Name.Text = xRow["recip"].ToString();
                    lblRight5Package.Text = xRow["pkagedes"].ToString();
                    lblRight5Downline.Text = WebClass1.GetRemainingPoints(lblRight5IDNo.Text);
                    lblRight5Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // Keyed on btnRight2, so the Right2 step above must already have run.
            if (btnRight2.Visible)
            {
                btnRight4.Visible = false;
                btnRight4Add.Visible = false;
                btnRight5.Visible = false;
                btnRight5Add.Visible = false;
            }
            else if (lblRight2IDNo.Text.Trim().Length > 0)
            {
                btnRight4.Visible = lblRight4IDNo.Text.Trim().Length <= 0;
                btnRight4Add.Visible = lblRight4IDNo.Text.Trim().Length <= 0;
                lblRight4IDNo.Visible = lblRight4IDNo.Text.Trim().Length > 0;

                btnRight5.Visible = lblRight5IDNo.Text.Trim().Length <= 0;
                btnRight5Add.Visible = lblRight5IDNo.Text.Trim().Length <= 0;
                lblRight5IDNo.Visible = lblRight5IDNo.Text.Trim().Length > 0;
            }

            nGrp = 0;
            // Right3's children fill Right6 (grp 1) and Right7 (grp 2), the last two slots of the
            // layout.
            cArray = GetDirectDownlines(lblRight3IDNo.Text);
            foreach (DataRow xRow in cArray.Rows)
            {
                nGrp = Convert.ToInt16(xRow["grp"]);
                if (nGrp == 1)
                {
                    lblRight6IDNo.Text = xRow["idno"].ToString();
                    lblRight6Name.Text = xRow["recip"].ToString();
                    lblRight6Package.Text = xRow["pkagedes"].ToString();
                    lblRight6Downline.Text = WebClass1.GetRemainingPoints(lblRight6IDNo.Text);
                    lblRight6Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
                else if (nGrp == 2)
                {
                    lblRight7IDNo.Text = xRow["idno"].ToString();
                    lblRight7Name.Text = xRow["recip"].ToString();
                    lblRight7Package.Text = xRow["pkagedes"].ToString();
                    lblRight7Downline.Text = WebClass1.GetRemainingPoints(lblRight7IDNo.Text);
                    lblRight7Paydate.Text = String.Format("{0:d}", Convert.ToDateTime(xRow["mdate"]));
                }
            }
            cArray.Clear();

            // Right6 and Right7 get buttons only when Right3 holds an id.
            if (btnRight3.Visible)
            {
                btnRight6.Visible = false;
                btnRight6Add.Visible = false;
                btnRight7.Visible = false;
                btnRight7Add.Visible = false;
            }
            else if (lblRight3IDNo.Text.Trim().Length > 0)
            {
                btnRight6.Visible = lblRight6IDNo.Text.Trim().Length <= 0;
                btnRight6Add.Visible = lblRight6IDNo.Text.Trim().Length <= 0;
                lblRight6IDNo.Visible = lblRight6IDNo.Text.Trim().Length > 0;

                btnRight7.Visible = lblRight7IDNo.Text.Trim().Length <= 0;
                btnRight7Add.Visible = lblRight7IDNo.Text.Trim().Length <= 0;
                lblRight7IDNo.Visible = lblRight7IDNo.Text.Trim().Length > 0;
            }
        }

        /// <summary>
        /// Builds the view only on the first request. On postbacks the labels and dropdown come
        /// back from view state, and the event handlers redraw only what they change. The dropdown
        /// must be filled before IsInOwnLine runs, because that check reads its items.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                string nPrimaryID;
                nPrimaryID = "";

                // The session value resolves to the logged-in primary id. It is kept in
                // txtPrimaryID and reused by every later handler as the sponsor or primary id.
                cSessionCID = WebClass1.GetSessionCID();
                nPrimaryID = WebClass1.GetSessionIDNo(cSessionCID);
                txtPrimaryID.Text = nPrimaryID;

                ddlAccountToView.Items.Clear();

                // Load child accounts (if exists)
                DataTable dt = WebClass1.GetMultipleAccounts(txtPrimaryID.Text);
                int nCount = dt.Rows.Count;

                // Each account row becomes a dropdown entry. Its value is the bare idno, and its
                // text joins the idno, the upper-cased name and the package.
                foreach (DataRow xRow in dt.Rows)
                {
                    ListItem xItem = new ListItem();
                    xItem.Text = xRow["idno"].ToString() + " " + xRow["memname"].ToString().ToUpper() + " - " + xRow["package"].ToString();
                    xItem.Value = xRow["idno"].ToString();
                    ddlAccountToView.Items.Add(xItem);
                }

                dt.Clear();
                dt.Dispose();


                string linkid = "";
                string linkname = "";
                string linkpackage = "";

                object linkid1 = Request.QueryString["linkid"];
                object linkname1 = Request.QueryString["linkname"];
                object linkpackage1 = Request.QueryString["linkpackage"];

                // Request.QueryString gives null for a missing key, and Convert.ToString turns
                // null into an empty string. A visit without linkid therefore leaves linkid empty
                // and ends in the primary-account branch below.
                if (linkid1 != DBNull.Value)
                {
                    linkid = Convert.ToString(linkid1);
                    linkname = Convert.ToString(linkname1);
                    linkpackage = Convert.ToString(linkpackage1);
                }

                // A linkid whose upline chain never reaches the primary id or any dropdown account
                // is dropped. All three link values are cleared, so the page falls back to the
                // primary account.
                if (linkid.Trim().Length > 0 && !IsInOwnLine(linkid))
                {
                    linkid = "";
                    linkname = "";
                    linkpackage = "";
                }

                if (linkid.Trim().Length <= 0)
                {
                    // Only the first detail row is used, because of the break below. This branch
                    // takes the package name from the row's pkagecod, while the linkid branch
                    // looks the package up by id.
                    DataTable dt2 = WebClass1.GetPrimaryAccountDetails(txtPrimaryID.Text);
                    foreach (DataRow dr in dt2.Rows)
                    {
                        lblCenterIDNo.Text = dr["idno"].ToString();
                        lblCenterName.Text = WebClass1.GetMemberName(dr["idno"].ToString().Trim());
                        lblCenterPackage.Text = WebClass1.GetPackageName(dr["pkagecod"].ToString());
                        lblCenterDownline.Text = WebClass1.GetRemainingPoints(lblCenterIDNo.Text);
                        lblCenterPaydate.Text = String.Format("{0:d}", Convert.ToDateTime(dr["mdate"]));
                        break;
                    }
                    dt2.Clear();
                    dt2.Dispose();
                }
                else
                {
                    lblCenterIDNo.Text = linkid;
                    lblCenterName.Text = WebClass1.GetMemberName(linkid);
                    lblCenterPackage.Text = WebClass1.GetMemberPackageByIDnumber(linkid);
                    lblCenterDownline.Text = WebClass1.GetRemainingPoints(linkid);
                    // Slot 5 of FindMyUpline is mdate as a short date string, which matches the
                    // {0:d} date shown in the primary branch.
                    lblCenterPaydate.Text = FindMyUpline(linkid)[5];
                }

                // Runs only after lblCenterIDNo is set, and uses that label's text as the tree's
                // root.
                GetGenea(lblCenterIDNo.Text);

                // pnl_otherheads is shown on desktop browsers and hidden when Request.Browser
                // reports a mobile device.
                CheckBrowserCaps();
                if (iSonMobileview == false)
                {
                    pnl_otherheads.Visible = true;
                }
                else
                {
                    if (iSonMobileview == true)
                    {
                        pnl_otherheads.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when idno or any ancestor reached through uplno_m1 is the primary id or a
        /// dropdown account value. Example: own ids {P}, X's upline is Y and Y's upline is P; X and
        /// Y miss, P hits, so the result is true. It returns false when the chain reaches an id
        /// with no row, a blank upline, or an id already visited, so a cycle ends instead of
        /// looping.
        /// </summary>
        private bool IsInOwnLine(string idno)
        {
            HashSet<string> ownIds = new HashSet<string>();
            ownIds.Add(txtPrimaryID.Text.Trim());
            // Reads ddlAccountToView, so the answer depends on the dropdown already being filled,
            // as Page_Load does before calling this.
            foreach (ListItem item in ddlAccountToView.Items)
            {
                ownIds.Add(item.Value.Trim());
            }

            HashSet<string> visited = new HashSet<string>();
            string current = (idno ?? "").Trim();
            // visited.Add returns false for a repeated id, which ends the loop. A null or blank
            // idno never enters the loop and gives false.
            while (current.Length > 0 && visited.Add(current))
            {
                if (ownIds.Contains(current))
                {
                    return true;
                }
                string[] row = FindMyUpline(current);
                // FindMyUpline leaves slot 0 null when no member_h row matched, so the walk cannot
                // go higher.
                if (row[0] == null)
                {
                    return false;
                }
                // Trimmed because char columns carry padding spaces that would not match the
                // trimmed entries in ownIds.
                current = (row[1] ?? "").Trim();
            }
            return false;
        }

        protected void CheckBrowserCaps()
        {
            // Request.Browser is filled by ASP.NET from the request's user agent.
            HttpBrowserCapabilities bc = Request.Browser;
            if (bc.IsMobileDevice == true)
            {
                iSonMobileview = true;
            }
            else
            {
                iSonMobileview = false;
            }
        }

        /// <summary>
        /// Re-centers the tree on the selected account. It clears the search box and message,
        /// copies that account's details into the center labels, and redraws with GetGenea. If
        /// several detail rows come back, the last row's values remain.
        /// </summary>
        protected void ddlAccountToView_SelectedIndexChanged(object sender, EventArgs e)
        {
            lblMsg.Text = "";
            txtFindIDNumber.Text = "";
            // SelectedValue is the bare idno stored when Page_Load built the items.
            DataTable dt2 = WebClass1.GetPrimaryAccountDetails(ddlAccountToView.SelectedValue);
            foreach (DataRow dr in dt2.Rows)
            {
                lblCenterIDNo.Text = dr["idno"].ToString();
                lblCenterName.Text = WebClass1.GetMemberName(dr["idno"].ToString().Trim());
                lblCenterPackage.Text = WebClass1.GetMemberPackageByIDnumber(lblCenterIDNo.Text.ToString().Trim());
                lblCenterDownline.Text = WebClass1.GetRemainingPoints(lblCenterIDNo.Text.ToString().Trim());
                lblCenterPaydate.Text = String.Format("{0:d}", Convert.ToDateTime(dr["mdate"]));
            }
            dt2.Clear();
            dt2.Dispose();

            GetGenea(ddlAccountToView.SelectedValue);
        }

        /// <summary>
        /// Signup redirects pass the vacant slot's parent as placementid, the side as grp (1 for
        /// left, 2 for right) and the logged-in primary id as sponsorid. The two center buttons use
        /// lblCenterIDNo as the parent.
        /// </summary>
        protected void btnRight1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/signup.aspx?placementid=" + lblCenterIDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnLeft1_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/signup.aspx?placementid=" + lblCenterIDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        /// <summary>
        /// Parents follow GetGenea's layout: Left2 and Left3 hang under Left1, so both buttons send
        /// lblLeft1IDNo, with grp 1 and 2.
        /// </summary>
        protected void btnLeft2_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblLeft1IDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnLeft3_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblLeft1IDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        /// <summary>
        /// Right2 and Right3 hang under Right1, sent with grp 1 and 2.
        /// </summary>
        protected void btnRight2_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblRight1IDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnRight3_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblRight1IDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        /// <summary>
        /// Id clicks reload this page centered on that slot's member. linkpackage carries the
        /// Downline label text, and Page_Load runs linkid through IsInOwnLine before using it.
        /// </summary>
        protected void lblLeft4IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft4IDNo.Text + "&linkname=" + lblLeft4Name.Text + "&linkpackage=" + lblLeft4Downline.Text);
        }

        protected void lblLeft5IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft5IDNo.Text + "&linkname=" + lblLeft5Name.Text + "&linkpackage=" + lblLeft5Downline.Text);
        }

        /// <summary>
        /// Left6 is Left3's grp 1 child, so lblLeft3IDNo is the placement parent.
        /// </summary>
        protected void btnLeft6_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblLeft3IDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void lblLeft7IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft7IDNo.Text + "&linkname=" + lblLeft7Name.Text + "&linkpackage=" + lblLeft7Downline.Text);
        }

        /// <summary>
        /// Right4 and Right5 hang under Right2; Right6 and Right7, below, hang under Right3.
        /// </summary>
        protected void btnRight4_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblRight2IDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnRight5_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblRight2IDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnRight6_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblRight3IDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnRight7_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblRight3IDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void lblLeft1IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft1IDNo.Text + "&linkname=" + lblLeft1Name.Text + "&linkpackage=" + lblLeft1Downline.Text);
        }

        protected void lblRight1IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight1IDNo.Text + "&linkname=" + lblRight1Name.Text + "&linkpackage=" + lblRight1Downline.Text);
        }

        protected void lblLeft2IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft2IDNo.Text + "&linkname=" + lblLeft2Name.Text + "&linkpackage=" + lblLeft2Downline.Text);
        }

        protected void lblLeft3IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft3IDNo.Text + "&linkname=" + lblLeft3Name.Text + "&linkpackage=" + lblLeft3Downline.Text);
        }

        protected void lblRight2IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight2IDNo.Text + "&linkname=" + lblRight2Name.Text + "&linkpackage=" + lblRight2Downline.Text);
        }

        protected void lblRight3IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight3IDNo.Text + "&linkname=" + lblRight3Name.Text + "&linkpackage=" + lblRight3Downline.Text);
        }

        /// <summary>
        /// Left4 and Left5 hang under Left2, sent with grp 1 and 2.
        /// </summary>
        protected void btnLeft4_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblLeft2IDNo.Text + "&grp=1&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void btnLeft5_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblLeft2IDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void lblLeft6IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblLeft6IDNo.Text + "&linkname=" + lblLeft6Name.Text + "&linkpackage=" + lblLeft6Downline.Text);
        }

        /// <summary>
        /// Left7 is Left3's grp 2 child.
        /// </summary>
        protected void btnLeft7_Click(object sender, EventArgs e)
        {
            Response.Redirect("signup.aspx?placementid=" + lblLeft3IDNo.Text + "&grp=2&sponsorid=" + txtPrimaryID.Text.ToString().Trim());
        }

        protected void lblRight4IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight4IDNo.Text + "&linkname=" + lblRight4Name.Text + "&linkpackage=" + lblRight4Downline.Text);
        }

        protected void lblRight5IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight5IDNo.Text + "&linkname=" + lblRight5Name.Text + "&linkpackage=" + lblRight5Downline.Text);
        }

        protected void lblRight6IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight6IDNo.Text + "&linkname=" + lblRight6Name.Text + "&linkpackage=" + lblRight6Downline.Text);
        }

        protected void lblRight7IDNo_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/genealogy.aspx?linkid=" + lblRight7IDNo.Text + "&linkname=" + lblRight7Name.Text + "&linkpackage=" + lblRight7Downline.Text);
        }

        /// <summary>
        /// Add-account redirects use the same parent and grp pairs as the signup buttons, but send
        /// the primary id as primaryid instead of sponsorid.
        /// </summary>
        protected void btnLeft1Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/addaccount.aspx?placementid=" + lblCenterIDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight2Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblRight1IDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnLeft2Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblLeft1IDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnLeft3Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblLeft1IDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight3Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblRight1IDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight1Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("~/addaccount.aspx?placementid=" + lblCenterIDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnLeft4Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblLeft2IDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnLeft5Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblLeft2IDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnLeft7Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblLeft3IDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight4Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblRight2IDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight7Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblRight3IDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnLeft6Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblLeft3IDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight5Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblRight2IDNo.Text + "&grp=2&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnRight6Add_Click(object sender, EventArgs e)
        {
            Response.Redirect("addaccount.aspx?placementid=" + lblRight3IDNo.Text + "&grp=1&primaryid=" + txtPrimaryID.Text);
        }

        protected void btnViewGenealogyListing_Click(object sender, EventArgs e)
        {
            // The redirect ends the current request, so nothing after it would run.
            Response.Redirect("~/genealogy_m1.aspx");
        }

        /// <summary>
        /// Turns a grp code into a side name: 1 gives Left, 2 gives Right, and anything else gives
        /// the string 0.
        /// </summary>
        protected string GetGroup(int nGrp)
        {
            string cReturn = "0";
            if (nGrp == 1)
            {
                cReturn = "Left";
            }
            else if (nGrp == 2)
            {
                cReturn = "Right";
            }
            else
            {
                cReturn = "0";
            }
            return cReturn;
        }
        /// <summary>
        /// Walks down from primaryid, starting only with its children in the given group. It
        /// returns the idno of the last row read in the deepest round that produced rows. If
        /// primaryid has no child in that group, it returns primaryid itself and sets cMsg.
        /// </summary>
        private string GetExtremeGroup(string primaryid, int group)
        {
            string cIdNo = "";

            DataTable dt1 = new DataTable();

            DataColumn dtId1 = new DataColumn("lvlno", typeof(Int16));
            DataColumn dtId2 = new DataColumn("uplno_m1", typeof(string));
            DataColumn dtId3 = new DataColumn("idno", typeof(string));
            DataColumn dtId4 = new DataColumn("maingrp", typeof(string));
            // Columns are added by name only, so they are string columns and the numeric level and
            // group values are stored as text.
            dt1.Columns.Add("lvlno");
            dt1.Columns.Add("uplno_m1");
            dt1.Columns.Add("idno");
            dt1.Columns.Add("maingrp");

            DataRow dr1 = null;

            string cNextUpline = "";
            string cMaingrp = "";
            bool bit = false;
            int nCounter = 0;

            int nLvlNo = 0;
            using (SqlConnection con = new SqlConnection(cnString))
            {
                // Only this first query filters by grp. Later rounds take every row spGetM1Genea
                // returns for each id, and those rows carry this first level's group forward as
                // maingrp.
                SqlCommand cmd = new SqlCommand("select 0 as lvlno,uplno_m1,idno,0 as maingrp,grp from member_h where uplno_m1 = @uplno_m1 and grp=@group order by grp", con);
                cmd.Parameters.Add("@uplno_m1", SqlDbType.Char).Value = primaryid;
                cmd.Parameters.Add("@group", SqlDbType.SmallInt).Value = group;
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // An empty result leaves bit false, so the loop below never runs and primaryid is
                // returned.
                if (dr.HasRows)
                {
                    bit = true;
                    nLvlNo = nLvlNo + 1;
                    while (dr.Read())
                    {
                        cIdNo = dr["idno"].ToString();
                        Int16 nGrp = Convert.ToInt16(dr["grp"]);

                        dr1 = dt1.NewRow();
                        dr1["lvlno"] = nLvlNo;
                        dr1["uplno_m1"] = dr["uplno_m1"].ToString();
                        dr1["idno"] = dr["idno"].ToString();
                        dr1["maingrp"] = nGrp;
                        dt1.Rows.Add(dr1);
                    }
                }
                else
                {
                    bit = false;
                    cMsg = "No Downlines Found";
                    cIdNo = primaryid;
                }
                cmd.Dispose();
                dr.Close();
            }

            // dtUpline1 and dtLvl2 act as two alternating frontiers: each half of the loop reads
            // one, fills the other, and clears the one it read. dt1 collects every row, but only
            // cIdNo leaves the method.
            DataTable dtUpline1 = dt1.Copy();

            DataRow dr3 = null;

            DataTable dtLvl2 = dt1.Clone();
            dtLvl2.Clear();

            DataRow dr2 = null;
            int nLevel = 0;
            // Example: P's group 1 child is A. spGetM1Genea(A) returns B and C, so dtLvl2 is [B,
            // C] and cIdNo is C. B returns nothing and C returns D, so dtUpline1 is [D] and cIdNo
            // is D. D returns nothing, dtLvl2 stays empty, the loop breaks and D is returned.
            while (bit)
            {
                nLevel++;
                nLvlNo = nLvlNo + 1;

                // The previous half produced no rows, so there is no deeper level to read.
                if (dtUpline1.Rows.Count <= 0)
                {
                    bit = false;
                    break;
                }

                foreach (DataRow xRow in dtUpline1.Rows)
                {
                    cNextUpline = xRow["idno"].ToString();
                    cMaingrp = xRow["maingrp"].ToString();

                    // One connection and one stored-procedure call per frontier id, each closed
                    // before the next id is read.
                    using (SqlConnection con = new SqlConnection(cnString))
                    {
                        SqlCommand cmd = new SqlCommand("spGetM1Genea", con);
                        cmd.Parameters.Add("@cIdno", SqlDbType.Char).Value = cNextUpline;
                        cmd.CommandType = CommandType.StoredProcedure;
                        con.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            // Overwritten by every row, so the final value depends on the order in
                            // which the procedure returns rows for the last frontier id that had
                            // any.
                            cIdNo = dr["idno"].ToString();
                            Int16 nGrp = Convert.ToInt16(dr["grp"]);

                            dr1 = dt1.NewRow();
                            dr1["lvlno"] = nLvlNo;
                            dr1["uplno_m1"] = dr["uplno_m1"].ToString();
                            dr1["idno"] = dr["idno"].ToString();
                            dr1["maingrp"] = cMaingrp;
                            dt1.Rows.Add(dr1);

                            dr3 = dtLvl2.NewRow();
                            dr3["lvlno"] = nLvlNo;
                            dr3["uplno_m1"] = dr["uplno_m1"].ToString();
                            dr3["idno"] = dr["idno"].ToString();
                            dr3["maingrp"] = cMaingrp;
                            dtLvl2.Rows.Add(dr3);
                        }
                        bit = true;
                        cmd.Dispose();
                        dr.Close();
                    }
                }
                // Cleared after reading so the second half can refill it as the next frontier.
                dtUpline1.Clear();

                // lvlno rises once per half, so rows from the second half sit one level below the
                // first half's rows.
                nLvlNo = nLvlNo + 1;

                // If no rows were found this half, cIdNo still holds the last id from the previous
                // half.
                if (dtLvl2.Rows.Count <= 0)
                {
                    bit = false;
                    break;
                }

                foreach (DataRow xRow in dtLvl2.Rows)
                {
                    cNextUpline = xRow["idno"].ToString();
                    cMaingrp = xRow["maingrp"].ToString();

                    using (SqlConnection con = new SqlConnection(cnString))
                    {
                        SqlCommand cmd = new SqlCommand("spGetM1Genea", con);
                        cmd.Parameters.Add("@cIdno", SqlDbType.Char).Value = cNextUpline;
                        cmd.CommandType = CommandType.StoredProcedure;
                        con.Open();
                        SqlDataReader dr = cmd.ExecuteReader();
                        while (dr.Read())
                        {
                            cIdNo = dr["idno"].ToString();
                            Int16 nGrp = Convert.ToInt16(dr["grp"]);

                            dr1 = dt1.NewRow();
                            dr1["lvlno"] = nLvlNo;
                            dr1["uplno_m1"] = dr["uplno_m1"].ToString();
                            dr1["idno"] = dr["idno"].ToString();
                            dr1["maingrp"] = cMaingrp;
                            dt1.Rows.Add(dr1);

                            dr2 = dtUpline1.NewRow();
                            dr2["lvlno"] = nLvlNo;
                            dr2["uplno_m1"] = dr["uplno_m1"].ToString();
                            dr2["idno"] = dr["idno"].ToString();
                            dr2["maingrp"] = cMaingrp;
                            dtUpline1.Rows.Add(dr2);
                        }
                        bit = true;
                        cmd.Dispose();
                        dr.Close();
                    }
                }
                // Cleared so the next iteration's first half can refill it.
                dtLvl2.Clear();
            }
            dtUpline1.Clear();
            dt1.Dispose();
            return cIdNo;
        }

        /// <summary>
        /// Uses the dropdown's selected account, not txtPrimaryID, as both the search root and the
        /// sponsor. The result is written to lblleftext just before the redirect ends the request.
        /// </summary>
        protected void btn_extremeleft_Click(object sender, EventArgs e)
        {
            string cIdno = "";
            string cReturn = GetExtremeGroup(ddlAccountToView.SelectedValue, 1);
            cIdno = cReturn;
            lblleftext.Text = cIdno;

            Response.Redirect("signup.aspx?placementid=" + lblleftext.Text + "&grp=1&sponsorid=" + ddlAccountToView.SelectedValue);
        }

        /// <summary>
        /// Same as the left version with group 2, so the search starts from the selected account's
        /// right-side child.
        /// </summary>
        protected void btn_extremeright_Click(object sender, EventArgs e)
        {
            string cIdno = "";
            string cReturn = GetExtremeGroup(ddlAccountToView.SelectedValue, 2);
            cIdno = cReturn;
            lblrighttext.Text = cIdno;

            Response.Redirect("signup.aspx?placementid=" + lblrighttext.Text + "&grp=2&sponsorid=" + ddlAccountToView.SelectedValue);
        }

        /// <summary>
        /// Returns one member_h row for idno as strings in a 12-slot array: 0 idno, 1 uplno_m1, 2
        /// grp, 3 name joined as sname, fname and mname, 4 to 6 svrdate, mdate and paydate as short
        /// dates, 7 paytyp, 8 spno. Slots 9 to 11 are never set. With no row every slot stays null,
        /// which callers test through slot 0; with several rows the last one read fills the array.
        /// </summary>
        public string[] FindMyUpline(string idno)
        {
            string[] tReturn = new string[12];
            using (SqlConnection con = new SqlConnection(cnString))
            {
                // The rtrim calls strip char padding so the joined name reads as "sname, fname
                // mname" without inner runs of spaces.
                SqlCommand cmd = new SqlCommand("select idno, uplno_m1, grp, spno,rtrim(sname) + ', ' + rtrim(fname) + ' ' + rtrim(mname) as memname, svrdate,mdate,paydate,paytyp from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = idno;
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    tReturn[0] = dr["idno"].ToString();
                    tReturn[1] = dr["uplno_m1"].ToString();
                    tReturn[2] = dr["grp"].ToString();
                    tReturn[3] = dr["memname"].ToString();
                    // ToShortDateString uses the server's current culture, so these strings follow
                    // its date order.
                    tReturn[4] = Convert.ToDateTime(dr["svrdate"]).ToShortDateString();
                    tReturn[5] = Convert.ToDateTime(dr["mdate"]).ToShortDateString();
                    tReturn[6] = Convert.ToDateTime(dr["paydate"]).ToShortDateString();
                    tReturn[7] = dr["paytyp"].ToString();
                    tReturn[8] = dr["spno"].ToString();
                }
                cmd.Dispose();
            }
            return tReturn;
        }

        /// <summary>
        /// An empty search box only sets the message. Otherwise CheckDownline decides and may
        /// overwrite cMsg, which is then shown.
        /// </summary>
        protected void btnfindmember_Click(object sender, EventArgs e)
        {
            if (txtFindIDNumber.Text.Length > 0)
            {
                CheckDownline();
            }
            else
            {
                cMsg = "Invalid ID Number!";
            }
            lblMsg.Text = cMsg;
        }

        /// <summary>
        /// Checks whether the searched id lies in the logged-in member's line. It collects the
        /// searched member (ctr 1) and each ancestor (next ctr) into dt, then looks for
        /// txtPrimaryID among the collected ids. On a match the tree is re-centered on the searched
        /// id; otherwise the center id, name and package labels are blanked.
        /// </summary>
        protected void CheckDownline()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ctr", typeof(int));
            dt.Columns.Add("idno", typeof(string));
            dt.Columns.Add("uplno", typeof(string));
            dt.Columns.Add("grp", typeof(string));
            dt.Columns.Add("spno", typeof(string));
            dt.Columns.Add("memname", typeof(string));
            dt.Columns.Add("svrdate", typeof(DateTime));
            dt.Columns.Add("mdate", typeof(DateTime));
            dt.Columns.Add("paydate", typeof(DateTime));
            dt.Columns.Add("paytyp", typeof(string));
            dt.Columns.Add("rankid", typeof(string));

            DataRow dr1 = null;
            int ctr = 0;
            string idno = "";
            string uplno = "";
            string grp = "";
            string memname = "";
            bool bit = true;
            string svrdate = "";
            string mdate = "";
            string paydate = "";
            string paytyp = "";
            string spno = "";
            string[] cReturned1 = { };

            using (SqlConnection con = new SqlConnection(cnString))
            {
                SqlCommand cmd = new SqlCommand();
                cmd = new SqlCommand("select idno, uplno_m1 as uplno, grp, spno, svrdate,mdate,paydate,paytyp, rtrim(sname) + ', ' + rtrim(fname) + ' ' + rtrim(mname) as memname from member_h where idno=@idno", con);
                cmd.Parameters.Add("@idno", SqlDbType.Char).Value = txtFindIDNumber.Text;
                con.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // An unknown id sets bIsErr, which keeps the upline walk from starting. dt is left
                // empty, so no match is found and the center labels are blanked.
                if (!dr.HasRows)
                {
                    cMsg = "Invalid ID Number";
                    bIsErr = true;
                }
                else
                {
                    while (dr.Read())
                    {
                        // ctr 1 marks the searched member itself; only its uplno is carried into
                        // the walk below.
                        ctr = 1;
                        uplno = dr["uplno"].ToString();
                        dr1 = dt.NewRow();
                        dr1["ctr"] = ctr;
                        dr1["idno"] = dr["idno"].ToString();
                        dr1["uplno"] = dr["uplno"].ToString(); ;
                        dr1["grp"] = dr["grp"].ToString();
                        dr1["spno"] = dr["spno"].ToString();
                        dr1["memname"] = dr["memname"].ToString();
                        dr1["svrdate"] = Convert.ToDateTime(dr["svrdate"]).ToShortDateString();
                        dr1["mdate"] = Convert.ToDateTime(dr["mdate"]).ToShortDateString();
                        dr1["paydate"] = Convert.ToDateTime(dr["paydate"]).ToShortDateString();
                        dr1["paytyp"] = dr["paytyp"].ToString();
                        dr1["spno"] = dr["spno"].ToString();
                        dt.Rows.Add(dr1);
                    }
                }
                cmd.Dispose();
                dr.Dispose();
            }

            // Each pass fetches the current uplno's row, appends it to dt and moves uplno one
            // level up. It stops when the upline has no row, when the new upline is blank, or when
            // an id appears a second time in dt.
            while (bit && !bIsErr)
            {
                cReturned1 = FindMyUpline(uplno);
                if (cReturned1[0] == null)
                {
                    bit = false;
                }
                else
                {
                    ctr = ctr + 1;
                    idno = cReturned1[0];
                    uplno = cReturned1[1];
                    grp = cReturned1[2];
                    memname = cReturned1[3];
                    svrdate = cReturned1[4];
                    mdate = cReturned1[5];
                    paydate = cReturned1[6];
                    paytyp = cReturned1[7];
                    spno = cReturned1[8];
                    // A row with a blank idno is not added, but its uplno still moves the walk
                    // upward.
                    if (idno.Trim().Length > 0)
                    {
                        dr1 = dt.NewRow();
                        dr1["ctr"] = ctr;
                        dr1["idno"] = idno;
                        dr1["uplno"] = uplno;
                        dr1["grp"] = grp;
                        dr1["spno"] = spno;
                        dr1["memname"] = memname;
                        dr1["svrdate"] = svrdate;
                        dr1["mdate"] = mdate;
                        dr1["paydate"] = paydate;
                        dr1["paytyp"] = paytyp;
                        dt.Rows.Add(dr1);
                    }

                    // Apostrophes are doubled so the id can sit inside the quoted filter
                    // expression. A count above 1 means the chain came back to an id already
                    // collected, as in A up to B up to A, and the walk stops with a message.
                    int c = Convert.ToInt16(dt.Compute("Count(idno)", "idno='" + idno.Replace("'", "''") + "'"));
                    if (c > 1)
                    {
                        cMsg = "Found infinite loop on id number: " + idno;
                        bit = false;
                    }

                    // A blank upline marks the top of the chain.
                    if (uplno.Trim().Length <= 0)
                    {
                        bit = false;
                    }


                }
            }

            bool bMatch = false;
            int cntr = 0;
            string lvlMyPrimary = txtPrimaryID.Text;
            string lvlEncIdNum = txtFindIDNumber.Text;
            // Compares each collected id with txtPrimaryID as-is, without trimming. Searching
            // one's own id matches on the first row. Unlike IsInOwnLine, the dropdown's other
            // accounts are not accepted here.
            foreach (DataRow xRow in dt.Rows)
            {
                cntr = cntr + 1;
                lvlEncIdNum = xRow["idno"].ToString();
                if (lvlMyPrimary == lvlEncIdNum)
                {
                    bMatch = true;
                    break;
                }
                else
                {
                    bMatch = false;
                }
            }

            dt.Dispose();
            if (bMatch)
            {
                // A match re-centers the page on the searched id, fills its center details and
                // redraws the slots below it.
                lblCenterIDNo.Text = txtFindIDNumber.Text;
                lblCenterName.Text = WebClass1.GetMemberName(lblCenterIDNo.Text.ToString().Trim());
                lblCenterPackage.Text = WebClass1.GetMemberPackageByIDnumber(lblCenterIDNo.Text.ToString().Trim());
                lblCenterDownline.Text = WebClass1.GetRemainingPoints(lblCenterIDNo.Text.ToString().Trim());
                lblCenterPaydate.Text = FindMyUpline(lblCenterIDNo.Text)[5];
                GetGenea(txtFindIDNumber.Text);
                lblMsg.Text = "";
            }
            else
            {
                // No match blanks only the center id, name and package labels. The Downline and
                // Paydate labels and the slots keep their previous values.
                lblCenterIDNo.Text = "";
                lblCenterName.Text = "";
                lblCenterPackage.Text = "";
            }
            // Runs after both branches, so a loop message set during the walk still shows even
            // when a match was found.
            lblMsg.Text = cMsg;
        }
    }
}
