namespace ASP
{
    using Microsoft.CSharp.RuntimeBinder;
#line 1 "..\..\Search\WikiTable.cshtml"
    using System;
    
#line default
#line hidden
    
#line 6 "..\..\Search\WikiTable.cshtml"
    using System.Web;
    
#line default
#line hidden
    
#line 7 "..\..\Search\WikiTable.cshtml"
    using System.Web.Mvc;
    
#line default
#line hidden
    
#line 8 "..\..\Search\WikiTable.cshtml"
    using System.Web.Mvc.Ajax;
    
#line default
#line hidden
    
#line 9 "..\..\Search\WikiTable.cshtml"
    using System.Web.Mvc.Html;
    
#line default
#line hidden
    
#line 10 "..\..\Search\WikiTable.cshtml"
    using System.Web.Optimization;
    
#line default
#line hidden
    
#line 11 "..\..\Search\WikiTable.cshtml"
    using System.Web.Routing;
    
#line default
#line hidden
    
#line 12 "..\..\Search\WikiTable.cshtml"
    using Evmeto.Web.AutomationCatalogue;
    
#line default
#line hidden
    
#line 13 "..\..\Search\WikiTable.cshtml"
    using Evmeto.Web.AutomationCatalogue.Helpers;
    
#line default
#line hidden
    
#line 14 "..\..\Search\WikiTable.cshtml"
    using Evmeto.Web.AutomationCatalogue.Models;
    
#line default
#line hidden
    using Microsoft.CSharp;
    using PagedList;
    using PagedList.Mvc;
    
    using System.ComponentModel.DataAnnotations;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Security.Claims;
    using System.Security.Permissions;
    using System.Web.Script.Serialization;
    using System.Web.Configuration;
    using System.Web.Razor;
    using System.Web.Caching;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Search/WikiTable.cshtml")]
    public class _Page_Views_Search_WikiTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<Evmeto.Web.AutomationCatalogue.Models.WikiItem>>
    {
        public _Page_Views_Search_WikiTable_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        private string PageUrl(int page) {
            return Url.Action("WikiTable", new { page = page, pageSize = ViewBag.PageSize, sort = ViewBag.CurrentSort, query = ViewBag.Query, tab = "docs" });
        }
    
    public override void Execute() {
WriteLiteral("<table class=\"table table-hover\">\r\n    <thead>\r\n        <tr><th>Name</th><th>Description</th><th>Updated</th></tr>\r\n    </thead>\r\n    <tbody>\r\n");
foreach (var item in Model) {
WriteLiteral("        <tr data-id=\"");
Write(item.ID);
WriteLiteral("\">");
WriteLiteral("<td>");
Write(item.Name);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.Description);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.Updated);
WriteLiteral("</td>");
WriteLiteral("</tr>\r\n");
}
WriteLiteral("    </tbody>\r\n</table>\r\n");
Write(Html.PagedListPager(Model, PageUrl, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
