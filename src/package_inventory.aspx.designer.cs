namespace Dashboard
{
    public partial class package_inventory
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel pnl_header;
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.DropDownList ddlstatus;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        protected global::System.Web.UI.WebControls.GridView gv_packagelist;
        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;
    }
}
