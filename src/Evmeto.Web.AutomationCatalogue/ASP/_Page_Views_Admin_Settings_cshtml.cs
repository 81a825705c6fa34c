#pragma warning disable 1591

namespace ASP
{
    using System.Dynamic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Security.Claims;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Compilation;
    using System.Web.Configuration;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using Evmeto.Management.Data;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.WebPages.Razor", "3.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Admin/Settings.cshtml")]
    public partial class _Page_Views_Admin_Settings_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Management.Data.License>
    {
        public System.Web.WebPages.HelperResult LicenseBadge()
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {

            
            #line 61 "..\..\Views\Admin\Settings.cshtml"
     if (ViewBag.LicenseIsValid == true)
    {

            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\Admin\Settings.cshtml"
WriteLiteralTo(__razor_helper_writer, "        <i");

            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\Admin\Settings.cshtml"
WriteLiteralTo(__razor_helper_writer, " id=\"license-error-badge\"");

            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\Admin\Settings.cshtml"
WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-exclamation-circle\"");

            
            #line default
            #line hidden
            
            #line 63 "..\..\Views\Admin\Settings.cshtml"
WriteLiteralTo(__razor_helper_writer, "></i>\r\n");

            
            #line default
            #line hidden
            
            #line 64 "..\..\Views\Admin\Settings.cshtml"
    }

            
            #line default
            #line hidden
});

        }
#line hidden
        
        #line 1 "..\..\Views\Shared\_License.cshtml"
      
    public System.Web.WebPages.HelperResult ApplicationIdClipboardText()
    {
        return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
            if (Model != null && !string.IsNullOrEmpty(Model.RunbookServerList.Servers.FirstOrDefault()))
            {
        
        #line default
        #line hidden
        
        #line 5 "..\..\Views\Shared\_License.cshtml"
                             WriteTo(__razor_helper_writer, Model.RunbookServerList.Servers.FirstOrDefault());

        
        #line default
        #line hidden
        
        #line 5 "..\..\Views\Shared\_License.cshtml"
                                                                                     
            }
            else
            {
                
        
        #line default
        #line hidden
        
        #line 9 "..\..\Views\Shared\_License.cshtml"
           WriteTo(__razor_helper_writer, System.Configuration.ConfigurationManager.AppSettings["AzureAd:ClientId"]);

        
        #line default
        #line hidden
        
        #line 9 "..\..\Views\Shared\_License.cshtml"
                                                                                               
            }
        });

    }
#line default
#line hidden
        
        public _Page_Views_Admin_Settings_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return (global_asax)Context.ApplicationInstance;
            }
        }
    }
}
#pragma warning restore 1591
