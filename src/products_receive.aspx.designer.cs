namespace Dashboard
{
    public partial class products_receive
    {
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        protected global::System.Web.UI.WebControls.TextBox txtIDNumber;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.MultiView MultiView1;
        protected global::System.Web.UI.WebControls.View View1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
