namespace Dashboard
{
    public partial class wallet_transfer
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel pnl_header;
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.DropDownList ddlaccounts;
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        protected global::System.Web.UI.WebControls.Panel pnl_wallet;
        protected global::System.Web.UI.WebControls.MultiView MultiView1;
        protected global::System.Web.UI.WebControls.View View1;
        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;
        protected global::System.Web.UI.WebControls.TextBox txtAvailableBalance;
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.DropDownList ddlDestinationIDNumber;
        protected global::System.Web.UI.WebControls.Label lblMemberName;
        protected global::System.Web.UI.WebControls.TextBox txtRemarks;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.View View2;
        protected global::System.Web.UI.WebControls.Label lblConfirmReferenceNo;
        protected global::System.Web.UI.WebControls.Label lblTransferReferenceNo;
        protected global::System.Web.UI.WebControls.Label lblConfirmAmount;
        protected global::System.Web.UI.WebControls.Label lblConfirmDestinationIDNnumber;
        protected global::System.Web.UI.WebControls.Label lblConfirmDestinationMemName;
        protected global::System.Web.UI.WebControls.Label lblConfirmRemarks;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.WebControls.Button btnConfirm;
        protected global::System.Web.UI.WebControls.View View3;
        protected global::System.Web.UI.WebControls.Label lblMessageSuccess;
        protected global::System.Web.UI.WebControls.Button btnSubmit3;
        protected global::System.Web.UI.WebControls.Button btnSubmit4;
    }
}
