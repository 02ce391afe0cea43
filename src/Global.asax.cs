/*
 * Registers the application's URL routes and its script and style bundles once, when the
 * application starts, by passing the global route and bundle tables to RouteConfig and
 * BundleConfig.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace Dashboard
{
    public class Global : HttpApplication
    {
        void Application_Start(object sender, EventArgs e)
        {
            // Code that runs on application startup
            RouteConfig.RegisterRoutes(System.Web.Routing.RouteTable.Routes);
            BundleConfig.RegisterBundles(System.Web.Optimization.BundleTable.Bundles);
        }
    }
}
