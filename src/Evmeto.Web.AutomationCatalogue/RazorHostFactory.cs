using System.Reflection;

namespace Evmeto.Web.AutomationCatalogue
{
    /// <summary>
    /// The Razor host of the views compiled at run time (Views/web.config): their ApplicationInstance is typed as
    /// MvcApplication, because ASP.global_asax is both the compiled views' class and the one ASP.NET makes from
    /// Global.asax.
    /// </summary>
    public class RazorHostFactory : System.Web.Mvc.MvcWebRazorHostFactory
    {
        public override System.Web.WebPages.Razor.WebPageRazorHost CreateHost(string virtualPath, string physicalPath)
        {
            var host = base.CreateHost(virtualPath, physicalPath);
            // The property is internal to WebPages; it is what Razor types ApplicationInstance by.
            typeof(System.Web.WebPages.Razor.WebPageRazorHost)
                .GetProperty("GlobalAsaxTypeName", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(host, typeof(MvcApplication).FullName);
            return host;
        }
    }
}
