/*
 * Renders the admin page for one Service model: a breadcrumb trail, a details panel with
 * description, timestamps, owner, color and active flag, and an offerings panel with buttons to
 * add offerings, add folders, import and, when offerings exist, export. Execute writes the HTML in
 * one top-to-bottom pass, mixing literal markup with model values and with ViewBag entries
 * (NumberOfDatabaseChanges, ErrorMessage, ItemId, AnyOfferings, InAzure) that must be set before
 * rendering. The offerings table comes from the OfferingTable child action, called with the
 * service ID. The filter drawer and the delete, import and error dialogs come from ViewHelpers
 * methods. Ids and data attributes such as statusMessage, offering-panel, export-all-items and
 * data-target="#importModal" are written for the scripts loaded at the top.
 */
namespace ASP {
    using Evmeto.Management;
    using System;
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Security.Principal;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Xml.XPath;
    using Evmeto.Web.AutomationCatalogue;
    using Evmeto.Web.AutomationCatalogue.Models;
    using PagedList;
    using PagedList.Mvc;
    
    
    /// <summary>
    /// View page typed to Service, so Model and the lambdas given to Html.DisplayFor and
    /// Html.DisplayNameFor refer to a Service.
    /// </summary>
    [System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class _Page_Views_Admin_ServiceDetails_cshtml : System.Web.Mvc.WebViewPage<Service> {
        
        public _Page_Views_Admin_ServiceDetails_cshtml() {
        }
        
        /// <summary>
        /// Casts the current request's application object to global_asax; the cast throws
        /// InvalidCastException if the application instance is of another type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Output is strictly sequential: each WriteLiteral, Write or WriteAttribute appends to the
        /// response in call order, so moving a call moves its markup.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

 
    // Stores the title in ViewBag rather than writing it, so nothing is output at this step.
    ViewBag.Title = "Service";


WriteLiteral("\r\n\r\n");

 // Styles.Render emits link tags for the bundle: one tag when bundling is on, one per file
 // otherwise.
 Write(Styles.Render("~/Content/admin/filterbuilder"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n<script");

// WriteAttribute takes the prefix, the suffix and the value parts; the integers are position
// markers that do not change the written text. Href resolves the leading ~, so an application
// under /cat yields /cat/Scripts/doT.min.js.
WriteAttribute("src", Tuple.Create(" src=\"", 548), Tuple.Create("\"", 574)
, Tuple.Create(Tuple.Create("", 554), Tuple.Create<System.Object, System.Int32>(Href("~/Scripts/doT.min.js")
, 554), false)
);

WriteLiteral("></script>\r\n");

 // Script tags run in document order, so doT is loaded before both bundles.
 Write(Scripts.Render("~/bundles/admin/servicedetails"));

WriteLiteral("\r\n");

 Write(Scripts.Render("~/bundles/admin/filterbuilder"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" id=\"statusMessage\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

// Because both ViewBag arguments are dynamic, this call is bound at run time; an unset ViewBag
// entry arrives as null.
Write(ViewHelpers.DatabaseAlert(ViewBag.NumberOfDatabaseChanges, ViewBag.ErrorMessage));

WriteLiteral("\r\n</div>\r\n\r\n<ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li><a");

WriteAttribute("href", Tuple.Create(" href=\"", 940), Tuple.Create("\"", 954)
, Tuple.Create(Tuple.Create("", 947), Tuple.Create<System.Object, System.Int32>(Href("~/Admin")
, 947), false)
);

WriteLiteral(">Administration</a></li>\r\n    <li><a");

WriteAttribute("href", Tuple.Create(" href=\"", 991), Tuple.Create("\"", 1014)
, Tuple.Create(Tuple.Create("", 998), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/Services")
, 998), false)
);

WriteLiteral(" aria-label=\"Admin Services\"");

WriteLiteral(">Services</a></li>\r\n    <li");

WriteLiteral(" class=\"current\"");

WriteLiteral("><a");

WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral("><span");

// Joins the literal glyphicon with a space and Model.Icon; an Icon of glyphicon-cog gives
// class="glyphicon glyphicon-cog", while a null Icon is skipped with its space.
WriteAttribute("class", Tuple.Create(" class=\"", 1125), Tuple.Create("\"", 1154)
, Tuple.Create(Tuple.Create("", 1133), Tuple.Create("glyphicon", 1133), true)
, Tuple.Create(Tuple.Create(" ", 1142), Tuple.Create<System.Object, System.Int32>(Model.Icon
, 1143), false)
);

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></span> ");

// Write HTML-encodes the name, so markup characters in it show as text.
Write(Model.Name);

WriteLiteral("</a></li>\r\n</ol>\r\n\r\n<div");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fas fa-th\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            </span>\r\n            <b>Service Details</b>\r\n        </div>\r\n     " +
"   <div");

WriteLiteral(" class=\"pull-right\"");

WriteLiteral(">\r\n            <a");

// The href is the resolved path followed by the ID; for ID 42 it ends in
// /Admin/EditService/?serviceId=42.
WriteAttribute("href", Tuple.Create(" href=\"", 1545), Tuple.Create("\"", 1592)
, Tuple.Create(Tuple.Create("", 1552), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditService/?serviceId=")
, 1552), false)
, Tuple.Create(Tuple.Create("", 1583), Tuple.Create<System.Object, System.Int32>(Model.ID
, 1583), false)
);

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Edit\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fas fa-edit\"");

WriteLiteral("></span>\r\n            </a>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

// DisplayFor applies any display template or metadata for Description; plain strings come out
// HTML-encoded.
Write(Html.DisplayFor(model => model.Description));

WriteLiteral("\r\n    </div>\r\n\r\n    <table");

WriteLiteral(" class=\"table\"");

WriteLiteral(">\r\n        <tbody>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

// DisplayNameFor uses the property's display-name metadata and falls back to the property name.
Write(Html.DisplayNameFor(model => model.Created));

WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

Write(Html.DisplayFor(model => model.Created));

WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

Write(Html.DisplayNameFor(model => model.Updated));

WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

Write(Html.DisplayFor(model => model.Updated));

WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

Write(Html.DisplayNameFor(model => model.Owner));

WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

Write(Html.DisplayFor(model => model.Owner));

WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

// This label is fixed text, unlike the other rows, which take theirs from metadata.
WriteLiteral("><b>Color</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral("><div");

WriteLiteral(" class=\"color-square\"");

// Builds the inline style from a literal prefix and Model.Color; a Color of #ff0000 gives
// style="background-color: #ff0000".
WriteAttribute("style", Tuple.Create(" style=\"", 2741), Tuple.Create("\"", 2779)
, Tuple.Create(Tuple.Create("", 2749), Tuple.Create("background-color:", 2749), true)
, Tuple.Create(Tuple.Create(" ", 2766), Tuple.Create<System.Object, System.Int32>(Model.Color
, 2767), false)
);

WriteLiteral("></div></td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

Write(Html.DisplayNameFor(model => model.Active));

WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

// Writes the text form of Active (True or False for a bool) rather than going through a display
// template.
Write(Model.Active.ToString());

WriteLiteral("</td>\r\n            </tr>\r\n        </tbody>\r\n    </table>\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"offering-panel\"");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fas fa-th\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            </span>\r\n            <b>Service Offerings</b>\r\n        </div>\r\n " +
"       <div");

WriteLiteral(" class=\"btn-toolbar pull-right\"");

WriteLiteral(">\r\n            <a");

// Link for adding an offering, built like the edit link with the service ID as the query value.
WriteAttribute("href", Tuple.Create(" href=\"", 3434), Tuple.Create("\"", 3481)
, Tuple.Create(Tuple.Create("", 3441), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/NewOffering/?serviceId=")
, 3441), false)
, Tuple.Create(Tuple.Create("", 3472), Tuple.Create<System.Object, System.Int32>(Model.ID
, 3472), false)
);

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"New Offering\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-plus\"");

WriteLiteral("></span></a>\r\n            <a");

// A null ViewBag.ItemId leaves the folderId value empty.
WriteAttribute("href", Tuple.Create(" href=\"", 3644), Tuple.Create("\"", 3723)
, Tuple.Create(Tuple.Create("", 3651), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/NewOfferingFolder/?serviceId=")
, 3651), false)
, Tuple.Create(Tuple.Create("", 3688), Tuple.Create<System.Object, System.Int32>(Model.ID
, 3688), false)
, Tuple.Create(Tuple.Create("", 3697), Tuple.Create("&folderId=", 3697), true)
, Tuple.Create(Tuple.Create("", 3708), Tuple.Create<System.Object, System.Int32>(ViewBag.ItemId
, 3708), false)
);

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"New Folder\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-folder\"");

WriteLiteral("></span></a>\r\n            <a");

WriteLiteral(" data-target=\"#importModal\"");

WriteLiteral(" data-toggle=\"modal\"");

// The service ID is written through Write into a data attribute on the button that opens the
// dialog targeted as #importModal.
WriteLiteral(" data-service-id=\"");

Write(Model.ID);

WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Import\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-import\"");

WriteLiteral("></span></a>\r\n\r\n");

            
            #line 126 "..\..\Views\admin\ServiceDetails.cshtml"
             // The dynamic comparison shows the export button only when AnyOfferings equals true;
             // an unset entry is null and compares false.
             if (ViewBag.AnyOfferings == true)
            {

            
            #line default
            #line hidden
WriteLiteral("                <a");

WriteLiteral(" id=\"export-all-items\"");

// Each value is the only part of its attribute, so a null value drops that attribute; with a null
// ItemId, datafolderid is not written.
WriteAttribute("dataserviceid", Tuple.Create(" dataserviceid=\"", 4215), Tuple.Create("\"", 4240)
, Tuple.Create(Tuple.Create("", 4231), Tuple.Create<System.Object, System.Int32>(Model.ID
, 4231), false)
);

            
            #line 128 "..\..\Views\admin\ServiceDetails.cshtml"
                                                                                    WriteAttribute("datafolderid", Tuple.Create(" datafolderid=\"", 4241), Tuple.Create("\"", 4271)
, Tuple.Create(Tuple.Create("", 4256), Tuple.Create<System.Object, System.Int32>(ViewBag.ItemId
, 4256), false)
);

            
            #line default
            #line hidden
WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Export All\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-export\"");

WriteLiteral("></span></a>\r\n");

            
            #line 130 "..\..\Views\admin\ServiceDetails.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        Add, modify or delete an offering for this service.\r\n    </div>\r\n    \r\n");

WriteLiteral("    ");

// Filter button placed ahead of the drawer it belongs with.
Write(ViewHelpers.FilterButton());

WriteLiteral("\r\n");

WriteLiteral("    ");

