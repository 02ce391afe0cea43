namespace Dashboard {
    
    
    public partial class order_package {
        
        /// <summary>
        /// ScriptManager1 control.
        /// </summary>
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        
        /// <summary>
        /// pnl_header control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnl_header;
        
        /// <summary>
        /// lblMsg control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblMsg;
        
        /// <summary>
        /// pnl_main control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnl_main;
        
        /// <summary>
        /// MultiView control.
        /// </summary>
        protected global::System.Web.UI.WebControls.MultiView MultiView;
        
        /// <summary>
        /// vv1 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.View vv1;
        
        /// <summary>
        /// UpdatePanel0 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel0;
        
        /// <summary>
        /// ddlocation control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlocation;
        
        /// <summary>
        /// lblemail control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblemail;

        /// <summary>
        /// lblconno control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblconno;

        /// <summary>
        /// lblcountry control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcountry;

        /// <summary>
        /// lblprovince control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblprovince;

        /// <summary>
        /// lblcity control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcity;

        /// <summary>
        /// lblbrgy control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblbrgy;

        /// <summary>
        /// lbladdress control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbladdress;
        
        /// <summary>
        /// btnvv2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnvv2;
        
        /// <summary>
        /// vv2 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.View vv2;
        
        /// <summary>
        /// UpdatePanel1 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        /// <summary>
        /// txtRefno control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtRefno;
        
        /// <summary>
        /// ddlacctype control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlacctype;
        
        /// <summary>
        /// ddlpackage control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlpackage;
        
        /// <summary>
        /// ddlpackageincl control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlpackageincl;
        
        /// <summary>
        /// txtidno control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtidno;
        
        /// <summary>
        /// lblcname control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcname;
        
        /// <summary>
        /// lblcnamesub control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcnamesub;
        
        /// <summary>
        /// pnl_memberinfo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnl_memberinfo;
        
        /// <summary>
        /// txtfname control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtfname;
        
        /// <summary>
        /// txtmname control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtmname;
        
        /// <summary>
        /// txtlname control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtlname;
        
        /// <summary>
        /// pnl_payment control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnl_payment;
        
        /// <summary>
        /// ddlPaymentMode control.
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddlPaymentMode;
        
        /// <summary>
        /// FileUpload control.
        /// </summary>
        protected global::System.Web.UI.WebControls.FileUpload FileUpload;
        
        /// <summary>
        /// btnUpload control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnUpload;
        
        /// <summary>
        /// img_payment control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Image img_payment;
        
        /// <summary>
        /// txtTranno control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtTranno;
        
        /// <summary>
        /// txtAmount control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtAmount;
        
        /// <summary>
        /// btnAddPayment control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnAddPayment;
        
        /// <summary>
        /// lblTotAmt control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblTotAmt;

        /// <summary>
        /// btnvv3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnvv3;
        
        /// <summary>
        /// btnback control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnback;
        
        /// <summary>
        /// vv3 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.View vv3;
        
        /// <summary>
        /// UpdatePanel2 control.
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        
        /// <summary>
        /// lblcrefno control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcrefno;
        
        /// <summary>
        /// lblcSoldTo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcSoldTo;
        
        /// <summary>
        /// lblcpackage control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcpackage;
        
        /// <summary>
        /// lblcInclusion control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcInclusion;
        
        /// <summary>
        /// lblpkageamt control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblpkageamt;
        
        /// <summary>
        /// lblcBranch control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcBranch;
        
        /// <summary>
        /// lblcEmail control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcEmail;
        
        /// <summary>
        /// lblcContactNo control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcContactNo;
        
        /// <summary>
        /// lblcCountry control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcCountry;
        
        /// <summary>
        /// lblcProvince control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcProvince;
        
        /// <summary>
        /// lblcCity control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcCity;
        
        /// <summary>
        /// lblcBrgy control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcBrgy;
        
        /// <summary>
        /// lblcAddress control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblcAddress;
        
        /// <summary>
        /// btnSubmit control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        
        /// <summary>
        /// btnnewtrans control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnnewtrans;
        
        /// <summary>
        /// btnvv4 control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btnvv4;
        
        /// <summary>
        /// pnl_footer control.
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnl_footer;
        
        /// <summary>
        /// txtprimaryid control.
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txtprimaryid;
    }
}
