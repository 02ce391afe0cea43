/*
 * Registers three script bundles with the ASP.NET optimization framework, so a page can reference
 * each group by its virtual path, such as ~/bundles/MsAjaxJs, and receive the listed files as one
 * combined request.
 */
using System.Web.Optimization;

namespace Dashboard
{
    public class BundleConfig
    {
        /// <summary>
        /// Files in each bundle are emitted in the order they are listed. The modernizr bundle uses
        /// a wildcard, so it takes in every file under Scripts whose name matches modernizr-*.
        /// </summary>
        public static void RegisterBundles(BundleCollection bundles)
        {
            // WebForms 脚本
            bundles.Add(new ScriptBundle("~/bundles/WebFormsJs").Include(
                "~/Scripts/WebForms/WebForms.js",
                "~/Scripts/WebForms/WebUIValidation.js",
                "~/Scripts/WebForms/MenuStandards.js",
                "~/Scripts/WebForms/Focus.js",
                "~/Scripts/WebForms/GridView.js",
                "~/Scripts/WebForms/DetailsView.js",
                "~/Scripts/WebForms/TreeView.js",
                "~/Scripts/WebForms/WebParts.js"));

            // Microsoft Ajax 脚本
            bundles.Add(new ScriptBundle("~/bundles/MsAjaxJs").Include(
                            "~/Scripts/WebForms/MsAjax/MicrosoftAjax.js",
                            "~/Scripts/WebForms/MsAjax/MicrosoftAjaxApplicationServices.js",
                            "~/Scripts/WebForms/MsAjax/MicrosoftAjaxTimer.js",
                            "~/Scripts/WebForms/MsAjax/MicrosoftAjaxWebForms.js"));

            // 根据需要使用 Modernizr 开发，随后再在 https://modernizr.com/download? 上生成生产就绪的脚本。
            // 使用预先生成的脚本版本可获得更好的性能。
            bundles.Add(new ScriptBundle("~/bundles/modernizr").Include(
                            "~/Scripts/modernizr-*"));
        }
    }
}
