/*
 * Defines every CSS and JavaScript bundle that views request by virtual path: each StyleBundle or
 * ScriptBundle gathers the listed files under one ~/Content or ~/bundles address. When bundling
 * optimizations are on, a bundle is served as one concatenated, minified response; in debug mode
 * its files are written out as separate tags. Shared bundles come first, then small bundles that
 * each hold the script for a single page, toolbar or partial view. RegisterBundles must run at
 * application start, before any view renders a bundle.
 */
using System.Web.Optimization;

namespace Evmeto.Web.AutomationCatalogue
{
    /// <summary>
    /// Holds no state of its own; RegisterBundles only adds entries to the collection it is given.
    /// </summary>
    public static class BundleConfig
    {
        // For more information on bundling, visit https://go.microsoft.com/fwlink/?LinkID=303951
        public static void RegisterBundles(BundleCollection bundles)
        {
            // A null collection is rejected at once, so a broken startup reports the parameter
            // name rather than failing on the first Add.
            if (bundles == null)
            {
                throw new System.ArgumentNullException(nameof(bundles));
            }

            // Add CSS Bundle
            bundles.Add(new StyleBundle("~/Content/app").Include(
                "~/Scripts/vendors.css",
                "~/Scripts/app.css")
            );

            // Paired with ~/Content/app above, with vendors.js listed ahead of app.js so the
            // vendor code comes first in the combined output.
            bundles.Add(new ScriptBundle("~/bundles/app").Include(
                "~/Scripts/vendors.js",
                "~/Scripts/app.js")
            );

            // Site-wide stylesheets; site.css and icons.css come last, so in the combined file
            // their rules follow the library styles and win over rules with equal selectors.
            bundles.Add(new StyleBundle("~/Content/css").Include(
                "~/Content/bootstrap.min.css",
                "~/Content/bootstrap-theme.min.css",
                "~/Content/bootstrap-datepicker3.min.css",
                "~/Content/bootstrap-select.min.css",
                "~/Content/bootstrap-timepicker.min.css",
                "~/Content/bootstrap-iconpicker.min.css",
                "~/Content/bootstrap-table.css",
                "~/Content/bootstrap-markdown.min.css",
                "~/Content/bootstrap-colorpicker.min.css",
                "~/Content/PagedList.css",
                "~/Content/jquery.mCustomScrollbar.min.css",
                "~/Content/site.css",
                "~/Scripts/icons.css"
                ));

            // jQuery itself is listed before the unobtrusive AJAX and validation plugins, which
            // attach to the jQuery object and need it to be defined already.
            bundles.Add(new ScriptBundle("~/bundles/jquery").Include(
                "~/Scripts/jquery-3.6.0.min.js",
                "~/Scripts/jquery.unobtrusive-ajax.min.js",
                "~/Scripts/jquery.validate.min.js",
                "~/Scripts/jquery.validate.unobtrusive.min.js"));

            // Kept as its own bundle so a page can load ajax-utilities.js without the larger
            // ~/bundles/scripts set.
            bundles.Add(new ScriptBundle("~/bundles/utilities").Include("~/Scripts/ajax-utilities.js"));

            // Order is very important for these files to work, they have explicit dependencies
            bundles.Add(new ScriptBundle("~/bundles/bootstrap").Include(
                "~/Scripts/bootstrap.min.js",
                "~/Scripts/bootstrap-datepicker.min.js",
                "~/Scripts/bootstrap-timepicker.min.js",
                "~/Scripts/bootstrap-select.min.js",
                "~/Scripts/bootstrap-table.js",
                "~/Scripts/bootstrap-table-contextmenu.min.js",
                "~/Scripts/bootstrap-checkbox.min.js",
                "~/Scripts/bootstrap-colorpicker.min.js"));

            // Helper, widget and validation scripts served together as one request; the per-form
            // validators for admin edit pages are added separately in their own bundles further
            // down.
            bundles.Add(new ScriptBundle("~/bundles/scripts").Include(
                "~/Scripts/moment.js",
                "~/Scripts/DateTimeHelper.js",
                "~/Scripts/respond.min.js",
                "~/Scripts/iconset/iconset-glyphicon.min.js",
                "~/Scripts/jquery.blockUI.js",
                "~/Scripts/js.cookie.js",
                "~/Scripts/jquery.mCustomScrollbar.concat.min.js",
                "~/Scripts/feedback.js",
                "~/Scripts/utilities.js",
                "~/Scripts/validateurl.js",
                "~/Scripts/validateadgroup.js",
                "~/Scripts/validatenohtml.js",
                "~/Scripts/icons.js",
                "~/Scripts/axios.min.js"));

            // Search
            bundles.Add(new ScriptBundle("~/bundles/search/index").Include("~/Scripts/Search/SearchIndex.js"));
            // OfferPinning.js is bundled alone here and is also placed in the offering toolbar
            // bundles below, so a page that rendered both kinds of bundle would load it twice.
            bundles.Add(new ScriptBundle("~/bundles/search/offerpinning").Include("~/Scripts/Service/OfferPinning.js"));

            // Favourites
            bundles.Add(new ScriptBundle("~/bundles/favourites/index").Include("~/Scripts/Favourites/FavouritesIndex.js"));
            // The index script and the toolbar script sit in separate bundles, so a view can
            // render the toolbar bundle on its own.
            bundles.Add(new ScriptBundle("~/bundles/favourites/favouritetoolbar").Include("~/Scripts/Favourites/FavouritesToolbar.js"));

            // Services
            bundles.Add(new ScriptBundle("~/bundles/service/index").Include("~/Scripts/Service/ServiceIndex.js"));
            // Same index and toolbar split as the favourites bundles above.
            bundles.Add(new ScriptBundle("~/bundles/service/servicetoolbar").Include("~/Scripts/Service/ServiceToolbar.js"));

            // Offerings
            bundles.Add(new ScriptBundle("~/bundles/service/offeringindex").Include("~/Scripts/Service/OfferingIndex.js"));
            // OfferPinning.js is listed before OfferingToolbar.js, so in the combined output the
            // pinning code is already defined when the toolbar script runs.
            bundles.Add(new ScriptBundle("~/bundles/service/offeringtoolbar").Include("~/Scripts/Service/OfferPinning.js", "~/Scripts/Service/OfferingToolbar.js"));
            bundles.Add(new ScriptBundle("~/bundles/service/offeringfolder").Include("~/Scripts/Service/OfferingFolder.js"));
            // Same pairing as the offering toolbar bundle, with OfferPinning.js ahead of the
            // folder toolbar script.
            bundles.Add(new ScriptBundle("~/bundles/service/offeringfoldertoolbar").Include("~/Scripts/Service/OfferPinning.js", "~/Scripts/Service/OfferingFOlderToolbar.js"));
            // The two bootstrap-table extensions register on the table plugin, so this bundle has
            // to load after ~/bundles/bootstrap, which holds bootstrap-table.js.
            bundles.Add(new ScriptBundle("~/bundles/offering").Include(
                        "~/Scripts/extensions/check-by/bootstrap-check-by.js",
                        "~/Scripts/extensions/cookie/bootstrap-table-cookie.js",
                        "~/Scripts/Offering/NewRequest.js"));

            // Wikis
            bundles.Add(new ScriptBundle("~/bundles/wiki/index").Include("~/Scripts/Wiki/Index.js"));
            // Wiki pages use the same index, toolbar and folder split as the offering bundles.
            bundles.Add(new ScriptBundle("~/bundles/wiki/wikitoolbar").Include("~/Scripts/Wiki/WikiToolbar.js"));
            bundles.Add(new ScriptBundle("~/bundles/wiki/folder").Include("~/Scripts/Wiki/Folder.js"));
            bundles.Add(new ScriptBundle("~/bundles/wiki/wikifoldertoolbar").Include("~/Scripts/Wiki/WikiFolderToolbar.js"));

            // Requests
            var requestScriptBundle = new ScriptBundle("~/bundles/request/index").Include(
                "~/Scripts/moment.js",
                "~/Scripts/bootstrap-datetimepicker.min.js",
                "~/Scripts/extensions/cookie/bootstrap-table-cookie.js",
                "~/Scripts/jQuery.extendext.js",
                "~/Scripts/query-builder-template.js",
                "~/Scripts/query-builder.min.js",
                "~/Scripts/Request/RequestIndex.js");
            // Order is very important
            requestScriptBundle.Orderer = new AsIsBundleOrderer();
            // With AsIsBundleOrderer the combined file follows the Include list exactly, for
            // example jQuery.extendext.js, then query-builder-template.js, then
            // query-builder.min.js, with RequestIndex.js last, rather than an order picked by the
            // default orderer.
            bundles.Add(requestScriptBundle);

            // Stylesheets for the date-time picker and query builder widgets loaded by
            // ~/bundles/request/index.
            bundles.Add(new StyleBundle("~/Content/request/index").Include(
                "~/Content/bootstrap-datetimepicker.min.css",
                "~/Content/query-builder.default.min.css"));

            // Kept apart from the index bundle, so the details page does not pull in the query
            // builder files.
            bundles.Add(new ScriptBundle("~/bundles/request/details").Include("~/Scripts/Request/RequestDetails.js"));

            // Admin
            var filterBuilderBundle = new ScriptBundle("~/bundles/admin/filterbuilder").Include(
                "~/Scripts/moment.js",
                "~/Scripts/bootstrap-datetimepicker.min.js",
                "~/Scripts/jQuery.extendext.js",
                "~/Scripts/query-builder-template.js",
                "~/Scripts/query-builder.min.js",
                "~/Scripts/Admin/FilterBuilder.js");
            // Order is very important
            filterBuilderBundle.Orderer = new AsIsBundleOrderer();
            // Same files and as-is ordering as the request index bundle, minus the table cookie
            // extension, with FilterBuilder.js last so it follows every library in the list.
            bundles.Add(filterBuilderBundle);
            // Same two stylesheets as ~/Content/request/index, registered again under an admin
            // path so the filter builder view has a bundle of its own.
            bundles.Add(new StyleBundle("~/Content/admin/filterbuilder").Include(
                        "~/Content/bootstrap-datetimepicker.min.css",
                        "~/Content/query-builder.default.min.css"));

            // Services
            bundles.Add(new ScriptBundle("~/bundles/admin/services").Include("~/Scripts/Admin/Services.js"));
            // Ships the clipboard library with the settings page script, so both arrive in one
            // request.
            bundles.Add(new ScriptBundle("~/bundles/admin/settings").Include("~/Scripts/Admin/Settings.js",
                                                                        "~/Scripts/clipboard.min.js"));

            // Dashboards
            bundles.Add(new ScriptBundle("~/bundles/admin/dashboard").Include("~/Scripts/AdminDashboard.js"));

            // Services and Offerings
            bundles.Add(new ScriptBundle("~/bundles/admin/servicedetails").Include("~/Scripts/Admin/ServiceDetails.js"));
            // The admin offering folder script is separate from the public
            // ~/bundles/service/offeringfolder bundle, even though the file names match.
            bundles.Add(new ScriptBundle("~/bundles/admin/offeringfolder").Include("~/Scripts/Admin/OfferingFolder.js"));

            // Offerings
            bundles.Add(new ScriptBundle("~/bundles/admin/offeringdetails").Include("~/Scripts/Admin/OfferingDetails.js",
                                                                                "~/Scripts/markdown.js"));

            // Lists
            bundles.Add(new ScriptBundle("~/bundles/admin/lists").Include("~/Scripts/Admin/Lists.js"));
            // List pages follow the same split as services, with an index bundle and a details
            // bundle.
            bundles.Add(new ScriptBundle("~/bundles/admin/listdetails").Include("~/Scripts/Admin/ListDetails.js"));

            // Logging
            bundles.Add(new ScriptBundle("~/bundles/admin/log").Include("~/Scripts/Admin/Log.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/feedback").Include("~/Scripts/Admin/Feedback.js"));

            // Queries
            bundles.Add(new ScriptBundle("~/bundles/admin/queries").Include("~/Scripts/Admin/Queries.js"));

            // Wikis
            bundles.Add(new ScriptBundle("~/bundles/admin/wikifolder").Include("~/Scripts/Admin/Wiki.js"));

            // CRUD
            bundles.Add(new ScriptBundle("~/bundles/admin/neworeditservice").Include("~/Scripts/Admin/NewOrEditService.js",
                                                                        "~/Scripts/bootstrap-iconpicker.bundle.min.js",
                                                                        "~/Scripts/validatecolor.js"));
            // The icon picker and color validator appear in both the service and offering edit
            // bundles, so either bundle works without the other.
            bundles.Add(new ScriptBundle("~/bundles/admin/neworeditoffering").Include("~/Scripts/Admin/NewOrEditOffering.js",
                                                                        "~/Scripts/bootstrap-iconpicker.bundle.min.js",
                                                                        "~/Scripts/multiselect.min.js",
                                                                        "~/Scripts/validatecolor.js",
                                                                        "~/Scripts/validatetimesaved.js"));
            // The field editor gets the regular expression syntax validator alongside its page
            // script.
            bundles.Add(new ScriptBundle("~/bundles/admin/neworeditfield").Include("~/Scripts/Admin/NewOrEditField.js",
                                                                                    "~/Scripts/validateregexsyntax.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/neworeditlist").Include("~/Scripts/Admin/NewOrEditList.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/neworeditlistvalue").Include("~/Scripts/Admin/NewOrEditListValue.js"));
            // The markdown converters come first, then the markdown editor plugin, then
            // EditOfferingMarkdown.js, which is placed after all three.
            bundles.Add(new ScriptBundle("~/bundles/admin/markdown").Include("~/Scripts/markdown.js",
                                                                                "~/Scripts/to-markdown.js",
                                                                                "~/Scripts/bootstrap-markdown.js",
                                                                                "~/Scripts/Admin/EditOfferingMarkdown.js"));

            // Field Views
            bundles.Add(new ScriptBundle("~/bundles/admin/wikiitem").Include("~/Scripts/multiselect.min.js",
                                                                             "~/Scripts/Admin/WikiItem.js"));
            // The storage container name validator ships with the settings edit page.
            bundles.Add(new ScriptBundle("~/bundles/admin/editsettings").Include("~/Scripts/Admin/EditSettings.js",
                                                                                "~/Scripts/validatestoragecontainername.js"));

            // Permissions
            bundles.Add(new ScriptBundle("~/bundles/admin/editpermissions").Include("~/Scripts/multiselect.min.js",
                                                                                    "~/Scripts/Admin/EditPermissions.js"));

            // The query editor script is bundled alone.
            bundles.Add(new ScriptBundle("~/bundles/admin/neworeditquery").Include("~/Scripts/Admin/NewOrEditQuery.js"));

            // One bundle per field view partial, so a form can render scripts just for the field
            // types it shows.
            bundles.Add(new ScriptBundle("~/bundles/admin/viewfortimepicker").Include("~/Scripts/Admin/_ViewForTimePicker.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewfortextbox").Include("~/Scripts/Admin/_ViewForTextBox.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewfortextarea").Include("~/Scripts/Admin/_ViewForTextArea.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforsecuretextbox").Include("~/Scripts/Admin/_ViewForSecureTextBox.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforsingletable").Include("~/Scripts/Admin/_ViewForSingleTable.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewfordisplayonlytable").Include("~/Scripts/Admin/_ViewForDisplayOnlyTable.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforsingleselect").Include("~/Scripts/Admin/_ViewForSingleSelect.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforradiobutton").Include("~/Scripts/Admin/_ViewForRadioButton.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewformultitable").Include("~/Scripts/Admin/_ViewForMultipleTable.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewformultiselect").Include("~/Scripts/Admin/_ViewForMultipleSelect.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforhidden").Include("~/Scripts/Admin/_ViewForHidden.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewfordatepicker").Include("~/Scripts/Admin/_ViewForDatePicker.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforcheckbox").Include("~/Scripts/Admin/_ViewForCheckBox.js"));
            bundles.Add(new ScriptBundle("~/bundles/admin/viewforfileattachment").Include("~/Scripts/Admin/_ViewForFileAttachment.js"));

            // Mobile help
            bundles.Add(new ScriptBundle("~/bundles/help/mobile").Include("~/Scripts/html2canvas.min.js",
                                                                          "~/Scripts/jspdf.umd.min.js"));
        }
    }
}
