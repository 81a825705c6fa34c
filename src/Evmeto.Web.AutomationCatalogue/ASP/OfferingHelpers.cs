/*
 * Renders HTML fragments for the offering catalogue pages: an action dropdown per offering,
 * service and folder pickers, favourite pins, an empty-state notice and view toolbars. Each public
 * method returns a HelperResult wrapping a lambda that writes fixed markup with WriteLiteralTo and
 * variable values with WriteTo, so nothing is written until the page renders that result. Repeated
 * markup is handled by private writers that append to the same TextWriter in call order. No state
 * is kept between calls: output depends only on the arguments, except the empty-state notice,
 * which also reads an app setting and the current user's roles.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Web.WebPages;
using Evmeto.Web.AutomationCatalogue.Extensions;
using Evmeto.Web.AutomationCatalogue.Models;

namespace ASP
{
    public class OfferingHelpers : HelperPage
    {
        /// <summary>
        /// Builds the per-offering actions menu. firstOfferingId and lastOfferingId are the IDs at
        /// the two ends of the ordered list being shown, and they decide which reorder entries make
        /// sense for this offering. folderId may be null; WriteTo then writes nothing, which leaves
        /// data-folder-id empty.
        /// </summary>
        public static HelperResult ActionButton(Offering offering, int? folderId, int firstOfferingId, int lastOfferingId, int pageNumber, int pageSize, bool showMoveOptions)
        {
            // HelperResult defers the lambda, so the markup is produced when the page writes the
            // result, not when this method is called.
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer,
                    "    <div class=\"dropdown\">\r\n" +
                    "        <button class=\"btn btn-default btn-xs dropdown-toggle\" type=\"button\" data-toggle=\"dropdown\" aria-haspopup=\"true\" aria-expanded=\"false\" title=\"Actions\">\r\n" +
                    "            <span class=\"fas fa-toolbox\"></span>\r\n" +
                    "        </button>\r\n" +
                    "        <ul class=\"dropdown-menu pull-right\">\r\n");

                // Folders and plain offerings have separate edit pages. Only the folder link adds
                // location=service to its query string.
                if (offering.OfferingType == OfferingType.Folder)
                {
                    WriteLiteralTo(writer, "                <li>\r\n                    <a href=\"");
                    WriteTo(writer, Href("~/Admin/EditOfferingFolder/?offeringId="));
                    WriteTo(writer, offering.ID);
                    WriteLiteralTo(writer, "&location=service\"><i class=\"fas fa-fw fa-edit pull-right\"></i>Edit</a>\r\n                </li>\r\n");
                }
                else
                {
                    WriteLiteralTo(writer, "                <li>\r\n                    <a href=\"");
                    WriteTo(writer, Href("~/Admin/EditOffering/?offeringId="));
                    WriteTo(writer, offering.ID);
                    WriteLiteralTo(writer, "\"><i class=\"fas fa-fw fa-edit pull-right\"></i>Edit</a>\r\n                </li>\r\n");
                }

                // Delete only opens the client-side modal. The offering and folder IDs are carried
                // in data attributes for the modal's script to use, and no request is made from
                // here.
                WriteLiteralTo(writer, "\r\n            <li>\r\n                <a href=\"#deleteModal\" data-toggle=\"modal\" data-offering-id=\"");
                WriteTo(writer, offering.ID);
                WriteLiteralTo(writer, "\" data-folder-id=\"");
                WriteTo(writer, folderId);
                WriteLiteralTo(writer, "\"><i class=\"fas fa-fw fa-trash pull-right\"></i>Delete</a>\r\n            </li>\r\n            <li><a class=\"export-offering\" data-offering-id=\"");
                WriteTo(writer, offering.ID);
                WriteLiteralTo(writer, "\"><i class=\"fas fa-file-export pull-right\"></i>Export</a></li>\r\n            \r\n");

                // Worked example with first=3 and last=9. Offering 3 gets the divider, Move Down
                // and Move To Bottom. Offering 9 gets the divider, Move To Top and Move Up.
                // Offering 5 gets all four. If first equals last and that is this offering, no
                // divider and no move entries are written.
                if (showMoveOptions)
                {
                    // The divider and the top/bottom jumps only appear when the list ends differ.
                    // A one-item list therefore gets no separator.
                    if (firstOfferingId != lastOfferingId)
                    {
                        WriteLiteralTo(writer, "                    <li role=\"separator\" class=\"divider\"></li>\r\n");
                        if (firstOfferingId != offering.ID)
                        {
                            WriteMoveOption(writer, "                        ", "move-offering-to-top", "Move To Top", offering, folderId, pageNumber, pageSize);
                        }
                    }
                    // Move Up is checked apart from the first/last test, so it can appear without
                    // the divider when first equals last but neither matches this offering.
                    if (firstOfferingId != offering.ID)
                    {
                        WriteMoveOption(writer, "                    ", "move-offering-up", "Move Up", offering, folderId, pageNumber, pageSize);
                    }
                    if (lastOfferingId != offering.ID)
                    {
                        WriteMoveOption(writer, "                    ", "move-offering-down", "Move Down", offering, folderId, pageNumber, pageSize);
                    }
                    // This mirrors Move To Top: the list ends must differ and the offering must
                    // not already be last.
                    if ((firstOfferingId != lastOfferingId) && (lastOfferingId != offering.ID))
                    {
                        WriteMoveOption(writer, "                        ", "move-offering-to-bottom", "Move To Bottom", offering, folderId, pageNumber, pageSize);
                    }
                }

                WriteLiteralTo(writer, "        </ul>\r\n    </div>\r\n");
            });
        }

        /// <summary>
        /// Writes one reorder menu item. The anchor has no href; the CSS class identifies the
        /// action, and the offering, folder and paging values are carried as data attributes.
        /// indent only affects source formatting. cssClass and label are concatenated into the
        /// markup unencoded, so callers pass fixed strings.
        /// </summary>
        private static void WriteMoveOption(TextWriter writer, string indent, string cssClass, string label, Offering offering, int? folderId, int pageNumber, int pageSize)
        {
            WriteLiteralTo(writer, indent + "<li>\r\n" + indent + "    <a class=\"" + cssClass + "\" data-offering-id=\"");
            WriteTo(writer, offering.ID);
            WriteLiteralTo(writer, "\" data-folder-id=\"");
            WriteTo(writer, folderId);
            WriteLiteralTo(writer, "\" data-page-number=\"");
            WriteTo(writer, pageNumber);
            WriteLiteralTo(writer, "\" data-page-size=\"");
            WriteTo(writer, pageSize);
            WriteLiteralTo(writer, "\">" + label + "</a>\r\n" + indent + "</li>\r\n");
        }

        /// <summary>
        /// Writes a select posted as ServiceID with one option per service in enumeration order. It
        /// does not mark any option as selected. An empty sequence yields a select with no options.
        /// </summary>
        public static HelperResult ServicePicker(IEnumerable<Service> services)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer,
                    "    <div class=\"form-group\">\r\n" +
                    "        <label class=\"control-label col-md-2\">Service</label>\r\n" +
                    "        <div class=\"col-md-6\">\r\n" +
                    "            <select id=\"service-picker\" class=\"selectpicker\" name=\"ServiceID\" data-width=\"auto\" aria-label=\"Service Picker\">\r\n");
                foreach (var x in services)
                {
                    WriteLiteralTo(writer, "                    <option value=\"");
                    WriteTo(writer, x.ID);
                    WriteLiteralTo(writer, "\" data-icon=\"");
                    WriteTo(writer, x.Icon);
                    WriteLiteralTo(writer, "\">");
                    WriteTo(writer, x.Name);
                    WriteLiteralTo(writer, "</option>\r\n");
                }
                WriteLiteralTo(writer, "            </select>\r\n        </div>\r\n    </div>\r\n");
            });
        }

        /// <summary>
        /// Writes the parent-folder select posted as ItemParentID. The first option has an empty
        /// value and stands for the service root. Each folder follows in enumeration order with its
        /// ID as the value.
        /// </summary>
        public static HelperResult OfferingFolderPicker(string service, string icon, IEnumerable<Offering> folders)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer,
                    "    <div class=\"form-group\">\r\n" +
                    "        <label class=\"control-label col-md-2\">Folder</label>\r\n" +
                    "        <div class=\"col-md-6\">\r\n" +
                    "            <select id=\"offering-folder-picker\" class=\"selectpicker\" name=\"ItemParentID\" data-width=\"auto\" data-title=\"");
                // The data-title attribute gets the service name passed through HtmlEncode before
                // WriteTo. The root option's text at the later WriteTo call gets the raw name.
                WriteTo(writer, service.HtmlEncode());
                WriteLiteralTo(writer, " Root\" aria-label=\"Offering Picker\">\r\n                <option value=\"\" data-icon=\"");
                WriteTo(writer, icon);
                WriteLiteralTo(writer, "\">");
                WriteTo(writer, service);
                WriteLiteralTo(writer, " Root</option>\r\n");
                foreach (var x in folders)
                {
                    WriteLiteralTo(writer, "                    <option value=\"");
                    WriteTo(writer, x.ID);
                    WriteLiteralTo(writer, "\" data-icon=\"");
                    WriteTo(writer, x.Icon);
                    WriteLiteralTo(writer, "\">");
                    WriteTo(writer, x.Name);
                    WriteLiteralTo(writer, "</option>\r\n");
                }
                WriteLiteralTo(writer, "            </select>\r\n        </div>\r\n    </div>\r\n");
            });
        }

        /// <summary>
        /// Despite the name, this writes either nothing or the token "hide", which the page places
        /// inside a class attribute. The group is hidden when there is no offering yet or the
        /// offering does not require approval. It is shown only for an existing offering with
        /// RequiresApproval set.
        /// </summary>
        public static HelperResult ShouldHideApprovalGroupDiv(Offering offering)
        {
            return new HelperResult(writer =>
            {
                if (offering != null)
                {
                    if (offering.RequiresApproval)
                    {
                        // Returning early from the lambda leaves the output empty, so the approval
                        // group stays visible.
                        return;
                    }
                    WriteLiteralTo(writer, "            hide\r\n");
                }
                else
                {
                    // A null offering means a new one is being created, and the group starts
                    // hidden. Only the indentation differs from the other branch.
                    WriteLiteralTo(writer, "        hide\r\n");
                }
            });
        }

        /// <summary>
        /// Card-view favourite toggle. Membership in pinnedOfferings selects the pinned or unpinned
        /// class, a solid (fas) or outline (far) bookmark icon, and the data-pinned value the
        /// client script reads. Contains is a linear scan, so each call costs O(n) in the pinned
        /// count. pinnedOfferings must not be null.
        /// </summary>
        public static HelperResult OfferingPin(Offering offering, List<int> pinnedOfferings)
        {
            return new HelperResult(writer =>
            {
                if (pinnedOfferings.Contains(offering.ID))
                {
                    WriteLiteralTo(writer, "        <a title=\"Remove from Favorites\" display-title=\"Remove from Favourites\" class=\"pin-offering-btn pinned-dashboard-pin pin-offering-card-view\" data-offering-id=\"");
                    WriteTo(writer, offering.ID);
                    WriteLiteralTo(writer, "\" data-pinned=\"true\">\r\n            <i class=\"fas fa-bookmark\"></i>\r\n        </a>\r\n");
                }
                else
                {
                    WriteLiteralTo(writer, "        <a title=\"Add to Favorites\" display-title=\"Add to Favorites\" class=\"pin-offering-btn unpinned-dashboard-pin pin-offering-card-view\" data-offering-id=\"");
                    WriteTo(writer, offering.ID);
                    WriteLiteralTo(writer, "\" data-pinned=\"false\">\r\n            <i class=\"far fa-bookmark\"></i>\r\n        </a>\r\n");
                }
            });
        }

        /// <summary>
        /// Same toggle as OfferingPin, but for list rows. The only difference is pull-right in
        /// place of pin-offering-card-view in the class list.
        /// </summary>
        public static HelperResult OfferingPinForListView(Offering offering, List<int> pinnedOfferings)
        {
            return new HelperResult(writer =>
            {
                if (pinnedOfferings.Contains(offering.ID))
                {
                    WriteLiteralTo(writer, "        <a title=\"Remove from Favorites\" display-title=\"Remove from Favourites\" class=\"pin-offering-btn pinned-dashboard-pin pull-right\" data-offering-id=\"");
                    WriteTo(writer, offering.ID);
                    WriteLiteralTo(writer, "\" data-pinned=\"true\">\r\n            <i class=\"fas fa-bookmark\"></i>\r\n        </a>\r\n");
                }
                else
                {
                    WriteLiteralTo(writer, "        <a title=\"Add to Favorites\" display-title=\"Add to Favorites\" class=\"pin-offering-btn unpinned-dashboard-pin pull-right\" data-offering-id=\"");
                    WriteTo(writer, offering.ID);
                    WriteLiteralTo(writer, "\" data-pinned=\"false\">\r\n            <i class=\"far fa-bookmark\"></i>\r\n        </a>\r\n");
                }
            });
        }

        /// <summary>
        /// Writes an info alert for an empty listing and, outside compact mode, may add a New
        /// Offering button. adAdminGroup is a semicolon-separated list of role names and is only
        /// read on the non-Azure path.
        /// </summary>
        public static HelperResult NoOfferingsAvailable(int serviceId, bool isRequestForCompact, bool isAdmin, String adAdminGroup)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer,
                    "    <div class=\"alert alert-info\" role=\"alert\">\r\n" +
                    "        <div>\r\n" +
                    "            <span><strong>No offerings available.</strong></span>\r\n\r\n");

                // The else below binds to the inner if, so compact requests never get a button.
                // Otherwise the AzureInstall setting picks the rule. Convert.ToBoolean returns
                // false for a missing key and throws FormatException for text other than true or
                // false.
                if (!isRequestForCompact) if (Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
                {
                    // On an Azure install the caller's isAdmin flag alone decides.
                    if (isAdmin)
                    {
                        WriteNewOfferingLink(writer, serviceId);
                    }
                }
                else
                {
                    // Otherwise each entry is trimmed and checked against the current user's
                    // roles. For example, "Admins; Editors" passes for a member of Editors.
                    // adAdminGroup must be non-null on this path, or Split throws.
                    if (adAdminGroup.Split(';').Any(group => User.IsInRole(group.Trim())))
                    {
                        WriteNewOfferingLink(writer, serviceId);
                    }
                }

                WriteLiteralTo(writer, "        </div>\r\n    </div>\r\n");
            });
        }

        /// <summary>
        /// Writes the New Offering button. The link is resolved through Href with the service ID
        /// appended as a query value.
        /// </summary>
        private static void WriteNewOfferingLink(TextWriter writer, int serviceId)
        {
            WriteLiteralTo(writer, "                        <p class=\"pull-right\">\r\n                            <a class=\"btn btn-info btn-sm\" href=\"");
            WriteTo(writer, Href("~/Admin/NewOffering?serviceId="));
            WriteTo(writer, serviceId);
            WriteLiteralTo(writer, "\">New Offering</a>\r\n                        </p>\r\n");
        }

        /// <summary>
        /// Toolbar for a service's offering list. It has card, list and refresh buttons tagged with
        /// data-service-id, plus an admin link to the service details page. The admin link appears
        /// only for admins and never in compact mode.
        /// </summary>
        public static HelperResult OfferingToolBar(int serviceId, bool isRequestForCompact, bool isAdmin)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer,
                    "    <div class=\"panel panel-default tool-bar-panel\">\r\n" +
                    "        <div class=\"panel-body\">\r\n" +
                    "            <div class=\"btn-group pull-left\" role=\"group\" aria-label=\"...\">\r\n");
                WriteToolBarButton(writer, "card-view-button", "Card View", "fas fa-th-large", "data-service-id", serviceId, isRequestForCompact, "                ");
                WriteToolBarButton(writer, "list-view-button", "List View", "fas fa-th-list", "data-service-id", serviceId, isRequestForCompact, "                ");
                WriteLiteralTo(writer,
                    "            </div>\r\n" +
                    "           \r\n" +
                    "            <div class=\"btn-toolbar pull-right\" role=\"toolbar\">\r\n");

                // The admin link is written with a fixed root-relative path rather than through
                // Href, unlike the edit links above.
                if (isAdmin && !isRequestForCompact)
                {
                    WriteLiteralTo(writer, "                    <div class=\"btn-group\" role=\"group\">\r\n                        <a class=\"btn btn-sm btn-default\" href=\"/Admin/ServiceDetails/");
                    WriteTo(writer, serviceId);
                    WriteLiteralTo(writer, "\" role=\"button\" title=\"Admin\"><i class=\"fas fa-cogs\"></i></a>\r\n                    </div>\r\n");
                }

                WriteLiteralTo(writer, "                <div class=\"btn-group \" role=\"group\">\r\n");
                WriteToolBarButton(writer, "refresh-button", "Refresh", "fas fa-sync-alt", "data-service-id", serviceId, isRequestForCompact, "                    ");
                WriteLiteralTo(writer,
                    "                </div>\r\n" +
                    "            </div>\r\n" +
                    "        </div>\r\n" +
                    "    </div>\r\n");
            });
        }

        /// <summary>
        /// Same layout as OfferingToolBar, but for a folder. The buttons carry data-offering-id and
        /// the admin link targets the folder page. The refresh group also gets pull-right.
        /// </summary>
        public static HelperResult OfferingFolderToolBar(int offeringId, bool isRequestForCompact, bool isAdmin)
        {
            return new HelperResult(writer =>
            {
                WriteLiteralTo(writer,
                    "    <div class=\"panel panel-default tool-bar-panel\">\r\n" +
                    "        <div class=\"panel-body\">\r\n" +
                    "            <div class=\"btn-group pull-left\" role=\"group\" aria-label=\"...\">\r\n");
                WriteToolBarButton(writer, "card-view-button", "Card View", "fas fa-th-large", "data-offering-id", offeringId, isRequestForCompact, "                ");
                WriteToolBarButton(writer, "list-view-button", "List View", "fas fa-th-list", "data-offering-id", offeringId, isRequestForCompact, "                ");
                WriteLiteralTo(writer,
                    "            </div>\r\n" +
                    "            <div class=\"btn-toolbar pull-right\" role=\"toolbar\">\r\n");

                if (isAdmin && !isRequestForCompact)
                {
                    WriteLiteralTo(writer, "                    <div class=\"btn-group\" role=\"group\">\r\n                        <a class=\"btn btn-sm btn-default\" href=\"/Admin/OfferingFolder/");
                    WriteTo(writer, offeringId);
                    WriteLiteralTo(writer, "\" role=\"button\" title=\"Admin\"><i class=\"fas fa-cogs\"></i></a>\r\n                    </div>\r\n");
                }

                WriteLiteralTo(writer, "               \r\n                <div class=\"btn-group pull-right\" role=\"group\">\r\n");
                WriteToolBarButton(writer, "refresh-button", "Refresh", "fas fa-sync-alt", "data-offering-id", offeringId, isRequestForCompact, "                    ");
                WriteLiteralTo(writer,
                    "                </div>\r\n" +
                    "            </div>\r\n" +
                    "        </div>\r\n" +
                    "    </div>\r\n");
            });
        }

        /// <summary>
        /// Shared by both toolbars. idAttribute lets the same button carry either a service or an
        /// offering ID. id, title, iconClass and idAttribute are concatenated unencoded, so they
        /// must be fixed markup-safe strings.
        /// </summary>
        private static void WriteToolBarButton(TextWriter writer, string id, string title, string iconClass, string idAttribute, int idValue, bool isRequestForCompact, string indent)
        {
            WriteLiteralTo(writer, indent + "<button id=\"" + id + "\" data-compact=\"");
            // A bool written this way becomes "True" or "False", so scripts reading data-compact
            // see those capitalised strings.
            WriteTo(writer, isRequestForCompact);
            WriteLiteralTo(writer, "\" type=\"button\" class=\"btn btn-sm btn-default\" aria-pressed=\"true\" title=\"" + title + "\" " + idAttribute + "=\"");
            WriteTo(writer, idValue);
            WriteLiteralTo(writer, "\">\r\n" + indent + "    <span class=\"" + iconClass + "\"></span>\r\n" + indent + "</button>\r\n");
        }
    }
}
