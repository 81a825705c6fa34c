#pragma warning disable 1591

namespace ASP
{
    using System;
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
    using Evmeto.Web.AutomationCatalogue.Controllers;
    using Evmeto.Web.AutomationCatalogue.Models;
    using Evmeto.Web.AutomationCatalogue.Utils;
    using Newtonsoft.Json;
    using PagedList;
    using PagedList.Mvc;
    
    #line 3 "..\..\Views\Wiki\WikiTable.cshtml"
    using Newtonsoft.Json.Linq;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Wiki\WikiTable.cshtml"
    using WikiItem = Evmeto.Web.AutomationCatalogue.Models.WikiItem;
    
    #line default
    #line hidden
    
    ///  <summary>
    ///  _Page_Views_Wiki_WikiTable_cshtml
    ///  </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Wiki/WikiTable.cshtml")]
    public class _Page_Views_Wiki_WikiTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<WikiItem>>
    {
        public _Page_Views_Wiki_WikiTable_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
private string GetPageUrl(int page)
{





#line 67 "..\..\Views\Wiki\WikiTable.cshtml"
return Url.Action("WikiTable", new {page=page, PageSize=ViewBag.PageSize, CurrentSort=ViewBag.CurrentSort});

#line default
#line hidden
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
Write(Html.PagedListPager(Model, GetPageUrl, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
#pragma warning restore 1591
