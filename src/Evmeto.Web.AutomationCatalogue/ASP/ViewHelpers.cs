/*
 * Shared Razor helpers for the catalogue's admin pages, each returning a HelperResult or a CSS
 * class string. Most dialogs are built by the private Modal helper, which fixes the Bootstrap
 * modal layout. Modal takes an id, a title that WriteTo HTML-encodes, and body and footer markup
 * that is written as is. Callers therefore build the body and footer strings themselves, running
 * URLs and messages through HtmlAttributeEncode or Encode first.
 */
#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.WebPages;

    /// <summary>
    /// Shared view helpers of the admin and catalogue pages: alerts, the filter button and drawer, tab
    /// classes and the modal dialogs the pages' scripts open.
    /// </summary>
    public class ViewHelpers : System.Web.WebPages.HelperPage
    {
        /// <summary>Reports how many database changes were saved, or the error that stopped them.</summary>
        public static HelperResult DatabaseAlert(dynamic numberOfDatabaseChanges, dynamic errorMessage)
        {
            return new HelperResult(__razor_helper_writer => {
                // The as cast turns a non-string or null error into null. Only a non-empty string
                // shows the red alert, and an error wins over any change count.
                string error = errorMessage as string;
                if (!string.IsNullOrEmpty(error))
                {
                    WriteLiteralTo(__razor_helper_writer, "<div class=\"alert alert-danger alert-dismissible\" role=\"alert\">");
                    WriteTo(__razor_helper_writer, error);
                    WriteLiteralTo(__razor_helper_writer, "</div>\r\n");
                }
                else if (numberOfDatabaseChanges != null && (int)numberOfDatabaseChanges > 0)
                {
                    // A zero or null count writes nothing; e.g. a count of 3 with no error gives
                    // "3 change(s) saved.".
                    WriteLiteralTo(__razor_helper_writer, "<div class=\"alert alert-success alert-dismissible\" role=\"alert\">");
                    WriteTo(__razor_helper_writer, (int)numberOfDatabaseChanges);
                    WriteLiteralTo(__razor_helper_writer, " change(s) saved.</div>\r\n");
                }
            });
        }

        public static HelperResult FilterButton()
        {
            return new HelperResult(__razor_helper_writer => {
                // data-target points at #filter-drawer, the id FilterDrawer writes, so the button
                // toggles that drawer through Bootstrap's collapse.
                WriteLiteralTo(__razor_helper_writer, "<button type=\"button\" class=\"btn btn-default filter-button\" data-toggle=\"collapse\" data-target=\"#filter-drawer\" aria-label=\"Filter\"><i class=\"fas fa-filter\"></i></button>\r\n");
            });
        }

        /// <summary>The filter form; each attribute given is put on it for the page's script.</summary>
        public static HelperResult FilterDrawer(Dictionary<string, string> attributes, dynamic inAzure)
        {
            return new HelperResult(__razor_helper_writer => {
                WriteLiteralTo(__razor_helper_writer, "<div id=\"filter-drawer\" class=\"collapse filter-drawer\"");
                // Keys are attribute-encoded into the tag and values are HTML-encoded by WriteTo;
                // a null dictionary adds no attributes. For example {"data-url": "/x"} yields
                // data-url="/x".
                foreach (var attribute in attributes ?? new Dictionary<string, string>())
                {
                    WriteLiteralTo(__razor_helper_writer, " " + HttpUtility.HtmlAttributeEncode(attribute.Key) + "=\"");
                    WriteTo(__razor_helper_writer, attribute.Value);
                    WriteLiteralTo(__razor_helper_writer, "\"");
                }
                WriteLiteralTo(__razor_helper_writer, " data-azure=\"");
                // inAzure is dynamic and compared to true, so anything but a true value writes
                // data-azure="false".
                WriteTo(__razor_helper_writer, inAzure == true ? "true" : "false");
                WriteLiteralTo(__razor_helper_writer, "\">\r\n    <form class=\"form-inline filter-form\"><input type=\"text\" class=\"form-control\" name=\"filter\" placeholder=\"Filter\" aria-label=\"Filter\"/> <button type=\"submit\" class=\"btn btn-primary\">Apply</button></form>\r\n</div>\r\n");
            });
        }

        /// <summary>
        /// Tabs get "active" and panes "in active", because a Bootstrap 3 fading pane also needs
        /// "in" to be visible; inactive ones get an empty string, not null.
        /// </summary>
        public static string TabActive(bool active) => active ? "active" : "";

        public static string PanelActive(bool active) => active ? "in active" : "";

        private static HelperResult Modal(string id, string title, string body, string footer)
        {
            return new HelperResult(__razor_helper_writer => {
                // The title element's id is the modal id plus -title, matching aria-labelledby;
                // e.g. Modal("purgeModal", ...) gives a heading with id purgeModal-title.
                WriteLiteralTo(__razor_helper_writer, "<div class=\"modal fade\" id=\"" + id + "\" tabindex=\"-1\" role=\"dialog\" aria-labelledby=\"" + id + "-title\">\r\n  <div class=\"modal-dialog\" role=\"document\"><div class=\"modal-content\">\r\n    <div class=\"modal-header\"><button type=\"button\" class=\"close\" data-dismiss=\"modal\" aria-label=\"Close\"><span aria-hidden=\"true\">&times;</span></button><h4 class=\"modal-title\" id=\"" + id + "-title\">");
                WriteTo(__razor_helper_writer, title);
                WriteLiteralTo(__razor_helper_writer, "</h4></div>\r\n    <div class=\"modal-body\">");
                // Body and footer are raw markup. Encoding any values inside them is the caller's
                // job, as DeleteModal and ImportModal do for their URLs.
                WriteLiteralTo(__razor_helper_writer, body);
                WriteLiteralTo(__razor_helper_writer, "</div>\r\n    <div class=\"modal-footer\">");
                WriteLiteralTo(__razor_helper_writer, footer);
                WriteLiteralTo(__razor_helper_writer, "</div>\r\n  </div></div>\r\n</div>\r\n");
            });
        }

        /// <summary>
        /// Used for plain text placed into body markup, such as the ActionDeleteModal message.
        /// </summary>
        private static string Encode(string text) => HttpUtility.HtmlEncode(text);

        /// <summary>
        /// Shared Cancel button that closes the dialog through data-dismiss without submitting
        /// anything.
        /// </summary>
        private const string Cancel = "<button type=\"button\" class=\"btn btn-default\" data-dismiss=\"modal\">Cancel</button>";

        /// <summary>Confirms the deletion of one item by posting its id to url.</summary>
        public static HelperResult DeleteModal(string url, string title) => Modal("deleteModal", title,
            "<p>Are you sure you want to delete <strong class=\"delete-item-name\"></strong>?</p>",
            Cancel + "<form method=\"post\" action=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" class=\"inline\"><input type=\"hidden\" name=\"id\" class=\"delete-item-id\"/><button type=\"submit\" class=\"btn btn-danger\">Delete</button></form>");

        /// <summary>Confirms the deletion of the selected items.</summary>
        public static HelperResult ActionDeleteModal(string message) => Modal("actionDeleteModal", "Delete",
            "<p>" + Encode(message) + "</p>", Cancel + "<button type=\"button\" class=\"btn btn-danger action-delete-confirm\">Delete</button>");

        /// <summary>Uploads an export file to postUrl and returns to returnUrl.</summary>
        public static HelperResult ImportModal(string postUrl, string title, string returnUrl) => Modal("importModal", title,
            "<form id=\"importForm\" method=\"post\" enctype=\"multipart/form-data\" action=\"" + HttpUtility.HtmlAttributeEncode(postUrl) + "\"><input type=\"hidden\" name=\"returnUrl\" value=\"" + HttpUtility.HtmlAttributeEncode(returnUrl) + "\"/><input type=\"file\" name=\"file\" accept=\".json\"/></form>",
            Cancel + "<button type=\"submit\" form=\"importForm\" class=\"btn btn-primary\">Import</button>");

        /// <summary>
        /// The error, simple and purge dialogs have fixed ids and empty content elements, and
        /// SimpleModal has an empty title; their text is not set here.
        /// </summary>
        public static HelperResult ErrorModal() => Modal("errorModal", "Error", "<p class=\"error-message\"></p>",
            "<button type=\"button\" class=\"btn btn-default\" data-dismiss=\"modal\">Close</button>");

        public static HelperResult SimpleModal() => Modal("simpleModal", "", "<div class=\"simple-modal-content\"></div>",
            "<button type=\"button\" class=\"btn btn-default\" data-dismiss=\"modal\">Close</button>");

        public static HelperResult PurgeModal() => Modal("purgeModal", "Purge",
            "<p>Deleted items are removed for good. Continue?</p>", Cancel + "<button type=\"button\" class=\"btn btn-danger purge-confirm\">Purge</button>");

        /// <summary>Uploads one file to url.</summary>
        public static HelperResult UploadModal(string id, string url, string title) => Modal(id, title,
            "<form id=\"" + id + "-form\" method=\"post\" enctype=\"multipart/form-data\" action=\"" + HttpUtility.HtmlAttributeEncode(url) + "\"><input type=\"file\" name=\"file\"/></form>",
            Cancel + "<button type=\"submit\" form=\"" + id + "-form\" class=\"btn btn-primary\">Upload</button>");

        /// <summary>
        /// Neither password box is inside a form, and the Change button has type button, so nothing
        /// is posted from this markup.
        /// </summary>
        public static HelperResult ChangePasswordModal() => Modal("changePasswordModal", "Change Password",
            "<input type=\"password\" class=\"form-control\" name=\"password\" aria-label=\"Password\"/><input type=\"password\" class=\"form-control\" name=\"confirmPassword\" aria-label=\"Confirm Password\"/>",
            Cancel + "<button type=\"button\" class=\"btn btn-primary change-password-confirm\">Change</button>");

        /// <summary>
        /// Only a Close button; the pre.sql-syntax-result element is written empty.
        /// </summary>
        public static HelperResult TestSqlQuerySyntaxResultModal() => Modal("testSqlQuerySyntaxResultModal", "Query Syntax",
            "<pre class=\"sql-syntax-result\"></pre>", "<button type=\"button\" class=\"btn btn-default\" data-dismiss=\"modal\">Close</button>");
    }
}
#pragma warning restore 1591
