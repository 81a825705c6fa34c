/*
 * Renders one time-of-day field of a FieldViewModel as a Bootstrap form group: a label block, a
 * text input inside a timepicker input group with a clock icon, the shared help text partial, and
 * a validation message span. Model.Value.IsValidTime() drives two choices: whether the stored
 * value is put into the input or the input starts empty, and whether the message span is left
 * empty in its valid state or shows an error naming the field. Model.InputId ties the pieces
 * together as the input's id and name, the label id after a "label-" prefix, and the validation
 * target.
 */
namespace ASP
{
    #line 1 "..\..\Views\Offering\_TimePickerView.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.IO;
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

    #line 1 "..\..\Views\Offering\_TimePickerView.cshtml"
    using System.Web.Configuration;
    
    #line default
    #line hidden
    using Evmeto.Web.AutomationCatalogue.Extensions;
    using Evmeto.Web.AutomationCatalogue.ViewModels;

    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Offering/_TimePickerView.cshtml")]
    public class _Page_Views_Offering__TimePickerView_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel>
    {
        public _Page_Views_Offering__TimePickerView_cshtml()
        {
        }
        /// <summary>
        /// Casts the running HttpApplication to global_asax; reading it throws InvalidCastException
        /// if the application object is of another type.
        /// </summary>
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

            
            #line 2 "..\..\Views\Offering\_TimePickerView.cshtml"
  
    // Read again only for the validation span at the end, so the message under the input follows
    // the same check that decides the input's value.
    var isValidTime = Model.Value.IsValidTime();

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n    <div");

// The label id is "label-" plus InputId, e.g. InputId "start" gives id="label-start"; the input's
// aria-labelledby is built the same way, so changing the prefix in only one place breaks the link
// between label and input.
WriteAttribute("id", Tuple.Create(" id=\"", 478), Tuple.Create("\"", 503)
, Tuple.Create(Tuple.Create("", 483), Tuple.Create("label-", 483), true)
, Tuple.Create(Tuple.Create("", 489), Tuple.Create<System.Object, System.Int32>(Model.InputId, 489), false)
);

// The class starts with a fixed "control-label" and then a HelperResult that appends "
// required-field " only when Model.Required is true; for an optional field nothing but the
// separating space follows "control-label".
WriteAttribute("class", Tuple.Create(" class=\"", 504), Tuple.Create("\"", 577)
, Tuple.Create(Tuple.Create("", 512), Tuple.Create("control-label", 512), true)
, Tuple.Create(Tuple.Create(" ", 525), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {

#line 8 "..\..\Views\Offering\_TimePickerView.cshtml"
  if (Model.Required)
  {
      WriteLiteralTo(__razor_attribute_value_writer, " ");
      WriteLiteralTo(__razor_attribute_value_writer, "required-field");
      WriteLiteralTo(__razor_attribute_value_writer, " ");
  }

#line default
#line hidden
}), 526), false)
);

WriteLiteral("><span>");

            
            #line 8 "..\..\Views\Offering\_TimePickerView.cshtml"
                                      // Its result goes through Write, so it is HTML-encoded
                                      // unless FieldRequired returns an IHtmlString.
                                      Write(FieldHelpers.FieldRequired(Model));

            
            #line default
            #line hidden
WriteLiteral("</span></div>\r\n    <div>\r\n        <div");

WriteLiteral(" class=\"input-group bootstrap-timepicker timepicker\"");

WriteLiteral(">\r\n\r\n");

            
            #line 11 "..\..\Views\Offering\_TimePickerView.cshtml"
             // Same test as isValidTime; the two branches differ only in the value attribute, so
             // any attribute added to the input has to be added to both branches.
             if (Model.Value.IsValidTime())
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

// id and name both come from InputId, so the key the form posts under matches the id that the
// label and validation span refer to.
WriteAttribute("id", Tuple.Create(" id=\"", 796), Tuple.Create("\"", 815)
, Tuple.Create(Tuple.Create("", 801), Tuple.Create<System.Object, System.Int32>(Model.InputId, 801), false)
);

WriteAttribute("name", Tuple.Create(" \r\n                       name=\"", 816), Tuple.Create("\"", 862)
, Tuple.Create(Tuple.Create("", 848), Tuple.Create<System.Object, System.Int32>(Model.InputId, 848), false)
);

WriteLiteral(" \r\n                       type=\"text\"");

WriteLiteral(" \r\n                       class=\"time-field request-field form-control input-sm\"");

WriteLiteral(" \r\n                       data-val=\"true\"");

WriteLiteral(" \r\n                       data-field-name=\"");

            
            #line 16 "..\..\Views\Offering\_TimePickerView.cshtml"
                                   Write(Model.Name.HtmlEncode());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" \r\n                       data-required=\"");

            
            #line 17 "..\..\Views\Offering\_TimePickerView.cshtml"
                                 // The bool is written through ToString, giving "True" or "False"
                                 // rather than lowercase text.
                                 Write(Model.Required);

            
            #line default
            #line hidden
WriteLiteral("\"");

// The stored value reaches the input only in this branch, after IsValidTime has accepted it; the
// value part is flagged non-literal, so WriteAttribute HTML-encodes it.
WriteAttribute("value", Tuple.Create(" \r\n                       value=\"", 1146), Tuple.Create("\"", 1191)
, Tuple.Create(Tuple.Create("", 1179), Tuple.Create<System.Object, System.Int32>(Model.Value, 1179), false)
);

