namespace Dashboard
{
    public partial class memo
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Panel pnl_header;

        protected global::System.Web.UI.WebControls.Label lblMsg;

        protected global::System.Web.UI.WebControls.DropDownList ddlmemotype;

        protected global::System.Web.UI.WebControls.Panel pnl_main;

        protected global::System.Web.UI.WebControls.MultiView mv_memo;

        protected global::System.Web.UI.WebControls.View mv1;

        protected global::System.Web.UI.WebControls.GridView gv_memo;

        protected global::System.Web.UI.WebControls.View mv2;

        protected global::System.Web.UI.WebControls.TextBox lbltac;

        protected global::System.Web.UI.WebControls.Panel pnl_footer;
    }
}
