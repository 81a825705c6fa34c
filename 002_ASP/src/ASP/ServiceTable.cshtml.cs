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
    
    public class _Page_Views_Service_ServiceTable_cshtml : System.Web.Mvc.WebViewPage<PagedList.IPagedList<Evmeto.Web.AutomationCatalogue.Models.Service>>
    {
#line hidden
        public _Page_Views_Service_ServiceTable_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                // Casts the running application to the site's global_asax type.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds the link for another page of the service table with the same page size, sort
        /// order and compact flag. No offering is passed, unlike the offering folder table.
        /// </summary>
        private string GetPageUrl(int page)
        {
            return Url.Action("ServiceTable", new {page=page, pageSize=ViewBag.PageSize, sort=ViewBag.CurrentSort, compact=ViewBag.IsRequestForCompact });
        }
    }
}
