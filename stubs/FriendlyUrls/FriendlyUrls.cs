// Stand-in for the Microsoft.AspNet.FriendlyUrls library, written for this project: extensionless
// URLs (/home reaches ~/home.aspx) and the switch-view route that ViewSwitcher links to.
using System;
using System.Web;
using System.Web.Hosting;
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Microsoft.AspNet.FriendlyUrls
{
    // Off: requests for page.aspx are served as they are, not redirected to /page.
    public enum RedirectMode { Off }

    public class FriendlyUrlSettings
    {
        public RedirectMode AutoRedirectMode { get; set; }
    }

    public static class RouteCollectionExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes, FriendlyUrlSettings settings)
        {
            routes.Add(WebFormsFriendlyUrlResolver.SwitchViewRouteName,
                new SwitchViewRoute("__FriendlyUrls_SwitchView/{view}"));
            routes.Add(new ExtensionlessRoute());
        }
    }

    // /page (no extension) -> ~/page.aspx when that file exists. Existing files and folders
    // (the site root among them) never reach the routes, as RouteExistingFiles is false.
    class ExtensionlessRoute : RouteBase
    {
        public override RouteData GetRouteData(HttpContextBase httpContext)
        {
            string path = httpContext.Request.AppRelativeCurrentExecutionFilePath.TrimEnd('/');
            if (path.Length < 3 || VirtualPathUtility.GetExtension(path) != "") return null;
            string page = path + ".aspx";
            if (!HostingEnvironment.VirtualPathProvider.FileExists(page)) return null;
            return new RouteData(this, new PageRouteHandler(page));
        }

        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            return null;
        }
    }

    // Stores the chosen view in a cookie and sends the user back to ReturnUrl.
    class SwitchViewRoute : Route, IRouteHandler, IHttpHandler
    {
        public SwitchViewRoute(string url) : base(url, null) { RouteHandler = this; }

        // "tilde" only asks for the route's own (application-relative) path: it is no route value.
        public override VirtualPathData GetVirtualPath(RequestContext requestContext, RouteValueDictionary values)
        {
            var own = new RouteValueDictionary(values);
            own.Remove("tilde");
            return base.GetVirtualPath(requestContext, own);
        }

        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            requestContext.HttpContext.Items[this] = requestContext.RouteData.Values["view"];
            return this;
        }

        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            var cookie = new HttpCookie(WebFormsFriendlyUrlResolver.ViewCookieName, (string)context.Items[this]);
            cookie.Path = context.Request.ApplicationPath;
            context.Response.Cookies.Add(cookie);
            string returnUrl = context.Request.QueryString["ReturnUrl"];
            context.Response.Redirect(string.IsNullOrEmpty(returnUrl) || returnUrl[0] != '/' ? "~/" : returnUrl, false);
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public class WebFormsFriendlyUrlResolver
    {
        internal const string SwitchViewRouteName = "AspNet.FriendlyUrls.SwitchView";
        internal const string ViewCookieName = "__FriendlyUrls_View";

        // The view chosen through the switch-view route, else what the browser is.
        public static bool IsMobileView(HttpContextBase httpContext)
        {
            HttpCookie chosen = httpContext.Request.Cookies[ViewCookieName];
            if (chosen != null && chosen.Value != "")
                return string.Equals(chosen.Value, "Mobile", StringComparison.OrdinalIgnoreCase);
            return httpContext.Request.Browser.IsMobileDevice;
        }
    }
}
