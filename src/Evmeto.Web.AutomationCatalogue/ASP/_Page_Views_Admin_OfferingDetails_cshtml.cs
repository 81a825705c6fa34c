/*
 * Renders the admin detail page for one Offering model: a status area, a breadcrumb, a table of
 * the offering's properties with edit links, and a fields panel whose table, filter drawer and
 * dialogs come from helpers and a child action. Execute writes everything straight into the
 * response in document order, mixing fixed markup with encoded model values, so the order of the
 * write calls is the order of the HTML. The offering's ID runs through the whole page: it goes
 * into the edit, markdown and new-field links, into data attributes read on the client, into the
 * filter drawer and the FieldTable child action, and into the import paths. The ViewBag flags
 * InAzure and AnyFields and the RequiresApproval property decide which optional rows and buttons
 * appear. Stylesheets and scripts are written before any content, with doT placed ahead of the two
 * script bundles.
 */
namespace ASP {
    using System;
    using System.Collections.Generic;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    
    
    /// <summary>
    /// OfferingDetails
    /// </summary>
    public class _Page_Views_Admin_OfferingDetails_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Web.AutomationCatalogue.Models.Offering> {
        
        #line hidden
        
        public _Page_Views_Admin_OfferingDetails_cshtml() {
        }
        
        /// <summary>
        /// Returns the running application instance cast to global_asax; the cast throws
        /// InvalidCastException if the instance is of any other type.
        /// </summary>
        protected global_asax ApplicationInstance {
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Writes the page body from top to bottom. WriteLiteral emits fixed markup unchanged,
        /// while Write HTML-encodes its value unless the value is an IHtmlString, such as the
        /// result of Html.Raw, Styles.Render, Scripts.Render or DisplayFor.
        /// </summary>
        public override void Execute() {
WriteLiteral("\r\n");


WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

            
            #line 5 "..\..\Admin\OfferingDetails.cshtml"
  
    // ViewBag is shared by the view and its layout for the whole request, so a layout can read
    // this value as the page title.
    ViewBag.Title = "Offering";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

            
            #line 9 "..\..\Admin\OfferingDetails.cshtml"
// Styles.Render expands the bundle into link tags: one tag per file when bundling is off, one
// versioned bundle URL when optimizations are on.
Write(Styles.Render("~/Content/admin/filterbuilder"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n<script");

// WriteAttribute assembles the attribute from a prefix, a suffix and value parts, and the false
// flag marks the part as a value to be encoded. Href resolves "~/Scripts/doT.min.js" against the
// application root, giving "/Scripts/doT.min.js" at the site root or "/app/Scripts/doT.min.js"
// under a virtual directory "/app".
WriteAttribute("src", Tuple.Create(" src=\"", 550), Tuple.Create("\"", 576)
            
            #line 11 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 556), Tuple.Create<System.Object, System.Int32>(Href("~/Scripts/doT.min.js")
            
            #line default
            #line hidden
, 556), false)
);

WriteLiteral("></script>\r\n");

            
            #line 12 "..\..\Admin\OfferingDetails.cshtml"
// Script tags run in document order, so doT is already defined when the offeringdetails and
// filterbuilder bundles execute. Moving the doT tag below them would change that.
Write(Scripts.Render("~/bundles/admin/offeringdetails"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

            
            #line 13 "..\..\Admin\OfferingDetails.cshtml"
// This script bundle shares its name with the filterbuilder stylesheet bundle rendered above.
Write(Scripts.Render("~/bundles/admin/filterbuilder"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" id=\"statusMessage\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 21 "..\..\Admin\OfferingDetails.cshtml"
// The helper receives the change count and the error message left in ViewBag for this request, and
// its output sits inside the div with the stable id statusMessage.
Write(ViewHelpers.DatabaseAlert(ViewBag.NumberOfDatabaseChanges, ViewBag.ErrorMessage));

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n");

            
            #line 24 "..\..\Admin\OfferingDetails.cshtml"
// Html.Raw writes BreadCrumb without encoding, so the ViewBag value must already be complete
// markup. Any <, > or & in it reaches the page unchanged.
Write(Html.Raw(ViewBag.BreadCrumb));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fas fa-th-large\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            </span>\r\n            <b>Offering Details</b>\r\n        </" +
"div>\r\n        <div");

WriteLiteral(" class=\"pull-right\"");

WriteLiteral(">\r\n            <a");

// The href has two parts: the resolved edit path and Model.ID, appended with no separator. ID 42
// at the site root gives "/Admin/EditOffering/?offeringId=42".
WriteAttribute("href", Tuple.Create(" href=\"", 1284), Tuple.Create("\"", 1333)
            
            #line 31 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 1291), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditOffering/?offeringId=")
            
            #line default
            #line hidden
, 1291), false)
, Tuple.Create(Tuple.Create("", 1324), Tuple.Create<System.Object, System.Int32>(Model.ID
            
            #line 31 "..\..\Admin\OfferingDetails.cshtml"
     , 1324), false)
);

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Edit Offering\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fas fa-edit\"");

WriteLiteral("></span>\r\n            </a>\r\n        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n");

WriteLiteral("        ");

            
            #line 37 "..\..\Admin\OfferingDetails.cshtml"
   // DisplayFor chooses a display template from the property's type and metadata, so its output
   // can differ from a plain Write of the same value.
   Write(Html.DisplayFor(model => model.Description));

            
            #line default
            #line hidden
WriteLiteral("\r\n    </div>\r\n\r\n    <table");

WriteLiteral(" class=\"table\"");

WriteLiteral(">\r\n        <tbody>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>Service</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">\r\n                    <span");

WriteAttribute("class", Tuple.Create(" class=\"", 1806), Tuple.Create("\"", 1843)
            
            #line 41 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 1814), Tuple.Create("glyphicon", 1814), true)
, Tuple.Create(Tuple.Create(" ", 1823), Tuple.Create<System.Object, System.Int32>(Model.Service.Icon
            
            #line 41 "..\..\Admin\OfferingDetails.cshtml"
                        , 1824), false)
);

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></span>\r\n");

WriteLiteral("                    ");

            
            #line 42 "..\..\Admin\OfferingDetails.cshtml"
               // The Service label is fixed text, while most later rows take their label from
               // DisplayNameFor.
               Write(Html.DisplayFor(model => model.Service.Name));

            
            #line default
            #line hidden
WriteLiteral("\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <t" +
"d");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 47 "..\..\Admin\OfferingDetails.cshtml"
                                          // From here on, each row pairs DisplayNameFor for the
                                          // label, which uses the property's display-name metadata
                                          // or else its name, with a value cell of class
                                          // dont-break-out.
                                          Write(Html.DisplayNameFor(model => model.Created));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 48 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Html.DisplayFor(model => model.Created));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 51 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.Updated));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 52 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Html.DisplayFor(model => model.Updated));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 55 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.AdSecurityGroup));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 56 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Html.DisplayFor(model => model.AdSecurityGroup));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 59 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.AdTeamGroup));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 60 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Html.DisplayFor(model => model.AdTeamGroup));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 63 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.RequiresExternalId));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 64 "..\..\Admin\OfferingDetails.cshtml"
                                 // RequiresExternalId, RequiresApproval and Active are written
                                 // with ToString rather than DisplayFor, so they show the raw
                                 // value text. DisplayFor would use a display template instead,
                                 // which for a boolean is a disabled checkbox.
                                 Write(Model.RequiresExternalId.ToString());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 67 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.RequiresApproval));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 68 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Model.RequiresApproval.ToString());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n\r\n");

            
            #line 70 "..\..\Admin\OfferingDetails.cshtml"
             // The approval-group row is written only when RequiresApproval is true. Otherwise the
             // table goes straight from the approval flag to Owner.
             if (Model.RequiresApproval)
            {

            
            #line default
            #line hidden
WriteLiteral("                <tr>\r\n                    <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 73 "..\..\Admin\OfferingDetails.cshtml"
                                                  Write(Html.DisplayNameFor(model => model.AdApprovalGroup));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                    <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 74 "..\..\Admin\OfferingDetails.cshtml"
                                         Write(Html.DisplayFor(model => model.AdApprovalGroup));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n                </tr>\r\n");

            
            #line 76 "..\..\Admin\OfferingDetails.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 78 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.Owner));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 79 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Html.DisplayFor(model => model.Owner));

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>Color</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral("><div");

WriteLiteral(" class=\"color-square\"");

// Model.Color follows "background-color:" and a space, so "#3366cc" gives style="background-color:
// #3366cc" on the color-square div. A null color drops the space and leaves "background-color:"
// with no value.
WriteAttribute("style", Tuple.Create(" style=\"", 4117), Tuple.Create("\"", 4155)
            
            #line 82 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 4125), Tuple.Create("background-color:", 4125), true)
, Tuple.Create(Tuple.Create(" ", 4142), Tuple.Create<System.Object, System.Int32>(Model.Color
            
            #line 82 "..\..\Admin\OfferingDetails.cshtml"
                                                                                          , 4143), false)
);

WriteLiteral("></div></td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 85 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.Active));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 86 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Model.Active.ToString());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n\r\n");

            
            #line 88 "..\..\Admin\OfferingDetails.cshtml"
            // ViewBag is dynamic, so comparing it with true yields false when InAzure is missing
            // or null, rather than failing. The MobileActive row appears only when the flag is
            // exactly true.
            if (ViewBag.InAzure == true)
            {

            
            #line default
            #line hidden
WriteLiteral("                <tr>\r\n                   <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 91 "..\..\Admin\OfferingDetails.cshtml"
                                                 Write(Html.DisplayNameFor(model => model.MobileActive));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                   <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 92 "..\..\Admin\OfferingDetails.cshtml"
                                    Write(Model.MobileActive.ToString());

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n               </tr>\r\n");

            
            #line 94 "..\..\Admin\OfferingDetails.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("            \r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 97 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.CostSaved));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 98 "..\..\Admin\OfferingDetails.cshtml"
                                 // The currency symbol and CostSaved are written back to back with
                                 // no space, each encoded on its own, so "£" and 30 render as
                                 // "£30".
                                 Write(ViewBag.CurrencySymbol);

            
            #line default
            #line hidden
            
            #line 98 "..\..\Admin\OfferingDetails.cshtml"
                                                         Write(Model.CostSaved);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>Time Saved (min)</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 101 "..\..\Admin\OfferingDetails.cshtml"
                                 // The label carries the unit, so the cell holds only the number,
                                 // for example 15 for fifteen minutes.
                                 Write(Model.TimeSaved);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 104 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.Tag));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(">");

            
            #line 105 "..\..\Admin\OfferingDetails.cshtml"
                                 Write(Model.Tag);

            
            #line default
            #line hidden
WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>");

            
            #line 108 "..\..\Admin\OfferingDetails.cshtml"
                                          Write(Html.DisplayNameFor(model => model.ExternalUrl));

            
            #line default
            #line hidden
WriteLiteral("</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral("><a");

// The href is Model.ExternalUrl alone, encoded. If the URL is null, the href attribute is left out
// entirely, while the link text still comes from DisplayFor. target _blank opens the link in a new
// browser tab or window.
WriteAttribute("href", Tuple.Create(" href=\"", 5512), Tuple.Create("\"", 5537)
            
            #line 109 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 5519), Tuple.Create<System.Object, System.Int32>(Model.ExternalUrl
            
            #line default
            #line hidden
, 5519), false)
);

WriteLiteral(" target=\"_blank\"");

WriteLiteral(">");

            
            #line 109 "..\..\Admin\OfferingDetails.cshtml"
                                                                                       Write(Html.DisplayFor(model => model.ExternalUrl));

            
            #line default
            #line hidden
WriteLiteral("</a></td>\r\n            </tr>\r\n            <tr>\r\n                <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral("><b>Markdown</b></td>\r\n                <td");

WriteLiteral(" class=\"dont-break-out\"");

WriteLiteral(" style=\"padding-bottom: 0px;\"");

WriteLiteral("><a");

// Markdown editing has its own page, reached with the same offeringId query pattern as the edit
// button in the heading.
WriteAttribute("href", Tuple.Create(" href=\"", 5789), Tuple.Create("\"", 5846)
            
            #line 112 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 5796), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditOfferingMarkdown/?offeringId=")
            
            #line default
            #line hidden
, 5796), false)
, Tuple.Create(Tuple.Create("", 5837), Tuple.Create<System.Object, System.Int32>(Model.ID
            
            #line 112 "..\..\Admin\OfferingDetails.cshtml"
     , 5837), false)
);

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Edit Markdown\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-edit\"");

