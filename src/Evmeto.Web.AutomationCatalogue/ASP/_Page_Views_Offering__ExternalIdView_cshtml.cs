#pragma warning disable 1591

namespace ASP
{
    #line hidden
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
    using Evmeto.Web.AutomationCatalogue.ViewModels;
    using System.Web.UI.WebControls;
    
    using Evmeto.Web.AutomationCatalogue.Extensions;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Offering/_ExternalIDView.cshtml")]
    public class _Page_Views_Offering__ExternalIdView_cshtml : System.Web.Mvc.WebViewPage<string>
    {
        public _Page_Views_Offering__ExternalIdView_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"label-external-ref-id\"");

WriteLiteral(" class=\"control-label required-field }\"");

WriteLiteral("><span><strong>External Ref. ID</strong></span></div>\r\n    <div>\r\n        " +
"<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" \r\n               class=\"request-field form-control input-sm\"");

WriteLiteral(" \r\n               id=\"__ExternalId\"");

WriteLiteral(" \r\n               name=\"__ExternalId\"");

WriteLiteral(" \r\n               data-val=\"true\"");

WriteLiteral(" \r\n               data-field-name=\"External Ref. ID\"");

WriteAttribute("value", Tuple.Create("\r\n               value=\"", 748), Tuple.Create("\"", 778)
            
            #line 17 "..\..\Views\Offering\_ExternalIDView.cshtml"
, Tuple.Create(Tuple.Create("", 772), Tuple.Create<System.Object, System.Int32>(Model
            
            #line default
            #line hidden
, 772), false)
);

WriteLiteral(" \r\n               autocomplete=\"off\"");

WriteLiteral("\r\n               aria-labelledby=\"label-external-ref-id\"");

WriteLiteral(">\r\n        <span");

WriteLiteral(" class=\"help-block\"");

WriteLiteral("></span>\r\n        <span");

WriteLiteral(" class=\"text-danger field-validation-error\"");

WriteLiteral(" data-valmsg-for=\"__ExternalId\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral("><span");

WriteLiteral(" for=\"__ExternalId\"");

WriteLiteral(" class=\"\"");

WriteLiteral("></span></span>\r\n    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
