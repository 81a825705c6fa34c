/*
 * Builds HTML fragments for a service catalogue page: a per-service actions dropdown, an
 * empty-list notice and a view toolbar. Each public helper returns a HelperResult whose lambda
 * writes to the supplied writer only when the result is rendered. Repeated fragments are written
 * by private methods that share that writer. Fixed markup goes through WriteLiteralTo unencoded,
 * while IDs, page values, flags and resolved URLs go through WriteTo, which HTML-encodes them. The
 * service ID, page number, page size and compact flag reach the page only through the emitted ids,
 * classes and data- attributes.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.WebPages;
using Evmeto.Web.AutomationCatalogue.Models;

namespace ASP
{
    /// <summary>
    /// Every member is static and uses HelperPage's static members (Href, User, WriteTo,
    /// WriteLiteralTo), so callers never create an instance.
    /// </summary>
    public class ServiceHelpers : HelperPage
    {
        /// <summary>
        /// Returns the actions dropdown for one service. firstServiceId and lastServiceId are
        /// compared with service.ID to decide which move links appear. pageNumber and pageSize are
        /// only copied into each move link's data attributes.
        /// </summary>
        public static HelperResult ActionButton(
            Service service,
            int firstServiceId,
            int lastServiceId,
            int pageNumber,
            int pageSize,
            bool showMoveOptions)
        {
            // Writing is deferred until the HelperResult is rendered, so every argument is read at
            // that point, not when ActionButton is called.
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer, "    <div class=\"dropdown\">\r\n");
                WriteLiteralTo(writer, "        <button class=\"btn btn-default btn-xs dropdown-toggle\" type=\"button\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\" data-toggle=\"tooltip\" title=\"Actions\">\r\n");
                WriteLiteralTo(writer, "            <span class=\"fas fa-toolbox\"></span>\r\n");
                WriteLiteralTo(writer, "        </button>\r\n");
                WriteLiteralTo(writer, "        <ul class=\"dropdown-menu pull-right\">\r\n");

                WriteLiteralTo(writer, "            <li><a href=\"");
                // Href resolves the app-relative path against the application root, and the
                // encoded service ID follows as the query value.
                WriteTo(writer, Href("~/Admin/EditService/?serviceId="));
                WriteTo(writer, service.ID);
                WriteLiteralTo(writer, "\"><i class=\"fas fa-fw fa-edit pull-right\"></i>Edit</a></li>\r\n");

                WriteLiteralTo(writer, "            <li><a href=\"");
                WriteTo(writer, Href("~/Admin/NewOffering/?serviceId="));
                WriteTo(writer, service.ID);
                WriteLiteralTo(writer, "\"><i class=\"fas fa-fw fa-plus pull-right\"></i>New Offering</a></li>\r\n");

                // Delete has no URL of its own: it opens the #deleteModal element and carries the
                // service ID in data-service-id.
                WriteLiteralTo(writer, "            <li><a href=\"#deleteModal\" data-toggle=\"modal\" data-service-id=\"");
                WriteTo(writer, service.ID);
                WriteLiteralTo(writer, "\"><i class=\"fas fa-fw fa-trash pull-right\"></i>Delete</a></li>\r\n");

                WriteLiteralTo(writer, "            <li><a class=\"export-service\" data-service-id=\"");
                WriteTo(writer, service.ID);
                WriteLiteralTo(writer, "\"><i class=\"fas fa-fw fa-file-export pull-right\"></i>Export</a></li>\r\n\r\n");

                // With first=3 and last=9, service 3 gets a divider, Move Down and Move To Bottom.
                // Service 9 gets a divider, Move To Top and Move Up. Service 5 gets all four
                // links.
                if (showMoveOptions)
                {
                    // When first equals last and also equals service.ID, all four move conditions
                    // fail and no move link is written.
                    if (firstServiceId != lastServiceId)
                    {
                        WriteLiteralTo(writer, "                    <li role=\"separator\" class=\"divider\"></li>\r\n");
                        if (firstServiceId != service.ID)
                        {
                            WriteMoveLink(writer, "move-service-to-top", "Move To Top", service, pageNumber, pageSize);
                        }
                    }
                    // Move Up is checked separately from Move To Top because it does not depend on
                    // the first and last IDs differing.
                    if (firstServiceId != service.ID)
                    {
                        WriteMoveLink(writer, "move-service-up", "Move Up", service, pageNumber, pageSize);
                    }
                    if (lastServiceId != service.ID)
                    {
                        WriteMoveLink(writer, "move-service-down", "Move Down", service, pageNumber, pageSize);
                    }
                    // Move To Bottom needs both conditions, mirroring how Move To Top is nested
                    // under the inequality check.
                    if (firstServiceId != lastServiceId && lastServiceId != service.ID)
                    {
                        WriteMoveLink(writer, "move-service-to-bottom", "Move To Bottom", service, pageNumber, pageSize);
                    }
                }

                WriteLiteralTo(writer, "        </ul>\r\n");
                WriteLiteralTo(writer, "    </div>\r\n");
            });
        }

        /// <summary>
        /// Writes one move list item. cssClass and text are written without encoding, and every
        /// caller passes fixed strings. The service ID and page values are encoded into data
        /// attributes.
        /// </summary>
        private static void WriteMoveLink(TextWriter writer, string cssClass, string text, Service service, int pageNumber, int pageSize)
        {
            WriteLiteralTo(writer, "                    <li>\r\n                        <a class=\"");
            WriteLiteralTo(writer, cssClass);
            WriteLiteralTo(writer, "\" data-service-id=\"");
            WriteTo(writer, service.ID);
            WriteLiteralTo(writer, "\" data-page-number=\"");
            WriteTo(writer, pageNumber);
            WriteLiteralTo(writer, "\" data-page-size=\"");
            WriteTo(writer, pageSize);
            WriteLiteralTo(writer, "\">");
            WriteLiteralTo(writer, text);
            WriteLiteralTo(writer, "</a>\r\n                    </li>\r\n");
        }

        /// <summary>
        /// Renders the info alert shown when there are no services. The New Service button is added
        /// only outside compact mode, and only when the active permission check passes.
        /// </summary>
        public static HelperResult NoServicesAvailable(bool isRequestForCompact, bool isAdmin, string adAdminGroup)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer, "    <div class=\"alert alert-info\" role=\"alert\">\r\n");
                WriteLiteralTo(writer, "        <div>\r\n");
                WriteLiteralTo(writer, "            <span>\r\n");
                WriteLiteralTo(writer, "                <strong>No services available.</strong>\r\n");
                WriteLiteralTo(writer, "            </span>\r\n\r\n");

                if (!isRequestForCompact)
                {
                    // A missing setting gives Convert.ToBoolean a null string, which yields false
                    // and selects the group check. A value other than "true" or "false" (any case)
                    // throws a FormatException while the helper is rendering.
                    if (Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
                    {
                        if (isAdmin)
                        {
                            // In the AppSettings-enabled branch, only the isAdmin argument
                            // controls the button, and adAdminGroup is never read.
                            WriteNewServiceButton(writer);
                        }
                    }
                    else if (adAdminGroup.Split(';').Any(group => User.IsInRole(group.Trim())))
                    {
                        // adAdminGroup is a semicolon-separated role list, and each entry is
                        // trimmed before the role check. For example, "Admins; Ops" tests "Admins"
                        // and then "Ops", and Any stops at the first role the current user holds.
                        WriteNewServiceButton(writer);
                    }
                }

                WriteLiteralTo(writer, "        </div>\r\n");
                WriteLiteralTo(writer, "    </div>\r\n");
            });
        }

        /// <summary>
        /// The link target comes from Href, so it stays correct when the application runs under a
        /// virtual directory.
        /// </summary>
        private static void WriteNewServiceButton(TextWriter writer)
        {
            WriteLiteralTo(writer, "                        <p class=\"pull-right\">\r\n");
            WriteLiteralTo(writer, "                            <a class=\"btn btn-info btn-sm\" href=\"");
            WriteTo(writer, Href("~/Admin/NewService"));
            WriteLiteralTo(writer, "\">New Service</a>\r\n");
            WriteLiteralTo(writer, "                        </p>\r\n");
        }

        /// <summary>
        /// Renders the toolbar with the card/list view buttons and Refresh. The Service Admin link
        /// is added only for admins outside compact mode.
        /// </summary>
        public static HelperResult ServiceToolBar(bool isRequestForCompact, bool isAdmin)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer, "<div class=\"panel panel-default tool-bar-panel\">\r\n");
                WriteLiteralTo(writer, "    <div class=\"panel-body\">\r\n");
                WriteLiteralTo(writer, "        <div class=\"btn-toolbar\" role=\"toolbar\" aria-label=\"Service\">\r\n");
                WriteLiteralTo(writer, "            <div class=\"btn-group\" role=\"group\" aria-label=\"Service View Type\">\r\n");
                // Each button writes the same compact flag, so whatever reads a button's
                // data-compact sees the same mode the page was rendered in.
                WriteToolBarButton(writer, "card-view-button", isRequestForCompact, "Card View", "fas fa-th-large");
                WriteToolBarButton(writer, "list-view-button", isRequestForCompact, "List View", "fas fa-th-list");
                WriteLiteralTo(writer, "            </div>\r\n            \r\n");

                WriteLiteralTo(writer, "            <div class=\"btn-group pull-right\" role=\"group\" aria-label=\"Options\">\r\n");
                WriteToolBarButton(writer, "refresh-button", isRequestForCompact, "Refresh", "fas fa-sync-alt");
                WriteLiteralTo(writer, "            </div>\r\n            \r\n");

                // Compact requests never get the admin link, even when isAdmin is true.
                if (isAdmin && !isRequestForCompact)
                {
                    WriteLiteralTo(writer, "                <div class=\"btn-group pull-right\" role=\"group\" aria-label=\"Admin Options\">\r\n");
                    WriteLiteralTo(writer, "                    <a class=\"btn btn-sm btn-default\"\r\n");
                    WriteLiteralTo(writer, "                       href=\"/Admin/Services\"\r\n");
                    WriteLiteralTo(writer, "                       role=\"button\"\r\n");
                    WriteLiteralTo(writer, "                       title=\"Service Admin\"\r\n");
                    WriteLiteralTo(writer, "                       aria-label=\"Service Admin\">\r\n");
                    WriteLiteralTo(writer, "                        <i class=\"fas fa-cogs\"\r\n");
                    WriteLiteralTo(writer, "                           aria-hidden=\"true\"></i>\r\n");
                    WriteLiteralTo(writer, "                    </a>\r\n");
                    WriteLiteralTo(writer, "                </div>\r\n");
                }

                WriteLiteralTo(writer, "        </div>\r\n");
                WriteLiteralTo(writer, "    </div>\r\n");
                WriteLiteralTo(writer, "</div>\r\n");
            });
        }

        /// <summary>
        /// Writes one toolbar button. id, title and iconClass are written unencoded, and every
        /// caller passes fixed strings. title fills both the tooltip and aria-label.
        /// </summary>
        private static void WriteToolBarButton(TextWriter writer, string id, bool isRequestForCompact, string title, string iconClass)
        {
            WriteLiteralTo(writer, "                <button id=\"");
            WriteLiteralTo(writer, id);
            WriteLiteralTo(writer, "\"\r\n                        data-compact=\"");
            // WriteTo renders the bool through its string form, so the attribute value is "True"
            // or "False".
            WriteTo(writer, isRequestForCompact);
            WriteLiteralTo(writer, "\"\r\n                        type=\"button\"");
            WriteLiteralTo(writer, "\r\n                        class=\"btn btn-sm btn-default\"");
            WriteLiteralTo(writer, "\r\n                        title=\"");
            WriteLiteralTo(writer, title);
            WriteLiteralTo(writer, "\"\r\n                        aria-label=\"");
            WriteLiteralTo(writer, title);
            WriteLiteralTo(writer, "\">\r\n                    <i class=\"");
            WriteLiteralTo(writer, iconClass);
            WriteLiteralTo(writer, "\"\r\n                       aria-hidden=\"true\"></i>\r\n");
            WriteLiteralTo(writer, "                </button>\r\n");
        }
    }
}