WriteLiteral("></span></a></td>\r\n            </tr>\r\n        </tbody>\r\n    </table>\r\n" +
"</div>\r\n\r\n");

WriteLiteral("\r\n\r\n<div");

// The fields panel carries the offering ID in three forms: a query string on Add Field,
// data-offering-id on Import, and dataofferingid on Export All.
WriteLiteral(" id=\"field-panel\"");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fas fa-th-large\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            </span>\r\n            <b>Offering Fields</b>\r\n        </di" +
"v>\r\n        <div");

WriteLiteral(" class=\"btn-toolbar pull-right\"");

WriteLiteral(">\r\n            <a");

// Same construction as the edit link: ID 42 at the site root gives
// "/Admin/NewField/?offeringId=42".
WriteAttribute("href", Tuple.Create(" href=\"", 8261), Tuple.Create("\"", 8306)
            
            #line 128 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 8268), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/NewField/?offeringId=")
            
            #line default
            #line hidden
, 8268), false)
, Tuple.Create(Tuple.Create("", 8297), Tuple.Create<System.Object, System.Int32>(Model.ID
            
            #line 128 "..\..\Admin\OfferingDetails.cshtml"
     , 8297), false)
);

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Add Field\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-plus\"");

WriteLiteral("></span></a>\r\n            <a");

