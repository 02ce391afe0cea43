namespace Dashboard
{
    public partial class beta_order_product
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Panel pnl_header;
        protected global::System.Web.UI.WebControls.Label lblMsg;
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        protected global::System.Web.UI.WebControls.MultiView MultiView;
        protected global::System.Web.UI.WebControls.View vv1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel0;
        protected global::System.Web.UI.WebControls.DropDownList ddlocation;
        protected global::System.Web.UI.WebControls.Label lblemail;
        protected global::System.Web.UI.WebControls.Label lblconno;
        protected global::System.Web.UI.WebControls.Label lblcountry;
        protected global::System.Web.UI.WebControls.Label lblprovince;
        protected global::System.Web.UI.WebControls.Label lblcity;
        protected global::System.Web.UI.WebControls.Label lblbrgy;
        protected global::System.Web.UI.WebControls.Label lbladdress;
        protected global::System.Web.UI.WebControls.Button btnvv2;
        protected global::System.Web.UI.WebControls.View vv2;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.Label txtrefno;
        protected global::System.Web.UI.WebControls.DropDownList ddlItem;
        protected global::System.Web.UI.WebControls.TextBox txtItemPrice;
        protected global::System.Web.UI.WebControls.TextBox txtPPVProducts;
        protected global::System.Web.UI.WebControls.DropDownList ddlqty;
        protected global::System.Web.UI.WebControls.Button btnAddItem;
        protected global::System.Web.UI.WebControls.Label lblcname;
        protected global::System.Web.UI.WebControls.Label lblcnamesub;
        protected global::System.Web.UI.WebControls.Panel pnl_item_list;
        protected global::System.Web.UI.WebControls.GridView gv_itemlist;
        protected global::System.Web.UI.WebControls.Panel pnl_payment;
        protected global::System.Web.UI.WebControls.Button btnvv3;
        protected global::System.Web.UI.WebControls.Button btnback;
        protected global::System.Web.UI.WebControls.View vv3;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Label lblcrefno;
        protected global::System.Web.UI.WebControls.Label lblcIDNumber;
        protected global::System.Web.UI.WebControls.Label lblcSoldTo;
        protected global::System.Web.UI.WebControls.GridView gv_order_summary;
        protected global::System.Web.UI.WebControls.Label label3;
        protected global::System.Web.UI.WebControls.Label lblgrossamt;
        protected global::System.Web.UI.WebControls.Label label5;
        protected global::System.Web.UI.WebControls.Label lblwTax;
        protected global::System.Web.UI.WebControls.Label label1;
        protected global::System.Web.UI.WebControls.Label lbltotal;
        protected global::System.Web.UI.WebControls.Label lblcBranch;
        protected global::System.Web.UI.WebControls.Label lblcEmail;
        protected global::System.Web.UI.WebControls.Label lblcContactNo;
        protected global::System.Web.UI.WebControls.Label lblcCountry;
        protected global::System.Web.UI.WebControls.Label lblcProvince;
        protected global::System.Web.UI.WebControls.Label lblcCity;
        protected global::System.Web.UI.WebControls.Label lblcBrgy;
        protected global::System.Web.UI.WebControls.Label lblcAddress;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnnewtrans;
        protected global::System.Web.UI.WebControls.Button btnvv4;
        protected global::System.Web.UI.WebControls.Panel pnl_footer;
        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;
    }
}
