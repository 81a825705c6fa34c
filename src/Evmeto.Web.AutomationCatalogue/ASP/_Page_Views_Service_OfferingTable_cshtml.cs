/*
 * Renders one page of offerings as a table, then a pager under it. The model must be a non-null
 * paged list, because the loop enumerates it. The pager calls CreateTableLink for each link it
 * draws. That method copies page size, sort, service ID and compact flag from ViewBag into every
 * URL, so moving between pages keeps those settings and changes only the page number.
 */
namespace ASP {
    using System;
    using System.Web.Configuration;
    using System.Web.SessionState;
    using System.Web.Security;
    using System.Net.Mail;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    
    #line 9 "..\..\Views\Service\OfferingTable.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    
    #line 1 "..\..\Views\Service\OfferingTable.cshtml"
    using Evmeto.Web.AutomationCatalogue;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Service\OfferingTable.cshtml"
    using Evmeto.Web.AutomationCatalogue.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Service\OfferingTable.cshtml"
    using PagedList;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Service\OfferingTable.cshtml"
    using PagedList.Mvc;
    
    #line default
    #line hidden
    
    public class _Page_Views_Service_OfferingTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<Evmeto.Web.AutomationCatalogue.Models.Offering>> {



        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }



        /// <summary>
        /// Example: for page 3 with ViewBag.PageSize 10, the result is an OfferingTable URL whose
        /// route values carry Page=3 and Rows=10, plus the current sort, service ID and compact
        /// flag.
        /// </summary>
        private string CreateTableLink(int page) {
            string result;


#line 30 "..\..\Views\Service\OfferingTable.cshtml"
   result = @Url.Action
("OfferingTable", new
           {
               Page = page,
               Rows = ViewBag.PageSize,
               CurrentSort = ViewBag.CurrentSort,
               ServiceID = ViewBag.ServiceID,
               IsRequestForCompact = ViewBag.IsRequestForCompact
           }
);

#line default
#line hidden
return result;
}
    
    public override void Execute() {
WriteLiteral("<table class=\"table table-hover\">\r\n    <thead>\r\n        <tr><th>Name</th><th>Description</th><th>Owner</th></tr>\r\n    </thead>\r\n    <tbody>\r\n");
foreach (var item in Model) {
// data-id carries the offering ID so client code can identify a clicked row; Write HTML-encodes
// ID, Name, Description and Owner.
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
// The pager gets this method as its link builder and, with this option, shows at most five
// numbered page links at once.
Write(Html.PagedListPager(Model, CreateTableLink, PagedListRenderOptions.OnlyShowFivePagesAtATime));
WriteLiteral("\r\n");
    }
}
}