// Bootstrap's data-toggle="modal" with data-target opens the #importModal dialog written by
// ImportModal further down, so this button needs no click handler of its own.
WriteLiteral(" data-target=\"#importModal\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-offering-id=\"");

            
            #line 129 "..\..\Admin\OfferingDetails.cshtml"
                                                                             // The ID is written between two literal quotes, so
                                                                             // it goes through Write's encoding and lands inside
                                                                             // the data-offering-id attribute value.
                                                                             Write(Model.ID);

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Import\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-import\"");

WriteLiteral("></span></a>\r\n\r\n");

            
            #line 131 "..\..\Admin\OfferingDetails.cshtml"
             // Export All is rendered only when ViewBag.AnyFields is exactly true, so a missing or
             // null flag hides the button.
             if (ViewBag.AnyFields == true)
            {

            
            #line default
            #line hidden
WriteLiteral("                <a");

WriteLiteral(" id=\"export-all-items\"");

WriteAttribute("dataofferingid", Tuple.Create(" dataofferingid=\"", 8793), Tuple.Create("\"", 8819)
            
            #line 132 "..\..\Admin\OfferingDetails.cshtml"
, Tuple.Create(Tuple.Create("", 8810), Tuple.Create<System.Object, System.Int32>(Model.ID
            
            #line default
            #line hidden
, 8810), false)
);

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Export All\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-export\"");

