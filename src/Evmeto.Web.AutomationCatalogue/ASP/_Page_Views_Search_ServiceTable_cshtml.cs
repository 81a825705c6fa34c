/*
 * Renders one page of services as an HTML table with name, description and owner columns, followed
 * by a pager. The pager builds its page links through GetPageUrl, which carries the current page
 * size, sort, query and tab from ViewBag so that changing pages keeps the same listing state.
 */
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
    using PagedList;
    using PagedList.Mvc;
    using Evmeto.Web.AutomationCatalogue.Controllers;
    using Evmeto.Web.AutomationCatalogue.Models;
    using System.Web.UI.WebControls;

    public class _Page_Views_Search_ServiceTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<Evmeto.Web.AutomationCatalogue.Models.Service>>
    {
        public _Page_Views_Search_ServiceTable_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }

#line hidden

        /// <summary>
        /// The pager calls this for each page link it renders, so every link targets the
        /// ServiceTable action with only the page number changed.
        /// </summary>
        private string GetPageUrl(int page)
        {
            return Url.Action("ServiceTable", new
            {
                // Return page number
                page,
                // Current page size
                pageSize = ViewBag.PageSize,
                // sort arguments
                sortBy = ViewBag.CurrentSort,
                // And any current query
                query = ViewBag.Query,
                tab = "services" // Conserve current tab
            });
        }
    
    public override void Execute() {
WriteLiteral("<table class=\"table table-hover\">\r\n    <thead>\r\n        <tr><th>Name</th><th>Description</th><th>Owner</th></tr>\r\n    </thead>\r\n    <tbody>\r\n");
// Model holds only the items of the current page, not the whole result set.
foreach (var item in Model) {
// Each row carries the service ID in a data attribute.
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
Write(item.Owner);
WriteLiteral("</td>");
WriteLiteral("</tr>\r\n");
}
WriteLiteral("    </tbody>\r\n</table>\r\n");
// Shows at most five page numbers at once.
Write(Html.PagedListPager(Model, GetPageUrl, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
