namespace ASP
{
    using System;
    using System.Collections.Generic;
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
    
    using PagedList;
    using PagedList.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.CSharp.CSharpRazorViewGenerator", "2.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Wiki/Index.cshtml")]
    public class _Page_Views_Wiki_Index_cshtml : System.Web.Mvc.WebViewPage<System.Collections.Generic.IEnumerable<Evmeto.Web.AutomationCatalogue.Models.WikiItem>>
    {
#line hidden

        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }

        #line hidden
        public _Page_Views_Wiki_Index_cshtml()
        {
        }

        public override void Execute()
        {

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

                      
    ViewBag.Title = ViewBag.WikiName;


WriteLiteral("\r\n\r\n");

                   Write(Scripts.Render("~/bundles/wiki/index"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n<ol");

WriteLiteral(" id=\"wiki-breadcrumbs\"");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li");

WriteLiteral(" class=\"current\"");

WriteLiteral("><a");

WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral(">");

            
            
            #line 15 "..\..\Views\Wiki\Index.cshtml"
       Write(ViewBag.WikiName);

            
            #line default
            #line hidden
WriteLiteral("</a></li>\r\n</ol>\r\n\r\n");

            
            
            #line 17 "..\..\Views\Wiki\Index.cshtml"
     if (Convert.ToBoolean(ViewBag.wikiCardView))
    {

            
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"WikiContent\"");

WriteLiteral(">");

            
            
            #line 19 "..\..\Views\Wiki\Index.cshtml"
                                         Write(Html.Action("WikiCards"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            
            #line 20 "..\..\Views\Wiki\Index.cshtml"
    }
    else
    {

            
            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"WikiContent\"");

WriteLiteral(">");

            
            
            #line 22 "..\..\Views\Wiki\Index.cshtml"
                                         Write(Html.Action("WikiTable"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");

            
            
            #line 23 "..\..\Views\Wiki\Index.cshtml"
    }

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
