namespace Dashboard
{
    public partial class product_inventory
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel pnl_header;
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.DropDownList ddlaccounts;
        protected global::System.Web.UI.WebControls.DropDownList ddloption;
        protected global::System.Web.UI.WebControls.Panel pnl_dateranged;
        protected global::System.Web.UI.WebControls.TextBox txtFrom;
        protected global::AjaxControlToolkit.CalendarExtender txtFrom_CalendarExtender;
        protected global::System.Web.UI.WebControls.TextBox txtTo;
        protected global::AjaxControlToolkit.CalendarExtender txtTo_CalendarExtender;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        protected global::System.Web.UI.WebControls.GridView gv_productlist;
        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;
    }
}
