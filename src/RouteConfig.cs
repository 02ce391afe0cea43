/*
 * Turns on extensionless friendly URLs for the application's route table, with automatic
 * redirection from .aspx addresses switched off.
 */
using System.Web.Routing;
using Microsoft.AspNet.FriendlyUrls;

namespace Dashboard
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            var settings = new FriendlyUrlSettings();
            settings.AutoRedirectMode = RedirectMode.Off;
            routes.EnableFriendlyUrls(settings);
        }
    }
}
