namespace Dashboard
{
    public partial class order_product_summary
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel pnl_header;
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.DropDownList ddlstatus;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        protected global::System.Web.UI.WebControls.GridView gv_orders;
        protected global::System.Web.UI.WebControls.Panel pnl_footer;
        protected global::System.Web.UI.WebControls.Button btnPopUp;
        protected global::System.Web.UI.WebControls.Panel Panel2;
        protected global::System.Web.UI.WebControls.Label lblSelectedSource;
        protected global::System.Web.UI.WebControls.Label lblSelectedRefNo;
        protected global::System.Web.UI.WebControls.Label lblSelectedIDNo;
        protected global::System.Web.UI.WebControls.Button btnClose;
        protected global::System.Web.UI.WebControls.GridView gv_ordereditems;
        protected global::AjaxControlToolkit.ModalPopupExtender ModalPopupExtender1;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;
    }
}
