/*
 * Renders one page of offerings as an HTML table, with one row per offering and the offering's ID
 * in the row's data-id attribute, followed by a pager. Execute loops over the paged model and then
 * passes GetPageUrl to the pager. The pager calls GetPageUrl once for each page link it draws.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.WebPages;
    using System.Web.Mvc.Html;
    using PagedList;
    using PagedList.Mvc;
    using Evmeto.Web.AutomationCatalogue.Models;
    
    public class _Page_Views_Service_OfferingFolderTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<Evmeto.Web.AutomationCatalogue.Models.Offering>>
    {
#line hidden
        public _Page_Views_Service_OfferingFolderTable_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds a link to the OfferingFolderTable action for the given page number. It copies the
        /// page size, sort, offering ID and compact flag from ViewBag so that changing pages keeps
        /// the current view settings.
        /// </summary>
        private string GetPageUrl(int page)
        {
            return Url.Action("OfferingFolderTable", new {page=page, pageSize=ViewBag.PageSize, sort=ViewBag.CurrentSort, offeringId=ViewBag.OfferingID, compact=ViewBag.IsRequestForCompact });
        }
    
    public override void Execute() {
WriteLiteral("<table class=\"table table-hover\">\r\n    <thead>\r\n        <tr><th>Name</th><th>Description</th><th>Owner</th></tr>\r\n    </thead>\r\n    <tbody>\r\n");
foreach (var item in Model) {
WriteLiteral("        <tr data-id=\"");
// Write HTML-encodes its value, unlike WriteLiteral, so an ID, name, description or owner
// containing markup appears as text.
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
// Limits the pager to five numbered page links at a time; each link's URL comes from GetPageUrl.
Write(Html.PagedListPager(Model, GetPageUrl, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
