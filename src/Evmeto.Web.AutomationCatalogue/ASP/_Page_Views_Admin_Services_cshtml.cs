/*
 * Renders the administration Services page as HTML, writing each piece in order from Execute
 * through WriteLiteral and Write. It loads the filter-builder styles, the doT script and the
 * services and filter-builder bundles, then writes a status area, a breadcrumb, and a panel with
 * new, import and optional export buttons. Below that come the filter controls, the service table
 * produced by a separate action, and the delete, import and error modals. The only state it reads
 * is ViewBag: the database change count and error message, the AnyServices flag and the InAzure
 * flag.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    
    /// <summary>
    /// The dynamic model type means no model is checked at compile time, and Execute reads no model
    /// values at all.
    /// </summary>
    public class _Page_Views_Admin_Services_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Views_Admin_Services_cshtml()
        {
        }
        /// <summary>
        /// Casts the running application object to global_asax; if it is another type, the cast
        /// throws InvalidCastException when the property is read.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

  
    ViewBag.Title = "Services";

WriteLiteral("\r\n\r\n");

                                    Write(Styles.Render("~/Content/admin/filterbuilder"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n<script");

// Href resolves the "~/" path against the application root, so the script URL stays right when the
// site runs under a virtual directory. doT is written ahead of both bundles, so the browser meets
// it first.
WriteAttribute("src", Tuple.Create(" src=\"", 460), Tuple.Create("\"", 486)
            
            #line 19 "..\..\Views\Admin\Services.cshtml"
, Tuple.Create(Tuple.Create("", 466), Tuple.Create<System.Object, System.Int32>(Href("~/Scripts/doT.min.js")
            
            #line default
            #line hidden
, 466), false)
);
WriteLiteral("></script>\r\n");

              Write(Scripts.Render("~/bundles/admin/services"));

WriteLiteral("\r\n");

              Write(Scripts.Render("~/bundles/admin/filterbuilder"));

WriteLiteral("\r\n\r\n\r\n");

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" id=\"statusMessage\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

      // The alert helper gets the number of database changes and the error message from ViewBag,
      // and its markup lands inside the statusMessage div.
      Write(ViewHelpers.DatabaseAlert(ViewBag.NumberOfDatabaseChanges, ViewBag.ErrorMessage));

WriteLiteral("\r\n</div>\r\n\r\n<ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li><a");

// The first breadcrumb step links back to the administration root, and the current step is marked
// as the level-one heading.
WriteAttribute("href", Tuple.Create(" href=\"", 848), Tuple.Create("\"", 862)
            
            #line 29 "..\..\Views\Admin\Services.cshtml"
, Tuple.Create(Tuple.Create("", 855), Tuple.Create<System.Object, System.Int32>(Href("~/Admin")
            
            #line default
            #line hidden
, 855), false)
);
WriteLiteral(">Administration</a></li>\r\n    <li");

WriteLiteral(" class=\"current\"");

WriteLiteral("><a");

WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral(">Services</a></li>\r\n</ol>\r\n\r\n<div");

WriteLiteral(" id=\"service-panel\"");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fas fa-th\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            </span>\r\n            <b>Services</b>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"pull-right\"");

WriteLiteral(">\r\n            <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1317), Tuple.Create("\"", 1342)
            
            #line 38 "..\..\Views\Admin\Services.cshtml"
, Tuple.Create(Tuple.Create("", 1324), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/NewService")
            
            #line default
            #line hidden
, 1324), false)
);
WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"New Service\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-plus\"");

WriteLiteral("></span></a>\r\n            <a");

WriteLiteral(" data-target=\"#importModal\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Import\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-import\"");

WriteLiteral("></span></a>\r\n\r\n");

            
            #line 43 "..\..\Views\Admin\Services.cshtml"
             // ViewBag is dynamic, so a missing or null AnyServices compares unequal to true and
             // the Export All button is left out. Only a value that equals true shows it.
             if (ViewBag.AnyServices == true)
            {

            
            #line default
            #line hidden
WriteLiteral("                <a");

WriteLiteral(" id=\"export-all-items\"");

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Export All\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-export\"");

WriteLiteral("></span></a>\r\n");

            
            #line 46 "..\..\Views\Admin\Services.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        Add, modify or delete services.\r\n    </div>\r\n    \r\n");

WriteLiteral("    ");

            
            #line 53 "..\..\Views\Admin\Services.cshtml"
Write(ViewHelpers.FilterButton());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

      // The filter drawer starts from an empty dictionary, so no filter values are preset, and it
      // is also passed ViewBag.InAzure.
      Write(ViewHelpers.FilterDrawer(new Dictionary<String, String>(), ViewBag.InAzure));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

      // Html.Action runs the ServiceTable action within this request and inserts its rendered
      // output here, so the table rows come from that action and not from this page.
      Write(Html.Action("ServiceTable"));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

      // These endpoint paths are passed as plain strings, not through Href like the links above.
      Write(ViewHelpers.DeleteModal("/Admin/DeleteService", "Delete Service"));

WriteLiteral("\r\n");

WriteLiteral("    ");

      // This second delete modal carries only a confirmation text for deleting the selected
      // services, and it has no endpoint argument.
      Write(ViewHelpers.ActionDeleteModal("Are you sure you want to delete the selected services?"));

WriteLiteral("\r\n");

WriteLiteral("    ");

      // The third argument is this page's own path, given alongside the import endpoint and the
      // modal title.
      Write(ViewHelpers.ImportModal("/Admin/ImportServices", "Import Services", "/Admin/Services"));

WriteLiteral("\r\n");

WriteLiteral("    ");

      // The error modal takes no arguments, and its markup closes out the service panel.
      Write(ViewHelpers.ErrorModal());

WriteLiteral("\r\n</div>");

        }
    }
}
#pragma warning restore 1591
