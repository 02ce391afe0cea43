namespace Dashboard
{
    public partial class addaccount
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Panel pnl_msg;

        protected global::System.Web.UI.WebControls.Label lblMsg;

        protected global::System.Web.UI.WebControls.Panel Panel1;

        protected global::System.Web.UI.WebControls.TextBox txtspno;

        protected global::System.Web.UI.WebControls.TextBox txtspnoname;

        protected global::System.Web.UI.WebControls.Panel pnl_main;

        protected global::System.Web.UI.WebControls.TextBox txtReferenceNo;

        protected global::System.Web.UI.WebControls.TextBox txtActivationNo;

        protected global::System.Web.UI.WebControls.TextBox txtPinNo;

        protected global::System.Web.UI.WebControls.TextBox txtIDNo;

        protected global::System.Web.UI.WebControls.Panel pnl_footer;

        protected global::System.Web.UI.WebControls.Button btnsubmit;

        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;

        protected global::System.Web.UI.WebControls.TextBox txtuplno;

        protected global::System.Web.UI.WebControls.TextBox txtgrp;
    }
}
