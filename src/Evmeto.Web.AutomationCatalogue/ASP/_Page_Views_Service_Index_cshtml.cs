/*
 * Renders the Services page and fills its body from one of two child actions chosen by ViewBag
 * flags. The order is fixed: the service index script bundle first, then the "Services" title,
 * then an optional script that opens the compact services tab once the document is ready. After
 * that come a one-step heading list and a ServiceContent div. That div holds the output of
 * ServiceCards or of ServiceTable. The page's model is never read; every decision comes from
 * ViewBag values set before Execute runs.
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
    
    #line 10 "..\..\Views\Service\Index.cshtml"
    using System.Web.Mvc.Html;
    
    #line default
    #line hidden
    using System.Web.Optimization;
    
    #line 1 "..\..\Views\Service\Index.cshtml"
    using Evmeto.Web.AutomationCatalogue;
    
    #line default
    #line hidden
    
    #line 2 "..\..\Views\Service\Index.cshtml"
    using Evmeto.Web.AutomationCatalogue.Models;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Service\Index.cshtml"
    using PagedList;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Service\Index.cshtml"
    using PagedList.Mvc;
    
    #line default
    #line hidden
    
    public class _Page_Views_Service_Index_cshtml : System.Web.Mvc.WebViewPage<object> {



        /// <summary>
        /// The cast throws if the running application object is not a global_asax.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }



        public override void Execute() {
WriteLiteral("\r\n");



WriteLiteral(
"\r\n");



WriteLiteral("\r\n\r\n");



            
            #line 12 "..\..\Views\Service\Index.cshtml"
Write(Scripts.Render("~/bundles/service/index"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");



            
            #line 14 "..\..\Views\Service\Index.cshtml"
  
    ViewBag.Title = "Services";


            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");



WriteLiteral("\r\n\r\n");



            
            #line 18 "..\..\Views\Service\Index.cshtml"
 // ViewBag members are dynamic, so this value must be a real bool; a missing (null) value cannot
 // be converted for the if and fails at runtime, unlike the Convert.ToBoolean check further down.
 if(ViewBag.IsRequestForCompact)
 {

            
            #line default
            #line hidden
// The tab is shown inside a document-ready handler so the tab element exists before tab('show')
// runs; if nothing matches the selector, jQuery calls the method on an empty set and nothing
// happens.
WriteLiteral("    <script>\r\n        $(document)\r\n            .ready(function () {\r\n            " +
"    $(\'#compact-services-tab\').tab(\'show\');\r\n            });\r\n    </script>\r\n");



            
            #line 25 "..\..\Views\Service\Index.cshtml"
}

            
            #line default
            #line hidden
WriteLiteral("\r\n<ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li");

WriteLiteral(" class=\"current\"");

WriteLiteral("><a");

// The heading role with level 1 lets assistive tools treat this single current step as the page's
// top heading.
WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral(">Services</a></li>\r\n</ol>\r\n\r\n");



            
            #line 30 "..\..\Views\Service\Index.cshtml"
   // Convert.ToBoolean accepts a missing flag: null gives false, so the table is shown, while a
   // bool true or the string "True" selects the card view.
   if(Convert.ToBoolean(ViewBag.serviceCardView)) 
   {

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"ServiceContent\"");

WriteLiteral(" >");

            
            #line 32 "..\..\Views\Service\Index.cshtml"
                             // Html.Action runs the ServiceCards action as a child request and
                             // writes its HTML straight into the div; both branches use the same
                             // ServiceContent id, so scripts can target the content whichever view
                             // is chosen.
                             Write(Html.Action("ServiceCards"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");



            
            #line 33 "..\..\Views\Service\Index.cshtml"
        }
   else
   {

            
            #line default
            #line hidden
WriteLiteral("    <div");

WriteLiteral(" id=\"ServiceContent\"");

WriteLiteral(">");

            
            #line 36 "..\..\Views\Service\Index.cshtml"
                         // This is the default branch, taken whenever serviceCardView is absent or
                         // false.
                         Write(Html.Action("ServiceTable"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n");



            
            #line 37 "..\..\Views\Service\Index.cshtml"
   }

            
            #line default
            #line hidden

        }
    }
}
