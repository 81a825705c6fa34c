/*
 * Renders the actions drop-down for one value in a list. It always contains edit, delete and
 * export entries, and it adds move entries when the caller asks for them. The caller passes the
 * IDs of the first and last values, plus the current page number and size. The helper compares
 * those IDs with this value's ID to decide which move entries fit its position, and it copies the
 * page data onto each move link so script can act on the right page. Edit uses an app-relative
 * link, while delete, export and the moves rely on data attributes read by client script.
 */
using System;
using System.IO;
using System.Web;
using System.Web.WebPages;

namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    
    public class ListValueHelpers : System.Web.WebPages.HelperPage {

/// <summary>
/// Reads only listValue.ID from the model, at render time, so a null listValue fails when the
/// result is written. listId goes into the edit link and the delete entry. firstListValueId and
/// lastListValueId are compared only against listValue.ID and against each other.
/// </summary>
public static System.Web.WebPages.HelperResult ActionButton(int listId, Evmeto.Web.AutomationCatalogue.Models.ListValue listValue, int firstListValueId, int lastListValueId, int pageNumber, int pageSize, bool showMoveOptions) {
  return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
	WriteLiteralTo(__razor_helper_writer, @"    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <button");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default btn-xs dropdown-toggle\"");

WriteLiteralTo(__razor_helper_writer, "\r\n                type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                data-toggle=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                aria-haspopup=\"true\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                aria-expanded=\"false\"");

WriteLiteralTo(__razor_helper_writer, "\r\n                aria-label=\"Actions\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-toolbox\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n        </button>\r\n        <ul");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown-menu pull-right\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <li>\r\n                <a");

// The parts are written in order: the resolved path, listId, the literal "&listValueId=" (flag
// true, so it is written as is), then listValue.ID. For list 4 and value 17 under the root, this
// yields /Admin/EditListValue/?listId=4&listValueId=17.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 983), Tuple.Create("\"", 1053)
, Tuple.Create(Tuple.Create("", 990), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditListValue/?listId=")
, 990), false)
, Tuple.Create(Tuple.Create("", 1020), Tuple.Create<System.Object, System.Int32>(listId
, 1020), false)
, Tuple.Create(Tuple.Create("", 1027), Tuple.Create("&listValueId=", 1027), true)
, Tuple.Create(Tuple.Create("", 1040), Tuple.Create<System.Object, System.Int32>(listValue.ID
, 1040), false)
);

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-edit pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Edit</a>\r\n            </li>\r\n            <li>\r\n                <a");

// The delete entry opens the modal with id deleteModal and carries both the value ID and the list
// ID, so the modal has what it needs to identify the value.
WriteLiteralTo(__razor_helper_writer, " href=\"#deleteModal\"");

WriteLiteralTo(__razor_helper_writer, " data-toggle=\"modal\"");

WriteLiteralTo(__razor_helper_writer, " data-listvalue-id=\"");

WriteTo(__razor_helper_writer, listValue.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-list-id=\"");

WriteTo(__razor_helper_writer, listId);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-trash pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Delete</a>\r\n            </li>\r\n            <li><a");

// Export for a single value is found by the export-list-value class and data-list-value-id, with
// no href, so it relies on script bound to that class.
WriteLiteralTo(__razor_helper_writer, " class=\"export-list-value\"");

WriteLiteralTo(__razor_helper_writer, " data-list-value-id=\"");

WriteTo(__razor_helper_writer, listValue.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-file-export pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Export</a></li>\r\n            \r\n");

// When showMoveOptions is false, the menu ends after Export with no divider and no move entries.
if (showMoveOptions) {
// The divider and Move To Top are added only when the first and last IDs differ. With first = last
// = 3 and this value 3, none of the move entries pass their tests.
if ((firstListValueId != lastListValueId)){
WriteLiteralTo(__razor_helper_writer, "                    <li");

WriteLiteralTo(__razor_helper_writer, " role=\"separator\"");

WriteLiteralTo(__razor_helper_writer, " class=\"divider\"");

WriteLiteralTo(__razor_helper_writer, "></li>\r\n");
// Nested inside the first-not-equal-last test, so Move To Top needs both a list whose ends differ
// and a value that is not already first.
if (firstListValueId != listValue.ID) {
WriteLiteralTo(__razor_helper_writer, "                        <li>\r\n                            <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-list-value-to-top\"");

WriteLiteralTo(__razor_helper_writer, " data-list-value-id=\"");

WriteTo(__razor_helper_writer, listValue.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

// Each move link carries pageNumber and pageSize as data attributes, so script handling the move
// knows which page the value was shown on.
WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move To Top</a>\r\n                        </li>\r\n");
}
}
// Move Up depends only on the value not being first. Unlike Move To Top, it is not inside the
// first-not-equal-last test.
if (firstListValueId != listValue.ID) {
WriteLiteralTo(__razor_helper_writer, "                    <li>\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-list-value-up\"");

WriteLiteralTo(__razor_helper_writer, " data-list-value-id=\"");

WriteTo(__razor_helper_writer, listValue.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move Up</a>\r\n                    </li>\r\n");
}
// Move Down is offered to any value that is not last. For first 3 and last 9, value 9 gets a
// divider, Move To Top and Move Up, but no Move Down.
if (lastListValueId != listValue.ID) {
WriteLiteralTo(__razor_helper_writer, "                    <li>\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-list-value-down\"");

WriteLiteralTo(__razor_helper_writer, " data-list-value-id=\"");

WriteTo(__razor_helper_writer, listValue.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move Down</a>\r\n                    </li>\r\n");
}
// Mirrors the Move To Top rule for the bottom end. For first 3 and last 9: value 3 gets Move Down
// and Move To Bottom, and value 5 gets all four moves.
if ((firstListValueId != lastListValueId) && (lastListValueId != listValue.ID)) {
WriteLiteralTo(__razor_helper_writer, "                        <li>\r\n                            <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-list-value-to-bottom\"");

WriteLiteralTo(__razor_helper_writer, " data-list-value-id=\"");

WriteTo(__razor_helper_writer, listValue.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move To Bottom</a>\r\n                        </li>\r\n");
}
}

// Closes the list and the wrapper after all optional entries, so the markup stays balanced
// whichever moves were written.
WriteLiteralTo(__razor_helper_writer, "        </ul>\r\n    </div>\r\n");

});

}
/// <summary>
/// Returns the current request's HttpApplication through the static Context property.
/// </summary>
protected static System.Web.HttpApplication ApplicationInstance {
            get {
                return Context.ApplicationInstance;
            }
        }
    }
}
