/*
 * Display template that turns a DateTime into an empty span whose data-date attribute holds the
 * milliseconds elapsed since 1970-01-01 00:00. The span has no text of its own; the number is the
 * only output.
 */
namespace ASP {
    #line 1 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
    using System;
    
    #line default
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
    
    #line 2 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden
    
    
    #line 8 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
    using PagedList;
    
    #line default
    #line hidden
    
    #line 9 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
    using PagedList.Mvc;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
    using Evmeto.Web.AutomationCatalogue.Models;
    
    #line default
    #line hidden
    
    #line 5 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
    using Evmeto.Web.AutomationCatalogue.Extensions;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Shared/DisplayTemplates/Datetime.cshtml")]
    public class _Page_Views_Shared_DisplayTemplates_DateTime_cshtml : System.Web.Mvc.WebViewPage<System.DateTime> {
        public _Page_Views_Shared_DisplayTemplates_DateTime_cshtml() {
        }
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute() {
WriteLiteral("<span");

WriteLiteral(" data-date=\"");

            
            #line 1 "..\..\Views\Shared\DisplayTemplates\Datetime.cshtml"
               // Subtract works on raw ticks and ignores DateTime.Kind. Example: 1970-01-02 00:00
               // gives 86400000, and dates before 1970 give negative numbers. A time with
               // sub-millisecond ticks gives a fractional value, written in the current culture's
               // number format.
               Write(Model.Subtract(new DateTime(1970, 1, 1)).TotalMilliseconds);

            
            #line default
            #line hidden
WriteLiteral("\"");

// Closes the opening tag and the element together, leaving the span empty.
WriteLiteral("></span>");

        }
    }
}
#pragma warning restore 1591
