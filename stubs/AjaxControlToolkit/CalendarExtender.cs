// Stand-in for AjaxControlToolkit's CalendarExtender, written for this project: it renders a
// browser date picker beside its TargetControlID text box and writes the picked date into that
// text box in Format.
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class CalendarExtender : Control
    {
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? ""; }
            set { ViewState["TargetControlID"] = value; }
        }

        // A .NET custom date format such as M/d/yyyy.
        public string Format
        {
            get { return (string)ViewState["Format"]; }
            set { ViewState["Format"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            Control target = NamingContainer.FindControl(TargetControlID);
            if (target == null)
                throw new HttpException("CalendarExtender '" + ID + "': no control '" + TargetControlID + "'.");
            DateTime date;
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "date");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            if (DateTime.TryParseExact(((ITextControl)target).Text, Format, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                writer.AddAttribute(HtmlTextWriterAttribute.Value, date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            // The picker gives yyyy-MM-dd; the tokens of Format are filled from its parts.
            writer.AddAttribute(HtmlTextWriterAttribute.Onchange,
                "var p=this.value.split('-');if(p.length==3)document.getElementById('" + target.ClientID + "').value='"
                + HttpUtility.JavaScriptStringEncode(Format) + "'.replace(/yyyy|MM|M|dd|d/g,function(t){"
                + "return t=='yyyy'?p[0]:t=='MM'?p[1]:t=='dd'?p[2]:t=='M'?+p[1]:+p[2];});", true);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
