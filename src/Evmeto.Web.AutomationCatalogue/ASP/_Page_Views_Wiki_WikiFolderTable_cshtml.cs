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
    using Evmeto.Web.AutomationCatalogue;
    using Evmeto.Web.AutomationCatalogue.Models;
    using PagedList;
    using PagedList.Mvc;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.CSharp.CSharpRazorViewGenerator", "2.0.0.0")]
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Wiki/WikiFolderTable.cshtml")]
    public partial class _Page_Views_Wiki_WikiFolderTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<Evmeto.Web.AutomationCatalogue.Models.WikiItem>>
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
        public _Page_Views_Wiki_WikiFolderTable_cshtml()
        {
        }
        private string GetPageUrl(int page) {
            return Url.Action("WikiFolderTable", new{ 
            page
            , pagesize = ViewBag.PageSize
            , sortby = ViewBag.CurrentSort
            , WikiFolderID = ViewBag.WikiFolderID
            });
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
