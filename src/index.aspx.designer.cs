namespace Dashboard
{
    public partial class index
    {
        protected global::System.Web.UI.WebControls.Label lblMsg;

        protected global::System.Web.UI.WebControls.TextBox txtusername;

        protected global::System.Web.UI.WebControls.TextBox txtpassword;

        protected global::System.Web.UI.WebControls.Button btnLogin;
    }
}
