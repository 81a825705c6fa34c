/*
 * Renders the admin Lists page as HTML by writing markup and helper output in document order, so
 * the order of calls in Execute is the order of the page. It sets the page title, adds the
 * filter-builder styles and the doT, lists and filterbuilder scripts, then writes a status alert,
 * a breadcrumb and a panel. The panel holds toolbar buttons, filter controls, the list table from
 * a child action, and the delete, import and error modals. The page reads NumberOfDatabaseChanges,
 * ErrorMessage, AnyLists and InAzure from ViewBag.
 */
#pragma warning disable 1591

namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    public class _Page_Views_Admin_Lists_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Views_Admin_Lists_cshtml()
        {
        }

    /// <summary>
    /// Casts the current request's application object to global_asax, so a different application
    /// type throws InvalidCastException on access.
    /// </summary>
    protected global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

        /// <summary>
        /// WriteLiteral emits its text as is, while Write HTML-encodes its value unless the value
        /// is already an IHtmlString, as the Render and helper results here are expected to be.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

    // The title goes into the ViewBag shared with the rest of the request, for code that renders
    // after this point.
    ViewBag.Title = "Lists";

WriteLiteral("\r\n\r\n");

Write(Styles.Render("~/Content/admin/filterbuilder"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n<script");

// Href turns the "~" path into an application-relative URL, and this script tag is written before
// both bundles.
WriteAttribute("src", Tuple.Create(" src=\"", 457), Tuple.Create("\"", 483)
, Tuple.Create(Tuple.Create("", 463), Tuple.Create<System.Object, System.Int32>(Href("~/Scripts/doT.min.js")
, 463), false)
);

WriteLiteral("></script>\r\n");

Write(Scripts.Render("~/bundles/admin/lists"));

WriteLiteral("\r\n");

Write(Scripts.Render("~/bundles/admin/filterbuilder"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n<div");

WriteLiteral(" id=\"statusMessage\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

// The alert inside #statusMessage is built from the database change count and the error message in
// ViewBag.
Write(ViewHelpers.DatabaseAlert(ViewBag.NumberOfDatabaseChanges, ViewBag.ErrorMessage));

WriteLiteral("\r\n</div>\r\n\r\n<ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li>\r\n        <a");

WriteAttribute("href", Tuple.Create(" href=\"", 850), Tuple.Create("\"", 864)
, Tuple.Create(Tuple.Create("", 857), Tuple.Create<System.Object, System.Int32>(Href("~/Admin")
, 857), false)
);

WriteLiteral(">Administration</a>\r\n    </li>\r\n    <li");

WriteLiteral(" class=\"current\"");

WriteLiteral("><a");

WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral(">Lists</a></li>\r\n</ol>\r\n\r\n<div");

WriteLiteral(" id=\"list-panel\"");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" class=\"fas fa-th-list\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n            </span>\r\n            <b>Lists</b>\r\n        </div>\r\n        <div");

WriteLiteral(" class=\"btn-toolbar pull-right\"");

WriteLiteral(">\r\n            <a");

WriteAttribute("href", Tuple.Create(" href=\"", 1333), Tuple.Create("\"", 1355)
, Tuple.Create(Tuple.Create("", 1340), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/NewList")
, 1340), false)
);

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"New List\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-plus\"");

WriteLiteral("></span></a>\r\n            <a");

// Instead of linking to a URL, this button opens the element with id importModal through the modal
// data attributes.
WriteLiteral(" data-target=\"#importModal\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" role=\"button\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" title=\"Import\"");

WriteLiteral("><span");

WriteLiteral(" class=\"fas fa-file-import\"");

WriteLiteral("></span></a>\r\n\r\n");

                // With a dynamic ViewBag value, null or false fails this test, so the Export All
                // button appears only when AnyLists is true.
                if (ViewBag.AnyLists == true) {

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

                }

WriteLiteral("        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        Add, modify or delete lists.\r\n    </div>\r\n    \r\n");

WriteLiteral("    ");

Write(ViewHelpers.FilterButton());

WriteLiteral("\r\n");

WriteLiteral("    ");

// The drawer starts from an empty dictionary and is also given the InAzure flag.
Write(ViewHelpers.FilterDrawer(new Dictionary<string, string>(),
                                    ViewBag.InAzure));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

// Runs the ListTable child action and writes its output here, between the filter drawer and the
// modals.
Write(Html.Action("ListTable"));

WriteLiteral("\r\n\r\n");

WriteLiteral("    ");

// The single-item delete modal is tied to the /Admin/DeleteList endpoint, and the next modal asks
// to confirm deleting the selected lists.
Write(ViewHelpers.DeleteModal("/Admin/DeleteList", "Delete List"));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(ViewHelpers.ActionDeleteModal("Are you sure you want to delete the selected lists?"));

WriteLiteral("\r\n");

WriteLiteral("    ");

// The import modal targets /Admin/ImportLists and also receives /Admin/Lists as its third
// argument.
Write(ViewHelpers.ImportModal("/Admin/ImportLists", "Import Lists", "/Admin/Lists"));

WriteLiteral("\r\n");

WriteLiteral("    ");

Write(ViewHelpers.ErrorModal());

// This closes #list-panel, so all four modals sit inside the panel.
WriteLiteral("\r\n</div>");

        }
    }
}
#pragma warning restore 1591
