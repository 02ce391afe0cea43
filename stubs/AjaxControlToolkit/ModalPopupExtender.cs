// Stand-in for AjaxControlToolkit's ModalPopupExtender, written for this project: it renders its
// PopupControlID panel shown (over a page-wide background) or hidden. Show() shows it from
// the server; TargetControlID shows it and CancelControlID hides it in the browser. The choice is
// kept in a hidden field, so it survives postbacks.
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class ModalPopupExtender : Control, IPostBackDataHandler
    {
        bool shown;

        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? ""; }
            set { ViewState["TargetControlID"] = value; }
        }

        public string PopupControlID
        {
            get { return (string)ViewState["PopupControlID"] ?? ""; }
            set { ViewState["PopupControlID"] = value; }
        }

        public string CancelControlID
        {
            get { return (string)ViewState["CancelControlID"] ?? ""; }
            set { ViewState["CancelControlID"] = value; }
        }

        public void Show() { shown = true; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresPostBack(this);
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            shown = postCollection[postDataKey] == "1";
            return false;
        }

        public void RaisePostDataChangedEvent() { }

        Control Find(string id)
        {
            Control c = NamingContainer.FindControl(id);
            if (c == null)
                throw new HttpException("ModalPopupExtender '" + ID + "': no control '" + id + "'.");
            return c;
        }

        string Script(bool show)
        {
            string display = show ? "block" : "none";
            return "document.getElementById('" + ClientID + "').value='" + (show ? "1" : "0") + "';"
                + "document.getElementById('" + Find(PopupControlID).ClientID + "').style.display='" + display + "';"
                + "document.getElementById('" + ClientID + "_bg').style.display='" + display + "';return false;";
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            var popup = (WebControl)Find(PopupControlID);
            popup.Style["position"] = "fixed";
            popup.Style["z-index"] = "10001";
            // The popup is pinned at 10% from the top and left in this stub, while the toolkit's
            // ModalPopupExtender centers it in the window unless its X and Y are set.
            popup.Style["top"] = "10%";
            popup.Style["left"] = "10%";
            if (popup.BackColor.IsEmpty && popup.CssClass == "") popup.Style["background-color"] = "#fff";
            popup.Style["display"] = shown ? "block" : "none";
            if (TargetControlID != "") ((IAttributeAccessor)Find(TargetControlID)).SetAttribute("onclick", Script(true));
            if (CancelControlID != "") ((IAttributeAccessor)Find(CancelControlID)).SetAttribute("onclick", Script(false));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" id=\"" + ClientID + "\" value=\"" + (shown ? "1" : "0") + "\" />");
            writer.Write("<div id=\"" + ClientID + "_bg\" style=\"position:fixed;left:0;top:0;width:100%;height:100%;z-index:10000;"
                + "background:rgba(0,0,0,.5);" + (shown ? "" : "display:none") + "\"></div>");
        }
    }
}
