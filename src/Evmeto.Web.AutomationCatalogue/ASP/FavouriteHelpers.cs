/*
 * Builds the HTML for a toolbar inside a Bootstrap panel. The left button group holds card-view
 * and list-view buttons, and the right group holds a refresh button. The single helper writes
 * fixed markup and copies its one flag into a data-compact attribute on all three buttons, so
 * script reading any of them sees the same value. Nothing is written until the returned
 * HelperResult is rendered into a page.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.WebPages;

namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    
    public class FavouriteHelpers : System.Web.WebPages.HelperPage {

/// <summary>
/// Returns a HelperResult around a writer callback that emits the markup in strict order. Each
/// literal chunk depends on its neighbours to keep tags balanced: a chunk starting with "&gt;"
/// closes the tag opened by the chunk before it.
/// </summary>
public static System.Web.WebPages.HelperResult FavouriteToolBar(bool isRequestForCompact) {
  return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
	WriteLiteralTo(__razor_helper_writer, @"    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"panel panel-default tool-bar-panel\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <div");

WriteLiteralTo(__razor_helper_writer, " class=\"panel-body\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group pull-left\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"...\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"card-view-button\"");

WriteLiteralTo(__razor_helper_writer, " data-compact=\"");

// WriteTo HTML-encodes the value and prints a bool through its ToString. So true yields
// data-compact="True" and false yields "False", each with a capital first letter.
WriteTo(__razor_helper_writer, isRequestForCompact);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

// aria-pressed is fixed to true here and on the list-view button, whatever the flag, so the markup
// itself does not mark which view is active.
WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Card View\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-th-large\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"list-view-button\"");

WriteLiteralTo(__razor_helper_writer, " data-compact=\"");

// Repeats the same flag as the card-view button, so both view buttons carry an identical
// data-compact value.
WriteTo(__razor_helper_writer, isRequestForCompact);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"List View\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-th-list\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n            </div>\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group pull-right\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"...\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"refresh-button\"");

WriteLiteralTo(__razor_helper_writer, " data-compact=\"");

// The refresh button also carries the flag, so script handling a refresh can keep the current
// compact state.
WriteTo(__razor_helper_writer, isRequestForCompact);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Refresh\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-sync-alt\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

});

}
/// <summary>
/// Hands helpers the HttpApplication by reading it from the static Context of the request being
/// handled.
/// </summary>
protected static System.Web.HttpApplication ApplicationInstance {
            get {
                return Context.ApplicationInstance;
            }
        }
    }
}
