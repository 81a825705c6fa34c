/*
 * Renders HTML fragments for wiki screens: an actions dropdown for a single wiki entry, and two
 * toolbars, one for the wiki root and one for a single folder. Each public static method returns a
 * HelperResult that wraps a delegate. The delegate writes markup to the writer it is given only
 * when the result is rendered, not when the method is called. Fixed markup is written through
 * WriteLiteralTo as is. Entry IDs, folder IDs and paging values go through WriteTo or
 * WriteAttributeTo. The methods share no state, and the classes, ids and data attributes they emit
 * are the hooks that Bootstrap and page scripts use to act on entries.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    #line 2 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
using System.Collections.Generic;
    
    #line default
    #line hidden
    
    #line 4 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
using System.IO;
    
    #line default
    #line hidden
    
    #line 8 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
using Evmeto.Web.AutomationCatalogue;
    
    #line default
    #line hidden
    
    #line 11 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
using Evmeto.Web.AutomationCatalogue.Models;
    
    #line default
    #line hidden
    
    #line 13 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
using Evmeto.Web;
    
    #line default
    #line hidden
    
    /// <summary>
    /// Holds only static helpers, so callers invoke them on the type and need no instance; the only
    /// instance member is an empty constructor.
    /// </summary>
    public class WikiHelpers : System.Web.WebPages.HelperPage
    {

#line hidden
    #line 4 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
 
    /// <summary>
    /// Builds the actions dropdown for one wiki entry. firstWikiItemId and lastWikiItemId are the
    /// IDs of the first and last entries in the folder listing, and they decide which move links
    /// appear. Example: with a folder holding IDs 5, 9 and 12 (first 5, last 12), entry 9 gets all
    /// four move links, entry 5 gets only Move Down and Move To Bottom, and entry 12 gets only Move
    /// To Top and Move Up.
    /// </summary>
    public static HelperResult ActionButton(WikiItem wikiItem, int firstWikiItemId, int lastWikiItemId, int pageNumber, int pageSize, bool showMoveOptions) {
        // The markup is built in this deferred delegate, so an exception from wikiItem, such as a
        // null entry, surfaces when the result is rendered rather than when ActionButton is
        // called.
        return new HelperResult(__razor_helper_writer => {

#line default
#line hidden
            // The toggle button and the empty-looking menu rely on Bootstrap's
            // data-toggle="dropdown" to open; the menu items are appended below depending on the
            // entry type and on the move flags.
            WriteLiteralTo(__razor_helper_writer, "    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <button");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default btn-xs dropdown-toggle\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " data-toggle=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, " aria-haspopup=\"true\"");

WriteLiteralTo(__razor_helper_writer, " aria-expanded=\"false\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"Actions\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-toolbox\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n        </button>\r\n        <ul");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown-menu pull-right\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n\r\n");

#line 24 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
             // The two Edit links are mutually exclusive: a Document gets the document editor and
             // a Folder gets the folder editor. An entry of any other WikiItemType gets no Edit
             // item at all, only Delete, Export and any move links.
             if (wikiItem.WikiItemType == Evmeto.Web.AutomationCatalogue.Models.WikiItemType.Document)
            {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                <li><a");

// Builds href from two non-literal pieces, the app-relative path resolved by Href and the entry ID
// appended directly, so entry 9 yields a link ending in /Admin/EditWikiDoc/9.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 920), Tuple.Create("\"", 959),
    Tuple.Create(Tuple.Create("", 927), Tuple.Create<object, int>(Href("~/Admin/EditWikiDoc/"), 927), false),
#line 26 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
    Tuple.Create(Tuple.Create("", 947), Tuple.Create<object, int>(wikiItem.ID, 947), false));

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-edit pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Edit</a></li>\r\n");

#line 27 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
            }

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\r\n");

#line 29 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
             // Folders are edited through a query-string parameter rather than a path segment,
             // unlike documents above.
             if (wikiItem.WikiItemType == Evmeto.Web.AutomationCatalogue.Models.WikiItemType.Folder)
            {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                <li><a");

// The trailing piece flagged true is a fixed literal, so entry 9 yields a link ending in
// /Admin/EditWikiFolder/?wikiFolderId=9&location=wiki. The two pieces flagged false are values
// written through the page's encoding path.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 1138), Tuple.Create("\"", 1208),
    Tuple.Create(Tuple.Create("", 1145), Tuple.Create<object, int>(Href("~/Admin/EditWikiFolder/?wikiFolderId="), 1145), false),
#line 31 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
    Tuple.Create(Tuple.Create("", 1182), Tuple.Create<object, int>(wikiItem.ID, 1182), false),
#line default
#line hidden
    Tuple.Create(Tuple.Create("", 1194), Tuple.Create("&location=wiki", 1194), true));

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-edit pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Edit</a></li>\r\n");

#line 32 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
            }

#line default
#line hidden

// Delete and Export are written for every entry regardless of type or position. Delete does not
// navigate: it opens the #deleteModal dialog through Bootstrap's data-toggle="modal", and the
// dialog has to read the entry ID from data-wikiitem-id.
WriteLiteralTo(__razor_helper_writer, "\r\n            <li><a");

WriteLiteralTo(__razor_helper_writer, " href=\"#deleteModal\"");

WriteLiteralTo(__razor_helper_writer, " data-toggle=\"modal\"");

// These two items use the attribute name data-wikiitem-id, while the move links below use
// data-wiki-item-id. Scripts reading either group must use the matching spelling.
WriteLiteralTo(__razor_helper_writer, " data-wikiitem-id=\"");

#line 34 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                       WriteTo(__razor_helper_writer, wikiItem.ID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-trash pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Delete</a></li>\r\n            <li><a");

// Export has no href; the export-wikiitem class and data-wikiitem-id are the only hooks for
// whatever handles the click.
WriteLiteralTo(__razor_helper_writer, " class=\"export-wikiitem\"");

WriteLiteralTo(__razor_helper_writer, " data-wikiitem-id=\"");

#line 35 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                   WriteTo(__razor_helper_writer, wikiItem.ID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-file-export pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Export</a></li>\r\n            \r\n");

#line 37 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
             // When showMoveOptions is false, all four move links and the divider are skipped,
             // whatever the IDs are.
             if (showMoveOptions)
            {
                // The divider and Move To Top sit inside this check, but Move Up and Move Down do
                // not. Example: first=last=7 and entry 3 gives Move Up and Move Down with no
                // divider, no Move To Top and no Move To Bottom. A lone entry with first=last=its
                // own ID gets no move items at all.
                if (firstWikiItemId != lastWikiItemId)
                {

#line default
#line hidden
            // The divider is written whenever first and last differ, even for the first entry,
            // which then gets no Move To Top or Move Up. Entry 5 in a 5..12 folder therefore shows
            // the divider followed directly by Move Down.
            WriteLiteralTo(__razor_helper_writer, "                    <li");

WriteLiteralTo(__razor_helper_writer, " role=\"separator\"");

WriteLiteralTo(__razor_helper_writer, " class=\"divider\"");

WriteLiteralTo(__razor_helper_writer, "></li>\r\n");

#line 40 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                    // Suppresses Move To Top for the entry already at the top of the listing;
                    // comparison is by ID, so the caller's first and last IDs must come from the
                    // same listing the entry is shown in.
                    if (firstWikiItemId != wikiItem.ID)
                    {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                        <li>\r\n                            <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-wiki-item-to-top\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 42 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                              // Every move link carries the same four attributes:
                                                                                              // the parent folder ID taken from ItemParentID, the
                                                                                              // entry ID, and the current page number and page
                                                                                              // size. This lets the handler know which folder to
                                                                                              // reorder and which page to show again afterwards.
                                                                                              WriteTo(__razor_helper_writer, wikiItem.ItemParentID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-item-id=\"");

#line 42 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                               WriteTo(__razor_helper_writer, wikiItem.ID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

#line 42 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                                                                                              WriteTo(__razor_helper_writer, pageNumber);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

#line 42 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                                                                                                                                                              WriteTo(__razor_helper_writer, pageSize);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move To Top</a>\r\n                        </li>\r\n");

#line 44 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                    }
                }

                // Move Up depends only on the entry not being first, so it also appears when first
                // equals last but the entry has a different ID.
                if (firstWikiItemId != wikiItem.ID)
                {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                    <li>\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-wiki-item-up\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 48 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                               WriteTo(__razor_helper_writer, wikiItem.ItemParentID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-item-id=\"");

#line 48 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                WriteTo(__razor_helper_writer, wikiItem.ID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

#line 48 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                WriteTo(__razor_helper_writer, pageNumber);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

#line 48 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                                                                WriteTo(__razor_helper_writer, pageSize);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move Up</a>\r\n                    </li>\r\n");

#line 50 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                }

                // Mirror of Move Up: hidden only for the entry whose ID equals lastWikiItemId.
                if (lastWikiItemId != wikiItem.ID)
                {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                    <li>\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-wiki-item-down\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 54 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                 WriteTo(__razor_helper_writer, wikiItem.ItemParentID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-item-id=\"");

#line 54 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                  WriteTo(__razor_helper_writer, wikiItem.ID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

#line 54 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                  WriteTo(__razor_helper_writer, pageNumber);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

#line 54 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                                                                  WriteTo(__razor_helper_writer, pageSize);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move Down</a>\r\n                    </li>\r\n");

#line 56 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                }

                // Move To Bottom needs both a multi-entry range and a non-last entry, matching the
                // two nested checks that guard Move To Top. In a 5..12 folder, entries 5 and 9 get
                // it and entry 12 does not.
                if (firstWikiItemId != lastWikiItemId && lastWikiItemId != wikiItem.ID)
                {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                        <li>\r\n                            <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-wiki-item-to-bottom\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 59 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                  WriteTo(__razor_helper_writer, wikiItem.ItemParentID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-item-id=\"");

#line 59 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                   WriteTo(__razor_helper_writer, wikiItem.ID);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

#line 59 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                                                   WriteTo(__razor_helper_writer, pageNumber);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

#line 59 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                                                                                                                                                                                                                                     WriteTo(__razor_helper_writer, pageSize);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move To Bottom</a>\r\n                        </li>\r\n");

#line 61 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                }
            }

#line default
#line hidden

// Closes the menu and wrapper opened at the start, so the fragment is balanced whichever branches
// ran.
WriteLiteralTo(__razor_helper_writer, "        </ul>\r\n    </div>\r\n");

#line 66 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
});
    }

        
    #line default
    #line hidden
    

#line 68 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
    /// <summary>
    /// Renders the toolbar for the top-level wiki view. It has card/list view toggles, an Admin
    /// link shown only when isAdmin is true, and a Refresh button. Unlike WikiFolderToolBar, no
    /// folder ID is attached to any button.
    /// </summary>
    public static HelperResult WikiToolBar(bool isAdmin) {
        // Both toolbars emit the same element ids (card-view-button, list-view-button,
        // refresh-button). Scripts that look buttons up by id therefore work with either toolbar,
        // but they must fall back when data-wiki-folder-id is absent.
        return new HelperResult(__razor_helper_writer => {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"panel panel-default tool-bar-panel\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <div");

WriteLiteralTo(__razor_helper_writer, " class=\"panel-body\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group pull-left\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"...\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"card-view-button\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Card View\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-th-large\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"list-view-button\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"List View\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-th-list\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n            </div>\r\n\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-toolbar pull-right\"");

WriteLiteralTo(__razor_helper_writer, " role=\"toolbar\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n");

#line 122 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                 // isAdmin only controls whether the Admin button is drawn; no other markup
                 // changes.
                 if (isAdmin)
                {

#line default
#line hidden
            WriteLiteralTo(__razor_helper_writer, "                    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

// This path starts with a slash and is written as a literal, not passed through Href. It therefore
// points at /Admin/WikiFolder from the site root even when the application runs under a virtual
// directory.
WriteLiteralTo(__razor_helper_writer, " href=\"/Admin/WikiFolder\"");

WriteLiteralTo(__razor_helper_writer, " role=\"button\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Admin\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-cogs\"");

WriteLiteralTo(__razor_helper_writer, "></i></a>\r\n                    </div>\r\n");

#line 126 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                }

#line default
#line hidden

// The Refresh group is written for every user, after the optional Admin group inside the same
// right-aligned toolbar.
WriteLiteralTo(__razor_helper_writer, "                <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group pull-right\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"...\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <button");

WriteLiteralTo(__razor_helper_writer, " id=\"refresh-button\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Refresh\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                        <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-sync-alt\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

#line 145 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
});
    }
    
    #line default
    #line hidden
    
    #line 147 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
    /// <summary>
    /// Same layout as WikiToolBar, but scoped to one folder. wikiFolderId is stamped on the card
    /// view, list view and Refresh buttons as data-wiki-folder-id, and it is appended to the Admin
    /// link path.
    /// </summary>
    public static HelperResult WikiFolderToolBar(int wikiFolderId, bool isAdmin) {
        return new HelperResult(__razor_helper_writer => {

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"panel panel-default tool-bar-panel\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <div");

WriteLiteralTo(__razor_helper_writer, " class=\"panel-body\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group pull-left\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"...\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"card-view-button\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Card View\"");

// The folder ID is written through WriteTo inside a literal attribute, so folder 42 renders as
// data-wiki-folder-id="42".
WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 152 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
WriteTo(__razor_helper_writer, wikiFolderId);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-th-large\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n                <button");

WriteLiteralTo(__razor_helper_writer, " id=\"list-view-button\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"List View\"");

WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 156 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
WriteTo(__razor_helper_writer, wikiFolderId);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-th-list\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                </button>\r\n            </div>\r\n            \r\n            <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-toolbar pull-right\"");

WriteLiteralTo(__razor_helper_writer, " role=\"toolbar\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n");

#line 161 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                 // As in WikiToolBar, only the Admin group depends on isAdmin; the view toggles
                 // and Refresh always carry the folder ID.
                 if (isAdmin)
                {

#line default
#line hidden
WriteLiteralTo(__razor_helper_writer, "                    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

// The literal prefix is root-relative and the folder ID is appended, so folder 42 gives
// /Admin/WikiFolder/42. As with the other toolbar, Href does not resolve this path.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 5815), Tuple.Create("\"", 5853),
    Tuple.Create(Tuple.Create("", 5822), Tuple.Create("/Admin/WikiFolder/", 5822), true),
#line 163 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
    Tuple.Create(Tuple.Create("", 5840), Tuple.Create<object, int>(wikiFolderId, 5840), false));

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, " role=\"button\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Admin\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-cogs\"");

WriteLiteralTo(__razor_helper_writer, "></i></a>\r\n                    </div>\r\n");

#line 165 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
                }

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "                <div");

WriteLiteralTo(__razor_helper_writer, " class=\"btn-group pull-right\"");

WriteLiteralTo(__razor_helper_writer, " role=\"group\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"...\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                    <button");

WriteLiteralTo(__razor_helper_writer, " id=\"refresh-button\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-sm btn-default\"");

WriteLiteralTo(__razor_helper_writer, " aria-pressed=\"true\"");

WriteLiteralTo(__razor_helper_writer, " title=\"Refresh\"");

// Refresh carries the folder ID too, so a handler can reload just this folder instead of the whole
// wiki.
WriteLiteralTo(__razor_helper_writer, " data-wiki-folder-id=\"");

#line 168 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
WriteTo(__razor_helper_writer, wikiFolderId);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n                        <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-sync-alt\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n");

#line 174 "\CatalogueScreens\Helpers\WikiHelpers.cshtml"
});
    }
    
    #line default
    #line hidden

        /// <summary>
        /// Empty constructor; the helpers are static and need no instance state.
        /// </summary>
        public WikiHelpers()
        {
        }

        /// <summary>
        /// Exposes the running HttpApplication of the current request through HelperPage's static
        /// Context. It is only meaningful while a request is being processed.
        /// </summary>
        protected static System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                // Reads from the request context at each access rather than caching a value, so
                // every call reflects the application handling the current request.
                return (Context.ApplicationInstance);
            }
        }

    }
}
