namespace Dashboard
{
    public partial class myproduct_transfer
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Panel pnl_header;

        protected global::System.Web.UI.WebControls.Label lblMsg;

        protected global::System.Web.UI.WebControls.Panel pnl_main;

        protected global::System.Web.UI.WebControls.Panel pnl_footer;
    }
}
