namespace Dashboard
{
    public partial class home
    {
        protected global::System.Web.UI.WebControls.Label lbldsccomm;

        protected global::System.Web.UI.WebControls.Label lblgrpcomm;

        protected global::System.Web.UI.WebControls.Label lblunicomm;

        protected global::System.Web.UI.WebControls.Label lblgrosscomm;

        protected global::System.Web.UI.WebControls.Panel pnl_account;

        protected global::System.Web.UI.WebControls.Label Label2;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.Label Label3;

        protected global::System.Web.UI.WebControls.GridView gv_accounts;

        protected global::System.Web.UI.WebControls.DropDownList ddlweeklycomm;

        protected global::System.Web.UI.WebControls.Panel pnl_weeklycomm;

        protected global::System.Web.UI.WebControls.GridView gv_weeklycomm;
    }
}
