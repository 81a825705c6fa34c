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
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Offering/_DatePickerView.cshtml")]
    public class _Page_Views_Offering__DatePickerView_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel>
    {
        public _Page_Views_Offering__DatePickerView_cshtml()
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

WriteAttribute("class", Tuple.Create(" class=\"", 478), Tuple.Create("\"", 551)
, Tuple.Create(Tuple.Create("", 486), Tuple.Create("control-label", 486), true)
, Tuple.Create(Tuple.Create(" ", 499), Tuple.Create<System.Object, System.Int32>(
#line 10 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                            new HelperResult(__razor_attribute_value_writer => {

                    if (Model.Required)
                    {

WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "required-field");

WriteLiteralTo(__razor_attribute_value_writer, " ");

                    }

                }
)
            
            #line default
            #line hidden
, 500), false)
);

WriteLiteral("><span>");

            
            #line 15 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                       Write(FieldHelpers.FieldRequired(Model));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <div>\r\n        <div");

WriteLiteral(" class=\"input-group date\"");

WriteLiteral(" data-date-format=\"yyyy-mm-dd\"");

WriteLiteral(" data-date-start-date=\"0000-01-01\"");

WriteLiteral(" data-date-end-date=\"9999-12-31\"");

WriteLiteral(" data-date-clear-btn=\"true\"");

WriteLiteral(" data-date-orientation=\"bottom\"");

WriteLiteral(" data-date-autoclose=\"true\"");

WriteLiteral(">\r\n");

            
            #line 18 "..\..\Views\Offering\_DatePickerView.cshtml"
            
            
            #line default
            #line hidden
            
            #line 18 "..\..\Views\Offering\_DatePickerView.cshtml"
             if (Model.Value.IsValidDate())
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 922), Tuple.Create("\"", 941)
            
            #line 20 "..\..\Views\Offering\_DatePickerView.cshtml"
, Tuple.Create(Tuple.Create("", 927), Tuple.Create<System.Object, System.Int32>(Model.InputId
            
            #line default
            #line hidden
, 927), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 942), Tuple.Create("\"", 963)
            
            #line 20 "..\..\Views\Offering\_DatePickerView.cshtml"
               , Tuple.Create(Tuple.Create("", 949), Tuple.Create<System.Object, System.Int32>(Model.InputId
            
            #line default
            #line hidden
, 949), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"date-field request-field form-control input-sm\"");

WriteLiteral(" data-val=\"true\"");

WriteLiteral(" placeholder=\"yyyy-mm-dd\"");

WriteLiteral(" data-field-name=\"");

            
            #line 24 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                              Write(Model.Name.HtmlEncode());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-required=\"");

            
            #line 24 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                                                        Write(Model.Required);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteAttribute("value", Tuple.Create(" value=\"", 1147), Tuple.Create("\"", 1167)
            
            #line 24 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                                    , Tuple.Create(Tuple.Create("", 1155), Tuple.Create<System.Object, System.Int32>(Model.Value
            
            #line default
            #line hidden
, 1155), false)
);

WriteLiteral(" autocomplete=\"off\"");

WriteLiteral(">\r\n");

            
            #line 25 "..\..\Views\Offering\_DatePickerView.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 1260), Tuple.Create("\"", 1279)
            
            #line 27 "..\..\Views\Offering\_DatePickerView.cshtml"
, Tuple.Create(Tuple.Create("", 1265), Tuple.Create<System.Object, System.Int32>(Model.InputId
            
            #line default
            #line hidden
, 1265), false)
);

WriteAttribute("name", Tuple.Create(" name=\"", 1280), Tuple.Create("\"", 1301)
            
            #line 27 "..\..\Views\Offering\_DatePickerView.cshtml"
               , Tuple.Create(Tuple.Create("", 1287), Tuple.Create<System.Object, System.Int32>(Model.InputId
            
            #line default
            #line hidden
, 1287), false)
);

WriteLiteral(" type=\"text\"");

WriteLiteral(" class=\"date-field request-field form-control input-sm\"");

WriteLiteral(" data-val=\"true\"");

WriteLiteral(" placeholder=\"yyyy-mm-dd\"");

WriteLiteral(" data-field-name=\"");

            
            #line 31 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                              Write(Model.Name.HtmlEncode());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-required=\"");

            
            #line 31 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                                                        Write(Model.Required);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" value=\"\"");

WriteLiteral(" autocomplete=\"off\"");

WriteLiteral(">\r\n");

            
            #line 32 "..\..\Views\Offering\_DatePickerView.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n            <span");

WriteLiteral(" class=\"input-group-addon\"");

WriteLiteral(">\r\n                <i");

WriteLiteral(" class=\"fas fa-calendar\"");

WriteLiteral("></i>\r\n            </span>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 39 "..\..\Views\Offering\_DatePickerView.cshtml"
   Write(Html.Partial("_HelpTextView", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 41 "..\..\Views\Offering\_DatePickerView.cshtml"
                
            
            #line default
            #line hidden
            
            #line 41 "..\..\Views\Offering\_DatePickerView.cshtml"
             if (Model.Value.IsValidDate())
            {

            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"text-danger field-validation-valid\"");

WriteLiteral(" data-valmsg-for=\"");

            
            #line 43 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                                              Write(Model.InputId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral("><span");

WriteAttribute("for", Tuple.Create(" for=\"", 1895), Tuple.Create("\"", 1915)
            
            #line 43 "..\..\Views\Offering\_DatePickerView.cshtml"
                             , Tuple.Create(Tuple.Create("", 1901), Tuple.Create<System.Object, System.Int32>(Model.InputId
            
            #line default
            #line hidden
, 1901), false)
);

WriteLiteral(" class=\"\"");

WriteLiteral("></span></span>\r\n");

            
            #line 44 "..\..\Views\Offering\_DatePickerView.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"text-danger field-validation-error\"");

WriteLiteral(" data-valmsg-for=\"");

            
            #line 46 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                                               Write(Model.InputId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral("><span");

WriteAttribute("for", Tuple.Create(" for=\"", 2104), Tuple.Create("\"", 2124)
            
            #line 46 "..\..\Views\Offering\_DatePickerView.cshtml"
                                , Tuple.Create(Tuple.Create("", 2110), Tuple.Create<System.Object, System.Int32>(Model.InputId
            
            #line default
            #line hidden
, 2110), false)
);

WriteLiteral(" class=\"\"");

WriteLiteral(">The ");

            
            #line 46 "..\..\Views\Offering\_DatePickerView.cshtml"
                                                                                                                Write(Model.Name.HtmlEncode());

            
            #line default
            #line hidden
WriteLiteral(" field has not been set to the provided value.</span></span>\r\n");

            
            #line 47 "..\..\Views\Offering\_DatePickerView.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
