#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    using Evmeto.Web.AutomationCatalogue;
    using Evmeto.Web.AutomationCatalogue.Models;
    using Evmeto.Web.AutomationCatalogue.ViewModels;
    using System.Web.UI.WebControls;
    
    using Evmeto.Web.AutomationCatalogue.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/_ViewStart.cshtml")]
    public class _Page_Views__ViewStart_cshtml : System.Web.Mvc.ViewStartPage
    {
        public _Page_Views__ViewStart_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
            
            #line 5 "..\..\_ViewStart.cshtml"
  
    bool isCompact = Request.QueryString.Get("compact") != null && 
                     Request.QueryString.Get("compact").AsBool();


            
            #line default
            #line hidden
            
            #line 10 "..\..\_ViewStart.cshtml"

Layout = (isCompact ? "~/Views/Shared/_CompactLayout.cshtml" : "~/Views/Shared/_Layout.cshtml");


            
            #line default
            #line hidden
WriteLiteral("  \r\n");

        }
    }
}
#pragma warning restore 1591