WriteAttribute("aria-labelledby", Tuple.Create("\r\n                       aria-labelledby=\"", 1192), Tuple.Create("\"", 1254)
, Tuple.Create(Tuple.Create("", 1234), Tuple.Create("label-", 1234), true)
, Tuple.Create(Tuple.Create("", 1240), Tuple.Create<System.Object, System.Int32>(Model.InputId, 1240), false)
);

WriteLiteral(">\r\n");

            
            #line 20 "..\..\Views\Offering\_TimePickerView.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteAttribute("id", Tuple.Create(" id=\"", 1328), Tuple.Create("\"", 1347)
, Tuple.Create(Tuple.Create("", 1333), Tuple.Create<System.Object, System.Int32>(Model.InputId, 1333), false)
);

WriteAttribute("name", Tuple.Create(" \r\n                       name=\"", 1348), Tuple.Create("\"", 1394)
, Tuple.Create(Tuple.Create("", 1380), Tuple.Create<System.Object, System.Int32>(Model.InputId, 1380), false)
);

WriteLiteral(" \r\n                       type=\"text\"");

WriteLiteral(" \r\n                       class=\"time-field request-field form-control input-sm\"");

WriteLiteral(" \r\n                       data-val=\"true\"");

WriteLiteral(" \r\n                       data-field-name=\"");

            
            #line 24 "..\..\Views\Offering\_TimePickerView.cshtml"
                                   Write(Model.Name.HtmlEncode());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" \r\n                       data-required=\"");

            
            #line 25 "..\..\Views\Offering\_TimePickerView.cshtml"
                                 Write(Model.Required);

            
            #line default
            #line hidden
WriteLiteral("\"");

// A value that fails IsValidTime is not shown: the input starts empty, and the error span further
// down tells the user the field was not set to what was provided.
WriteLiteral(" \r\n                       value=\"\"");

WriteAttribute("aria-labelledby", Tuple.Create("\r\n                       aria-labelledby=\"", 1712), Tuple.Create("\"", 1774)
, Tuple.Create(Tuple.Create("", 1754), Tuple.Create("label-", 1754), true)
, Tuple.Create(Tuple.Create("", 1760), Tuple.Create<System.Object, System.Int32>(Model.InputId, 1760), false)
);

WriteLiteral(">\r\n");

            
            #line 27 "..\..\Views\Offering\_TimePickerView.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("                                 \r\n            <span");

WriteLiteral(" class=\"input-group-addon\"");

WriteLiteral(">\r\n                <i");

WriteLiteral(" class=\"fas fa-clock\"");

WriteLiteral("></i>\r\n            </span>\r\n        </div>\r\n\r\n");

WriteLiteral("        ");

            
            #line 35 "..\..\Views\Offering\_TimePickerView.cshtml"
   // The help text partial gets the same model and sits after the input group, inside the same
   // wrapper div as the input.
   Write(Html.Partial("_HelpTextView", Model));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 37 "..\..\Views\Offering\_TimePickerView.cshtml"
         // data-valmsg-for names InputId, which unobtrusive validation uses to find this span;
         // field-validation-valid leaves it empty until client-side validation writes a message,
         // and data-valmsg-replace="true" lets that message replace the span's content.
         if (isValidTime)
        {

            
            #line default
            #line hidden
WriteLiteral("            <span");

WriteLiteral(" class=\"text-danger field-validation-valid\"");

WriteLiteral(" data-valmsg-for=\"");

            
            #line 39 "..\..\Views\Offering\_TimePickerView.cshtml"
                                                                      Write(Model.InputId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral("><span");

WriteAttribute("for", Tuple.Create(" for=\"", 2187), Tuple.Create("\"", 2207)
, Tuple.Create(Tuple.Create("", 2193), Tuple.Create<System.Object, System.Int32>(Model.InputId, 2193), false)
);

WriteLiteral(" class=\"\"");

WriteLiteral("></span></span>\r\n");

            
            #line 40 "..\..\Views\Offering\_TimePickerView.cshtml"
        }
        else
        {

            
            #line default
            #line hidden
// Error branch: the span carries field-validation-error and a server-side message is already in
// place, e.g. a field named "Start time" shows "The Start time field has not been set to the
// provided value."
WriteLiteral("            <span");

WriteLiteral(" class=\"text-danger field-validation-error\"");

WriteLiteral(" data-valmsg-for=\"");

            
            #line 42 "..\..\Views\Offering\_TimePickerView.cshtml"
                                                                       Write(Model.InputId);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral("><span");

WriteAttribute("for", Tuple.Create(" for=\"", 2396), Tuple.Create("\"", 2416)
, Tuple.Create(Tuple.Create("", 2402), Tuple.Create<System.Object, System.Int32>(Model.InputId, 2402), false)
);

WriteLiteral(" class=\"\"");

WriteLiteral(">The ");

            
            #line 42 "..\..\Views\Offering\_TimePickerView.cshtml"
                                                                                                                Write(Model.Name.HtmlEncode());

            
            #line default
            #line hidden
WriteLiteral(" field has not been set to the provided value.</span></span>\r\n");

            
            #line 43 "..\..\Views\Offering\_TimePickerView.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n</div>");

        }
    }
}
#pragma warning restore 1591
