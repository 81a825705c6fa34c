/*
 * Renders one page of Query records as an HTML table, with a data-id on each row, followed by a
 * pager. Execute writes every row from the IPagedList model. PagedListPager then calls GetPageUrl
 * once for each page link it draws, so ViewBag.PageSize and ViewBag.Filters must be set before the
 * view runs for those values to carry across pages.
 */
namespace ASP {
    #line 1 "..\..\Views\Admin\QueryTable.cshtml"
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
    
    #line 2 "..\..\Views\Admin\QueryTable.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden
    
    
    #line 3 "..\..\Views\Admin\QueryTable.cshtml"
    using PagedList;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Admin\QueryTable.cshtml"
    using PagedList.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Admin\QueryTable.cshtml"
    using Evmeto.Web.AutomationCatalogue.Models;
    
    #line default
    #line hidden
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Admin/QueryTable.cshtml")]
    public partial class _Page_Views_Admin_QueryTable_cshtml : System.Web.Mvc.WebViewPage<IPagedList<Query>> {
        public _Page_Views_Admin_QueryTable_cshtml() {
        }
        /// <summary>
        /// Exposes the request's application as global_asax; an application of any other type makes
        /// this cast throw.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 2 "..\..\Views\Admin\QueryTable.cshtml"
  
    string GetPageUrl(int page) {
        // The link carries page, size and filter but no sort value, so pager links reach
        // QueryTable without any sort parameter.
        return Url.Action("QueryTable", new { page, size = ViewBag.PageSize, filter = ViewBag.Filters});
    }

        
        #line default
        #line hidden
    
    public override void Execute() {
WriteLiteral("<table class=\"table table-hover\">\r\n    <thead>\r\n        <tr><th>Name</th><th>Description</th><th>Database Server</th><th>Owner</th><th>Updated</th></tr>\r\n    </thead>\r\n    <tbody>\r\n");
foreach (var item in Model) {
WriteLiteral("        <tr data-id=\"");
// The row id comes from ID and, like every other cell, is HTML-encoded by Write.
Write(item.ID);
WriteLiteral("\">");
WriteLiteral("<td>");
Write(item.Name);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.Description);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.DataSource);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.Owner);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.Updated);
WriteLiteral("</td>");
WriteLiteral("</tr>\r\n");
}
WriteLiteral("    </tbody>\r\n</table>\r\n");
// Passes the same model so the pager can read its page count and current page; at most five
// numbered links show at once.
Write(Html.PagedListPager(Model, GetPageUrl, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
#pragma warning restore 1591