 // Passes the service ID as a data-id attribute, e.g. {"data-id", "42"}, along with the dynamic
 // InAzure flag.
 Write(ViewHelpers.FilterDrawer(new Dictionary<string, string> { { "data-id", Model.ID.ToString() } }, ViewBag.InAzure));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

// Runs the OfferingTable child action on the same controller during this render and inserts its
// output here; an exception there stops this page's rendering too.
Write(Html.Action("OfferingTable", new { serviceId = Model.ID }));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

// The paths given to the modal helpers are plain strings and do not go through Href.
Write(ViewHelpers.DeleteModal("/Admin/DeleteOffering", "Delete Offering"));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(ViewHelpers.ActionDeleteModal("Are you sure you want to delete the selected offerings?"));

WriteLiteral("\r\n");

WriteLiteral("    ");

// For ID 42 the helper gets /Admin/ImportOfferings/42 as the import path and
// /Admin/ServiceDetails/42 as the return path.
Write(ViewHelpers.ImportModal(string.Format("/Admin/ImportOfferings/{0}", Model.ID), "Import Offerings", string.Format("/Admin/ServiceDetails/{0}", Model.ID)));

WriteLiteral("\r\n");

WriteLiteral("    ");

// The error dialog is the last markup inside the offerings panel.
Write(ViewHelpers.ErrorModal());

WriteLiteral("\r\n</div>");

        }
    }
}
