namespace Dashboard
{
    public partial class myprofile
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Label lblmsg;
        protected global::System.Web.UI.WebControls.Panel pnl_personalinfo;
        protected global::System.Web.UI.WebControls.Label lblpfMsg;
        protected global::System.Web.UI.WebControls.Label txtprimaryid;
        protected global::System.Web.UI.WebControls.Label txtrecip;
        protected global::System.Web.UI.WebControls.Label txtpackage;
        protected global::System.Web.UI.WebControls.DropDownList ddlgender;
        protected global::System.Web.UI.WebControls.DropDownList ddlcivilstat;
        protected global::System.Web.UI.WebControls.DropDownList ddlnationality;
        protected global::System.Web.UI.WebControls.TextBox txtbdate;
        protected global::AjaxControlToolkit.CalendarExtender txtbdate_CalendarExtender;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList dllCountryCode;
        protected global::System.Web.UI.WebControls.TextBox txtmobileno;
        protected global::System.Web.UI.WebControls.TextBox txtemailadd;
        protected global::System.Web.UI.WebControls.TextBox txtemcontactperson;
        protected global::System.Web.UI.WebControls.TextBox txtemmobileno;
        protected global::System.Web.UI.WebControls.TextBox txtaddress;
        protected global::System.Web.UI.WebControls.Button btnUpdateProfile;
        protected global::System.Web.UI.WebControls.Panel pnl_identification;
        protected global::System.Web.UI.WebControls.Label lblmsgid;
        protected global::System.Web.UI.WebControls.DropDownList ddlidlist;
        protected global::System.Web.UI.WebControls.TextBox txtidcnumber;
        protected global::System.Web.UI.WebControls.TextBox txtidcname;
        protected global::System.Web.UI.WebControls.Panel pnl_card_image;
        protected global::System.Web.UI.WebControls.Image img_idcfront;
        protected global::System.Web.UI.WebControls.FileUpload fileupload_idcfront;
        protected global::System.Web.UI.WebControls.Button btn_idcfrontupload;
        protected global::System.Web.UI.WebControls.Button btn_addidc;
        protected global::System.Web.UI.WebControls.GridView gv_member_id;
        protected global::System.Web.UI.WebControls.Panel pnl_bank_details;
        protected global::System.Web.UI.WebControls.Label lblbdmsg;
        protected global::System.Web.UI.WebControls.DropDownList ddlbanklist;
        protected global::System.Web.UI.WebControls.TextBox txtaccountno;
        protected global::System.Web.UI.WebControls.TextBox txtaccountname;
        protected global::System.Web.UI.WebControls.Panel pnl_bank_image;
        protected global::System.Web.UI.WebControls.Image img_front;
        protected global::System.Web.UI.WebControls.FileUpload fileupload_front;
        protected global::System.Web.UI.WebControls.Button btn_uploadfront;
        protected global::System.Web.UI.WebControls.Button btnaddbank;
        protected global::System.Web.UI.WebControls.GridView gv_bank_list;
        protected global::System.Web.UI.WebControls.Label lblpwMsg;
        protected global::System.Web.UI.WebControls.TextBox txtusername;
        protected global::System.Web.UI.WebControls.TextBox txtoldpassword;
        protected global::System.Web.UI.WebControls.TextBox txtnewpassword;
        protected global::System.Web.UI.WebControls.TextBox txtconfirmpassword;
        protected global::System.Web.UI.WebControls.Button btnupdatepassword;
    }
}
