/*
 * Shows the logged-in member's account details on first load. The session gives the ID number,
 * then GetMemberDetails fills the labels from the primary account table and the text boxes from
 * the account information table. Postbacks do not reload, so edits typed into the boxes survive.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web.UI;
using Dashboard.Model;

namespace Dashboard
{
    public partial class profile : System.Web.UI.Page
    {
        public bool bIsErr;
        public DateTime dSvrDate = WebClass1.GetSeverDate();
        public string cnString = WebClass1.GetConnectionString();
        public string cMsg = "";
        public string cSessionCID = "";
        public string cFname = "";
        public string cSname = "";
        public string cFullname = "";
        public string cIDNo = "";

        protected void Page_Load(System.Object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				this.cSessionCID = WebClass1.GetSessionCID();
                this.cIDNo = WebClass1.GetSessionIDNo(this.cSessionCID);

                GetMemberDetails();
			}
		}

        protected void GetMemberDetails()
        {
            DataTable dt;
            dt = WebClass1.GetPrimaryAccountDetails(this.cIDNo.ToString().Trim());

            // When several rows come back, each one overwrites the controls, so the last row is
            // shown. An empty table leaves the controls as they were.
            foreach (DataRow dr in dt.Rows)
            {
                lblidno.Text = dr["primaryid"].ToString().Trim();
                lblname.Text = dr["recip"].ToString().Trim();
                lblpackage.Text = WebClass1.GetPackageName(dr["pkagecod"].ToString().Trim());
                txtBirthdate.Text = dr["bdate"].ToString().Trim();
            }

            dt.Dispose();

            DataTable dt2;
            dt2 = WebClass1.GetAccountInformation(this.cIDNo.ToString().Trim());

            // The same last-row-wins rule applies to the contact fields.
            foreach (DataRow dr2 in dt2.Rows)
            {
                txtemailadd.Text = dr2["emailadd"].ToString().Trim();
                txtmobileno.Text = dr2["mobileno"].ToString().Trim();
                txtaddress.Text = dr2["homadd"].ToString().Trim();             
            }

            dt2.Dispose();
        }

        protected void UpdateDetails(string idno)
		{
		}
	}


}
