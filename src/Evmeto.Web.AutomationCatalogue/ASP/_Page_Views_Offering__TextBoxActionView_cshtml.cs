/*
 * Chooses how a FieldViewModel text box is rendered: when Model.IsQueryInput is true the model
 * goes to the _EditableTextBoxView partial, otherwise to _TextBoxView, and the chosen partial's
 * HTML is written in place.
 */
namespace ASP
{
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
    
    #line 1 "..\..\Views\Offering\_TextBoxActionView.cshtml"
    using System.Web.Configuration;
    
    #line default
    #line hidden
    using Evmeto.Web.AutomationCatalogue.Extensions;
    using Evmeto.Web.AutomationCatalogue.ViewModels;
    
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Offering/_TextBoxActionView.cshtml")]
    public class _Page_Views_Offering__TextBoxActionView_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel>
    {
        public _Page_Views_Offering__TextBoxActionView_cshtml()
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

            
            #line 1 "..\..\Views\Offering\_TextBoxActionView.cshtml"
  
    // A null Model fails here with NullReferenceException, before any partial is rendered.
    var isQueryInputField = Model.IsQueryInput;

            
            #line default
            #line hidden

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 8 "..\..\Views\Offering\_TextBoxActionView.cshtml"
 // Exactly one of the two partials is rendered, and both receive the same model instance, so any
 // value either partial reads must already be set on it.
 if (isQueryInputField)
{

            
            #line default
            #line hidden
Write(Html.Partial("_EditableTextBoxView", Model));

            
            #line 10 "..\..\Views\Offering\_TextBoxActionView.cshtml"
                                                 
}
else 
{

            
            #line default
            #line hidden
Write(Html.Partial("_TextBoxView", Model));

            
            #line 12 "..\..\Views\Offering\_TextBoxActionView.cshtml"
                                     
}

            
            #line default
            #line hidden
        }
    }
}
#pragma warning restore 1591
