/*
 * Renders one page of Log records as an HTML table and then a pager. Execute walks the IPagedList
 * model once, writing one row per record. It then hands the same model and GetPageUrl to
 * PagedListPager, which calls GetPageUrl for each page link it draws, so PageSize, CurrentSort and
 * Filters must already be in ViewBag.
 */
namespace ASP {
    #line 1 "..\..\Views\Admin\LogTable.cshtml"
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
    
    #line 2 "..\..\Views\Admin\LogTable.cshtml"
    using System.Web.WebPages.Html;
    
    #line default
    #line hidden
    
    
    #line 5 "..\..\Views\Admin\LogTable.cshtml"
    using PagedList;
    
    #line default
    #line hidden
    
    #line 6 "..\..\Views\Admin\LogTable.cshtml"
    using PagedList.Mvc;
    
    #line default
    #line hidden
    
    #line 1 "..\..\Views\Admin\LogTable.cshtml"
    using Evmeto.Web.AutomationCatalogue.Extensions;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Admin\LogTable.cshtml"
    using Evmeto.Web.AutomationCatalogue.Models;
    
    #line default
    #line hidden
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Admin/LogTable.cshtml")]
    public partial class _Page_Views_Admin_LogTable_cshtml : System.Web.Mvc.WebViewPage<IPagedList<Log>> {
        public _Page_Views_Admin_LogTable_cshtml() {
        }
        /// <summary>
        /// Casts the request's application object to global_asax; nothing in this view reads it.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        #line 2 "..\..\Views\Admin\LogTable.cshtml"
  
    /// <summary>
    /// Builds the link for one page number by routing to the LogTable action and copying the
    /// current size, sort and filter from ViewBag, so moving from page 2 to page 3 changes only the
    /// page value.
    /// </summary>
    string GetPageUrl(int page) {
        return Url.Action("LogTable", new { page, size = ViewBag.PageSize ,sort = ViewBag.CurrentSort, filter = ViewBag.Filters});
    }

        
        #line default
        #line hidden
    
    public override void Execute() {
WriteLiteral("<table class=\"table table-hover\">\r\n    <thead>\r\n        <tr><th>Created</th><th>Exception</th><th>Message</th><th>Url</th><th>User</th></tr>\r\n    </thead>\r\n    <tbody>\r\n");
// An empty page still writes the header and an empty tbody. Write HTML-encodes each value, so a
// message or URL containing markup shows as plain text.
foreach (var item in Model) {
WriteLiteral("        <tr data-id=\"");
Write(item.Id);
WriteLiteral("\">");
WriteLiteral("<td>");
Write(item.Created);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.ExceptionType);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.ExceptionMessage);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.Url);
WriteLiteral("</td>");
WriteLiteral("<td>");
Write(item.User);
WriteLiteral("</td>");
WriteLiteral("</tr>\r\n");
}
WriteLiteral("    </tbody>\r\n</table>\r\n");
// OnlyShowFivePagesAtATime limits the numbered links to at most five at once.
Write(Html.PagedListPager(Model, GetPageUrl, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
#pragma warning restore 1591
