/*
 * Works out whether the request is in the friendly-URL mobile view and builds a link to the other
 * view that returns to the current page afterwards.
 */
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.AspNet.FriendlyUrls;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Dashboard
{
    public partial class ViewSwitcher : System.Web.UI.UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));
            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            // Only show the link if the mobile view is enabled
            var switchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
            RouteBase switchViewRoute = RouteTable.Routes[switchViewRouteName];
            if (switchViewRoute == null)
            {
                // Mobile view not enabled (or SwitchView route was renamed)
                Visible = false;
                return;
            }

            // Builds the switch route's URL, passing the other view's name as the target view.
            SwitchUrl = GetRouteUrl(switchViewRouteName,
                                       new { view = AlternateView, tilde = true });

            // The raw URL is encoded so that its own query string survives as a single ReturnUrl
            // value.
            SwitchUrl += "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
        }
    }
}
