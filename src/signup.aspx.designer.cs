namespace Dashboard
{
    public partial class signup
    {
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.Panel pnl_activation_info;
        protected global::System.Web.UI.WebControls.TextBox txtReferenceNo;
        protected global::System.Web.UI.WebControls.TextBox txtActivationNo;
        protected global::System.Web.UI.WebControls.TextBox txtPinNo;
        protected global::System.Web.UI.WebControls.TextBox txtIDNo;
        protected global::System.Web.UI.WebControls.TextBox txtPrimaryID;
        protected global::System.Web.UI.WebControls.Panel pnl_sponsor_info;
        protected global::System.Web.UI.WebControls.TextBox txtSponsorNo;
        protected global::System.Web.UI.WebControls.TextBox txtSponsorName;
        protected global::System.Web.UI.WebControls.Panel pnl_upline_info;
        protected global::System.Web.UI.WebControls.DropDownList ddlBinaryGroup;
        protected global::System.Web.UI.WebControls.TextBox txtBinaryUplineNo;
        protected global::System.Web.UI.WebControls.TextBox txtBinaryUplineName;
        protected global::System.Web.UI.WebControls.Panel pnl_personal_info;
        protected global::System.Web.UI.WebControls.TextBox txtFirstName;
        protected global::System.Web.UI.WebControls.TextBox txtLastName;
        protected global::System.Web.UI.WebControls.TextBox txtMiddleName;
        protected global::System.Web.UI.WebControls.TextBox txtbdate;
        protected global::AjaxControlToolkit.CalendarExtender txtbdate_CalendarExtender;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList dllCountryCode;
        protected global::System.Web.UI.WebControls.TextBox txtmobileno;
        protected global::System.Web.UI.WebControls.TextBox txtEmailAddress;
        protected global::System.Web.UI.WebControls.TextBox txtaddress;
        protected global::System.Web.UI.WebControls.TextBox txtUserName;
        protected global::System.Web.UI.WebControls.TextBox txtPassword;
        protected global::System.Web.UI.WebControls.TextBox txtConfirmPassword;
        protected global::System.Web.UI.WebControls.CheckBox chkAgreement;
        protected global::System.Web.UI.WebControls.Panel pnl_controlpanel;
        protected global::System.Web.UI.WebControls.Button btnsubmit;
    }
}
