namespace Dashboard
{
    public partial class weeklycommission
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Panel pnl_header;

        protected global::System.Web.UI.WebControls.Label lblMsg;

        protected global::System.Web.UI.WebControls.DropDownList ddlaccounts;

        protected global::System.Web.UI.WebControls.DropDownList ddlPeriodCovered;

        protected global::System.Web.UI.WebControls.Panel pnl_main;

        protected global::System.Web.UI.WebControls.GridView gv_commission;

        protected global::System.Web.UI.WebControls.Panel pnl_footer;
    }
}