WriteLiteral("></span></a>\r\n");

            
            #line 133 "..\..\Admin\OfferingDetails.cshtml"
             }

            
            #line default
            #line hidden
WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        Add, modify or delete a field for this offering.\r\n    </div>\r\n\r\n");

WriteLiteral("    ");

            
            #line 139 "..\..\Admin\OfferingDetails.cshtml"
Write(ViewHelpers.FilterButton());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 140 "..\..\Admin\OfferingDetails.cshtml"
// FilterDrawer receives a one-entry dictionary that maps "data-id" to the ID as a string, for
// example "42", together with the InAzure flag. Because that flag is dynamic, the call is bound at
// run time.
Write(ViewHelpers.FilterDrawer(new Dictionary<string, string>()
                {
                    { "data-id", Model.ID.ToString() }
                },
            ViewBag.InAzure));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

            
            #line 145 "..\..\Admin\OfferingDetails.cshtml"
// Html.Action runs the FieldTable child action with offeringId set to the ID and writes its
// rendered markup here, inside field-panel. It runs during this page's own rendering, so an
// exception in it ends this page with an error.
Write(Html.Action("FieldTable", new {offeringId = Model.ID}));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

            
            #line 148 "..\..\Admin\OfferingDetails.cshtml"
// The dialog helpers are written after the field table, so their markup sits at the end of the
// panel.
Write(ViewHelpers.SimpleModal());

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 149 "..\..\Admin\OfferingDetails.cshtml"
// DeleteModal receives the fixed path "/Admin/DeleteField" and the dialog title "Delete Field".
Write(ViewHelpers.DeleteModal("/Admin/DeleteField", "Delete Field"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 150 "..\..\Admin\OfferingDetails.cshtml"
// This dialog carries the confirmation text for deleting several selected fields at once, separate
// from the single-field dialog above.
Write(ViewHelpers.ActionDeleteModal("Are you sure you want to delete the selected fields?"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 151 "..\..\Admin\OfferingDetails.cshtml"
// The import path and the return path are interpolated from Model.ID and start at the site root
// rather than going through Href. ID 42 gives "/Admin/ImportFields/42" and
// "/Admin/OfferingDetails/42" whatever the application's virtual directory.
Write(ViewHelpers.ImportModal($@"/Admin/ImportFields/{Model.ID}", "Import Fields", $@"/Admin/OfferingDetails/{Model.ID}"));

            
            #line default
            #line hidden
WriteLiteral("\r\n");

WriteLiteral("    ");

            
            #line 152 "..\..\Admin\OfferingDetails.cshtml"
Write(ViewHelpers.ErrorModal());

            
            #line default
            #line hidden
// Closes the field-panel div opened before the toolbar, so every dialog above stays inside that
// panel.
WriteLiteral("\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
