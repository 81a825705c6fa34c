/*
 * Renders the administration settings page as a tabbed panel over a License model, with almost
 * every other value read from ViewBag entries set before rendering. Execute writes the markup top
 * to bottom in a single pass: a script bundle, an optional licensing banner, a breadcrumb, the tab
 * headers, the settings, permissions, license and maintenance panes, and finally the purge and
 * upload modal dialogs. Four boolean ViewBag flags, passed through ViewHelpers.TabActive and
 * ViewHelpers.PanelActive, decide which tab header and pane start active. Which tabs and rows
 * appear at all depends on the AzureInstall app setting, ViewBag.LicenseIsValid, ViewBag.InAzure
 * and ViewBag.ApiLicenseIsValid. Fixed markup is written as-is, while model and ViewBag values go
 * through Write or WriteAttribute, which HTML-encode them.
 */
namespace ASP {
    using System;
    using System.Dynamic;
    using System.Linq;
    using System.Net;
    using System.Runtime.CompilerServices;
    using System.Configuration;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.WebPages;
    
    
    #line 1 "..\..\Views\Admin\Settings.cshtml"
    using System.Reflection;
    
    #line default
    #line hidden
    
    #line 3 "..\..\Views\Admin\Settings.cshtml"
    using Evmeto.Management.Data;
    
    #line default
    #line hidden
    
    #line 4 "..\..\Views\Admin\Settings.cshtml"
    using Evmeto.Web;
    
    #line default
    #line hidden
    
    public partial class _Page_Views_Admin_Settings_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Management.Data.License> {
        /// <summary>
        /// Execute is the whole page body. It runs once per request and streams markup to the
        /// response writer in document order, so moving a block moves its output. It returns
        /// nothing; every branch below only chooses which fragments get written.
        /// </summary>
        [global::System.Runtime.CompilerServices.CompilerGenerated()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("RazorGenerator", "2.0.0.0")]
        public override void Execute() {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

            
            #line 7 "..\..\Views\Admin\Settings.cshtml"
  
    // This writes nothing to the output. The title is stored in the shared ViewBag, where any
    // layout that reads ViewBag.Title will find "Settings".
    ViewBag.Title = "Settings";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");


// Scripts.Render emits script tags for the named bundle: one tag per file when bundle optimization
// is off, and a single tag for the combined bundle when it is on. The tags come before the panel
// markup, so any bundle code that runs immediately will not yet find the panel elements.
Write(Scripts.Render("~/bundles/admin/settings"));

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n\r\n");

            
            #line 14 "..\..\Views\Admin\Settings.cshtml"
  
    // The banner is shown only when LicenseReminder holds true. A stored false leaves the alert
    // block out entirely.
    if (ViewBag.LicenseReminder == true)
    {

            
            #line default
            #line hidden
// data-dismiss="alert" on the close button is the hook Bootstrap's alert script uses to remove the
// banner in the browser. Closing it does not go back to the server, so it reappears on the next
// request while the flag stays true.
WriteLiteral("    <div");

WriteLiteral(" class=\"alert alert-warning alert-dismissible\"");

WriteLiteral(" role=\"alert\"");

WriteLiteral(">\r\n        <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"close\"");

WriteLiteral(" data-dismiss=\"alert\"");

WriteLiteral(" aria-label=\"Close\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">&times;</span>\r\n        </button>\r\n        <strong>Licensing:</strong> If applicabl" +
"e please update your Evmeto Integration Pack and Integration Module license" +
"s.\r\n    </div>\r\n");

            
            #line 23 "..\..\Views\Admin\Settings.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n<div");

WriteLiteral(" class=\"breadcrumbnav\"");

WriteLiteral(">\r\n    <ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n        <li>\r\n            <a");

// Href turns the app-relative "~/Admin" into a URL under the application's virtual root, for
// example "/Admin" at the site root or "/portal/Admin" under "/portal". The integers in the tuples
// are position markers and are not written to the page.
WriteAttribute("href", Tuple.Create(" href=\"", 1554), Tuple.Create("\"", 1568)
            
            #line 30 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 1561), Tuple.Create<System.Object, System.Int32>(Href("~/Admin")
            
            #line default
            #line hidden
, 1561), false)
);

WriteLiteral(">Administration</a>\r\n        </li>\r\n        <li");

WriteLiteral(" class=\"current\"");

WriteLiteral(">\r\n            <a");

// role="heading" with aria-level 1 makes the current breadcrumb entry the page's top-level heading
// for assistive technology, because the page has no separate h1.
WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral(">Settings</a>\r\n        </li>\r\n    </ol>\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"settings-tabbed-panel\"");

WriteLiteral(" class=\"panel with-nav-tabs panel-default tabbed-panel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"settings-tabbed-pannel-heading\"");

WriteLiteral(" class=\"panel-heading tabbed-pannel-heading\"");

WriteLiteral(">\r\n        <ul");

WriteLiteral(" class=\"nav nav-tabs\"");

WriteLiteral(">\r\n            <li");

// The (bool) cast on a dynamic ViewBag entry throws at render time when the entry was never set.
// For that reason SettingsActive, LicenseActive and MaintenanceActive must always be set, and
// PermissionsActive must be set whenever AzureInstall is false. When TabActive returns null,
// WriteAttribute skips the value and the class attribute is not written.
WriteAttribute("class", Tuple.Create(" class=\"", 1960), Tuple.Create("\"", 2020)
            
            #line 40 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 1968), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.SettingsActive)
            
            #line default
            #line hidden
, 1968), false)
);

WriteLiteral("><a");

// The "#settings-tab" anchor must equal the pane id written further down. Bootstrap's
// data-toggle="tab" pairs each header with its pane this way, so renaming one side without the
// other breaks tab switching.
WriteLiteral(" href=\"#settings-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral("><div");

WriteLiteral(" class=\"h5\"");

WriteLiteral("><b>Settings</b></div></a></li>\r\n\r\n");

            
            #line 42 "..\..\Views\Admin\Settings.cshtml"
             // Convert.ToBoolean on the AzureInstall setting returns false when the key is
             // missing, so non-Azure mode is the default. It accepts "true" or "false" in any
             // letter case and throws FormatException, failing the page, for any other text. The
             // same setting is read again for the permissions pane, the API rows and the
             // FQDN/Application Id row. For example, the value "True" hides this Permissions tab,
             // shows the API rows and labels the identity row Application Id.
             if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
            {

            
            #line default
            #line hidden
WriteLiteral("                <li");

WriteAttribute("class", Tuple.Create(" class=\"", 2263), Tuple.Create("\"", 2326)
            
            #line 44 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 2271), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.PermissionsActive)
            
            #line default
            #line hidden
, 2271), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#permissions-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral("><div");

WriteLiteral(" class=\"h5\"");

WriteLiteral("><b>Permissions</b></div></a></li>\r\n");

            
            #line 45 "..\..\Views\Admin\Settings.cshtml"
            }

            
            #line default
            #line hidden
// The License tab header has no guard, unlike the Permissions and Maintenance headers, so it
// always appears.
WriteLiteral("            <li");

WriteAttribute("class", Tuple.Create(" class=\"", 2454), Tuple.Create("\"", 2513)
            
            #line 47 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 2462), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.LicenseActive)
            
            #line default
            #line hidden
, 2462), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#license-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral("><div");

WriteLiteral(" class=\"h5\"");

WriteLiteral("><b>License ");

            
            #line 47 "..\..\Views\Admin\Settings.cshtml"
                                                                                                                  // LicenseBadge is a helper on this page class. Its
                                                                                                                  // output is written inside the bold tab title,
                                                                                                                  // directly after the literal "License ".
                                                                                                                  Write(LicenseBadge());

            
            #line default
            #line hidden
WriteLiteral("</b></div></a></li>\r\n\r\n");

            
            #line 48 "..\..\Views\Admin\Settings.cshtml"
             // The Maintenance header appears only when LicenseIsValid holds true. The maintenance
             // pane itself is written unconditionally further down, so only the tab link depends
             // on the license.
             if (ViewBag.LicenseIsValid == true)
            {

            
            #line default
            #line hidden
WriteLiteral("                <li");

WriteAttribute("class", Tuple.Create(" class=\"", 2705), Tuple.Create("\"", 2768)
            
            #line 50 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 2713), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.MaintenanceActive)
            
            #line default
            #line hidden
, 2713), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#maintenance-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral("><div");

WriteLiteral(" class=\"h5\"");

WriteLiteral("><b>Maintenance</b></div></a></li>\r\n");

            
            #line 51 "..\..\Views\Admin\Settings.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("        </ul>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"tab-content\"");

WriteLiteral(">\r\n            <div");

// The class is the fixed "tab-pane fade" followed by the PanelActive result. The space is a
// separate prefix tuple, so it is written only when the helper returns a value. A returned string
// S gives class="tab-pane fade S", and a null return leaves "tab-pane fade".
WriteAttribute("class", Tuple.Create(" class=\"", 2991), Tuple.Create("\"", 3067)
, Tuple.Create(Tuple.Create("", 2999), Tuple.Create("tab-pane", 2999), true)
, Tuple.Create(Tuple.Create(" ", 3007), Tuple.Create("fade", 3008), true)
            
            #line 56 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create(" ", 3012), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.SettingsActive)
            
            #line default
            #line hidden
, 3013), false)
);

WriteLiteral(" id=\"settings-tab\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"btn-group pull-right\"");

WriteLiteral(">\r\n                    <a");

// This pane only displays settings. Changes go through the EditSettings page that this button
// links to.
WriteAttribute("href", Tuple.Create(" href=\"", 3163), Tuple.Create("\"", 3190)
            
            #line 59 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 3170), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditSettings")
            
            #line default
            #line hidden
, 3170), false)
);

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Edit\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fas fa-edit\"");

WriteLiteral("></span>\r\n                    </a>\r\n                </div>\r\n                <table");

WriteLiteral(" id=\"admin-settings-table\"");

WriteLiteral(" class=\"table settings-table\"");

WriteLiteral(">\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Portal Name</b>\r\n                        </td>\r\n" +
"                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

// Each value cell writes its ViewBag entry with Write, which HTML-encodes it, so a portal name
// containing markup shows as plain text. An entry that was never set writes nothing and leaves the
// cell empty.
Write(ViewBag.PortalName);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Portal Description</b>\r\n                        <" +
"/td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.PortalDescription);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Portal Logo</b>\r\n                        </td>\r\n " +
"                       <td");

WriteLiteral(" class=\"col-sm-8 col-md-8\"");

WriteLiteral(">\r\n                            <img");

WriteLiteral(" alt=\"Automation Portal\"");

// The src value joins Href("~/File/?id=") and PortalLogoPath with nothing between them. At the
// site root a PortalLogoPath of "abc" gives src="/File/?id=abc". The path is HTML-encoded here but
// not URL-escaped, so it must already be valid inside a query string.
WriteAttribute("src", Tuple.Create(" src=\"", 4388), Tuple.Create("\"", 4428)
            
            #line 104 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 4394), Tuple.Create<System.Object, System.Int32>(Href("~/File/?id=")
            
            #line default
            #line hidden
, 4394), false)
            
            #line 104 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 4405), Tuple.Create<System.Object, System.Int32>(ViewBag.PortalLogoPath
            
            #line default
            #line hidden
, 4405), false)
);

// Only the height is fixed, at 25 pixels. The browser scales the width to keep the logo's
// proportions.
WriteLiteral(" height=\"25\"");

WriteLiteral(">\r\n                            <a");

WriteLiteral(" class=\"btn btn-default btn-sm pull-right\"");

// "#uploadLogoModal" must match the modal id passed to UploadModal at the end of the page, or the
// button opens nothing.
WriteLiteral(" data-target=\"#uploadLogoModal\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Upload Portal Logo\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"fas fa-upload\"");

WriteLiteral("></span>\r\n                            </a>\r\n                        </td>\r\n      " +
"              </tr>\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Support Link</b>\r\n                        </td>\r" +
"\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n                            <a");

// The support link value is used twice: here as the href and below as the visible link text. Both
// are HTML-encoded.
WriteAttribute("href", Tuple.Create(" href=\"", 5030), Tuple.Create("\"", 5057)
            
            #line 115 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 5037), Tuple.Create<System.Object, System.Int32>(ViewBag.SupportLink
            
            #line default
            #line hidden
, 5037), false)
);

WriteLiteral(">");

Write(ViewBag.SupportLink);

WriteLiteral("</a>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Enable Wiki</b>\r\n                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

// Boolean settings print through their ToString, so a true EnableWiki shows as "True" and false
// shows as "False".
Write(ViewBag.EnableWiki);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Wiki Name</b>\r\n                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.WikiName);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Query Timeout (sec)</b>\r\n                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

// The value is printed as stored. The seconds unit comes only from the row label, and the same
// holds for the minutes on the dashboard interval row below.
Write(ViewBag.QueryTimeout);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Currency Symbol</b>\r\n                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.CurrencySymbol);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Stay On Request</b>\r\n                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.StayOnRequest);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Enable Themes</b>\r\n                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.EnableThemes);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n\r\n");

            
            #line 189 "..\..\Views\Admin\Settings.cshtml"
                 // InAzure is a ViewBag flag separate from the AzureInstall app setting. Only a
                 // value of false shows the local attachment folder row; any other value, such as
                 // true, shows the storage container row instead.
                 if (ViewBag.InAzure == false)
                {

            
            #line default
            #line hidden
WriteLiteral("                        <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>Attachment Upload Folder</b>\r\n                            </td>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

Write(ViewBag.AttachmentUploadFolder);

WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n");

            
            #line 196 "..\..\Views\Admin\Settings.cshtml"
                }
                else
                {

            
            #line default
            #line hidden
WriteLiteral("                        <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>Azure Storage Container Name</b>\r\n                            </td>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

Write(ViewBag.AzureStorageContainerName);

WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n");

            
            #line 203 "..\..\Views\Admin\Settings.cshtml"
                }

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Enable Reason For Rejecting Request</b>\r\n        " +
"                </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.EnableRejectReason);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Dashboard Update Interval (min)</b>\r\n             " +
"           </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                            ");

Write(ViewBag.DashboardRefreshInterval);

WriteLiteral("\r\n                        </td>\r\n                    </tr>\r\n                </table" +
">\r\n            </div>\r\n\r\n");

            
            #line 222 "..\..\Views\Admin\Settings.cshtml"
             // This guard uses the same setting and the same polarity as the Permissions header,
             // so the header and its pane always appear or disappear together.
             if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
            {

            
            #line default
            #line hidden
WriteLiteral("                <div");

WriteAttribute("class", Tuple.Create(" class=\"", 8993), Tuple.Create("\"", 9072)
, Tuple.Create(Tuple.Create("", 9001), Tuple.Create("tab-pane", 9001), true)
, Tuple.Create(Tuple.Create(" ", 9009), Tuple.Create("fade", 9010), true)
            
            #line 224 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create(" ", 9014), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.PermissionsActive)
            
            #line default
            #line hidden
, 9015), false)
);

WriteLiteral(" id=\"permissions-tab\"");

WriteLiteral(">\r\n                    <div");

WriteLiteral(" class=\"btn-group pull-right\"");

WriteLiteral(">\r\n                        <a");

// Like the settings pane, this pane only displays values. Edits go through EditPermissions.
WriteAttribute("href", Tuple.Create(" href=\"", 9179), Tuple.Create("\"", 9209)
            
            #line 226 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create("", 9186), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditPermissions")
            
            #line default
            #line hidden
, 9186), false)
);

WriteLiteral(" class=\"btn btn-default btn-sm\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Edit\"");

WriteLiteral(">\r\n                            <span");

WriteLiteral(" class=\"fas fa-edit\"");

WriteLiteral("></span>\r\n                        </a>\r\n                    </div>\r\n                " +
"    <table");

WriteLiteral(" id=\"admin-permissions-table\"");

WriteLiteral(" class=\"table settings-table\"");

WriteLiteral(">\r\n                        <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>User Groups</b>\r\n                            </td" +
">\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

// The four group entries are written as given and HTML-encoded. None of them is checked, so an
// unset entry leaves its cell blank.
Write(ViewBag.AdUserGroup);

WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n            " +
"            <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>Dashboard User Groups</b>\r\n                  " +
"          </td>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

Write(ViewBag.AdDashboardUserGroup);

WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n            " +
"            <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>Dev Groups</b>\r\n                            </" +
"td>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

Write(ViewBag.AdDevUserGroup);

WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n            " +
"            <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>Admin Groups</b>\r\n                            </" +
"td>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

WriteLiteral("                                ");

Write(ViewBag.AdAdminGroup);

WriteLiteral("\r\n                            </td>\r\n                        </tr>\r\n               " +
"     </table>\r\n                </div>\r\n");

            
            #line 251 "..\..\Views\Admin\Settings.cshtml"
            }

            
            #line default
            #line hidden
WriteLiteral("\r\n            <div");

// The license pane has no guard and always casts LicenseActive, matching its always-present
// header.
WriteAttribute("class", Tuple.Create(" class=\"", 11033), Tuple.Create("\"", 11108)
, Tuple.Create(Tuple.Create("", 11041), Tuple.Create("tab-pane", 11041), true)
, Tuple.Create(Tuple.Create(" ", 11049), Tuple.Create("fade", 11050), true)
            
            #line 253 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create(" ", 11054), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.LicenseActive)
            
            #line default
            #line hidden
, 11055), false)
);

WriteLiteral(" id=\"license-tab\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" class=\"btn-group pull-right\"");

WriteLiteral(">\r\n                    <a");

WriteLiteral(" class=\"btn btn-default btn-sm\"");

// "#uploadLicenseModal" must match the first argument of the UploadModal call at the end of the
// page.
WriteLiteral(" data-target=\"#uploadLicenseModal\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Upload License\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fas fa-upload\"");

WriteLiteral("></span>\r\n                    </a>\r\n                </div>\r\n                <table" +
"");

WriteLiteral(" id=\"admin-license-table\"");

WriteLiteral(" class=\"table settings-table\"");

WriteLiteral(">\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Web Status</b>\r\n                        </td>\r\n   " +
"                     <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n\r\n");

            
            #line 269 "..\..\Views\Admin\Settings.cshtml"
                             // Any LicenseIsValid value other than true, including false, shows
                             // the Invalid label.
                             if (ViewBag.LicenseIsValid == true)
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <label");

WriteLiteral(" class='label label-license-valid'");

WriteLiteral(">Valid</label>\r\n");

            
            #line 272 "..\..\Views\Admin\Settings.cshtml"
                            }
                            else
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <label");

WriteLiteral(" class='label label-license-invalid'");

WriteLiteral(">Invalid</label>\r\n");

            
            #line 275 "..\..\Views\Admin\Settings.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                    </tr>\r\n\r\n");

            
            #line 278 "..\..\Views\Admin\Settings.cshtml"
                     // This guard has the opposite polarity to the permissions checks. The API
                     // status and API max users rows appear only when AzureInstall is true.
                     if (Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
                    {

            
            #line default
            #line hidden
WriteLiteral("                        <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>API Status</b>\r\n                            </t" +
"d>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n\r\n");

            
            #line 287 "..\..\Views\Admin\Settings.cshtml"
                                 if (ViewBag.ApiLicenseIsValid == true)
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <label");

WriteLiteral(" class='label label-license-valid'");

WriteLiteral(">Valid</label>\r\n");

            
            #line 290 "..\..\Views\Admin\Settings.cshtml"
                                }
                                else
                                {

            
            #line default
            #line hidden
WriteLiteral("                                    <label");

WriteLiteral(" class='label label-license-invalid'");

WriteLiteral(">Invalid</label>\r\n");

            
            #line 293 "..\..\Views\Admin\Settings.cshtml"
                                }

            
            #line default
            #line hidden
WriteLiteral("                            </td>\r\n                        </tr>\r\n");

WriteLiteral("                        <tr>\r\n                            <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                                <b>API Max Users</b>\r\n                            </" +
"td>\r\n                            <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 299 "..\..\Views\Admin\Settings.cshtml"
                                 // When the API license is valid, Model.MaxUsers is written with
                                 // no check for a null Model, so a true ApiLicenseIsValid requires
                                 // a model to be present. Otherwise the cell shows a literal 0
                                 // inside a paragraph, while the valid case writes the bare
                                 // number.
                                 if (ViewBag.ApiLicenseIsValid == true) { 
            
            #line default
            #line hidden
            
            #line 299 "..\..\Views\Admin\Settings.cshtml"
                                                                         Write(Model.MaxUsers);
            
            #line default
            #line hidden
            
            #line 299 "..\..\Views\Admin\Settings.cshtml"
                                                                                             }
                                else
                                { 
            
            #line default
            #line hidden
WriteLiteral("                                    <p>0</p>\r\n");

            
            #line 302 "..\..\Views\Admin\Settings.cshtml"
                                }
            
            #line default
            #line hidden
WriteLiteral("                            </td>\r\n                        </tr>\r\n");

            
            #line 304 "..\..\Views\Admin\Settings.cshtml"
                    }

            
            #line default
            #line hidden
WriteLiteral("\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n");

            
            #line 307 "..\..\Views\Admin\Settings.cshtml"
                             // The row label is chosen with the same test as the value cell below,
                             // so FQDN is always paired with the host name and Application Id with
                             // the identifier.
                             if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
                            {

            
            #line default
            #line hidden
WriteLiteral("                                <b>FQDN</b>\r\n");

            
            #line 309 "..\..\Views\Admin\Settings.cshtml"
                            }
                            else {

            
            #line default
            #line hidden
WriteLiteral("                                <b>Application Id</b>\r\n");

            
            #line 311 "..\..\Views\Admin\Settings.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 313 "..\..\Views\Admin\Settings.cshtml"
                             if (!Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
                            {
                                // In non-Azure mode the host name is shown only when a model
                                // exists, and this branch has no copy button.
                                if (Model != null) { 
            
            #line default
            #line hidden
            
            #line 315 "..\..\Views\Admin\Settings.cshtml"
                                                 // Dns.GetHostEntry performs a name lookup on every
                                                 // render of this page. ToUpper uses the current
                                                 // culture, so a host name "web01" is shown as
                                                 // "WEB01".
                                                 Write(Dns.GetHostEntry("").HostName.ToUpper());
            
            #line default
            #line hidden
            
            #line 315 "..\..\Views\Admin\Settings.cshtml"
                                                                           }
                            }
                            else {
                                // In Azure mode the first runbook server entry is preferred. An
                                // empty Servers list makes FirstOrDefault return null, and a null
                                // or empty first entry falls through to the ClientId setting. For
                                // example, Servers ["x"] shows "x", and an empty list shows the
                                // configured ClientId. A non-null model must carry non-null
                                // RunbookServerList and Servers.
                                if (Model != null && !string.IsNullOrEmpty(Model.RunbookServerList.Servers.FirstOrDefault())) { 

            
            #line default
            #line hidden
            
            #line 319 "..\..\Views\Admin\Settings.cshtml"
                                 Write(Model.RunbookServerList.Servers.FirstOrDefault());
            
            #line default
            #line hidden
            
            #line 319 "..\..\Views\Admin\Settings.cshtml"
                                                                                     }
                                else {
                            
            
            #line default
            #line hidden
            
            #line 321 "..\..\Views\Admin\Settings.cshtml"
                       // This fallback also applies when Model is null. A missing AzureAd:ClientId
                       // key writes nothing.
                       Write(ConfigurationManager.AppSettings["AzureAd:ClientId"]);
                                }
            
            #line default
            #line hidden
// The copy button and its confirmation span sit inside the Azure branch, after whichever
// identifier was written above.
WriteLiteral("                                <button");

WriteLiteral(" type=\"button\"");

WriteLiteral(" id=\"copy-application-id-btn\"");

WriteLiteral(" class=\"btn btn-default btn-xs\"");

WriteLiteral(" aria-label=\"Copy to clipboard\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Copy to clipboard\"");

// The clipboard text comes from ApplicationIdClipboardText, written between this opening quote and
// the closing quote that follows. It is a separate call from the value displayed in the cell, so
// the two are not guaranteed to match.
WriteLiteral(" data-clipboard-text=\"");

            
            #line 322 "..\..\Views\Admin\Settings.cshtml"
                                                                                                                                                                            Write(ApplicationIdClipboardText());

            
            #line default
            #line hidden
WriteLiteral("\"");

WriteLiteral(">\r\n                                    <span");

WriteLiteral(" class=\"fas fa-copy\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></span>\r\n                                </button>\r\n");

WriteLiteral("                                <span");

// The "Copied" confirmation starts hidden through its inline style. Only a change to its display
// style makes it visible.
WriteLiteral(" id=\"copied_message\"");

WriteLiteral(" style=\"display: none;\"");

WriteLiteral(">Copied</span>\r\n");

            
            #line 325 "..\..\Views\Admin\Settings.cshtml"
                            }

            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                    </tr>\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Company Name</b>\r\n                        </td>\r" +
"\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 330 "..\..\Views\Admin\Settings.cshtml"
                             // Each company and date row checks only that Model is not null.
                             // Model.Company is then dereferenced directly, so a present model
                             // must have a Company. A null model leaves these cells empty.
                             if (Model != null) { 
            
            #line default
            #line hidden
            
            #line 330 "..\..\Views\Admin\Settings.cshtml"
                                                  Write(Model.Company.Name);
            
            #line default
            #line hidden
            
            #line 330 "..\..\Views\Admin\Settings.cshtml"
                                                                         }
            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                    </tr>\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Company Contact Name</b>\r\n                        " +
"</td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 336 "..\..\Views\Admin\Settings.cshtml"
                             if (Model != null) { 
            
            #line default
            #line hidden
            
            #line 336 "..\..\Views\Admin\Settings.cshtml"
                                                  Write(Model.Company.ContactName);
            
            #line default
            #line hidden
            
            #line 336 "..\..\Views\Admin\Settings.cshtml"
                                                                                }
            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                    </tr>\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Expiry Date</b>\r\n                        </td>\r\n " +
"                       <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 342 "..\..\Views\Admin\Settings.cshtml"
                             if (Model != null) { 
            
            #line default
            #line hidden
            
            #line 342 "..\..\Views\Admin\Settings.cshtml"
                                                  // Dates are written through Write, which converts
                                                  // them to text with the current culture's format.
                                                  Write(Model.ExpiryDate);
            
            #line default
            #line hidden
            
            #line 342 "..\..\Views\Admin\Settings.cshtml"
                                                                         }
            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                    </tr>\r\n                    <" +
"tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Maintenance End Date</b>\r\n                       " +
" </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 348 "..\..\Views\Admin\Settings.cshtml"
                             if (Model != null) { 
            
            #line default
            #line hidden
            
            #line 348 "..\..\Views\Admin\Settings.cshtml"
                                                  Write(Model.MaintenanceEndDate);
            
            #line default
            #line hidden
            
            #line 348 "..\..\Views\Admin\Settings.cshtml"
                                                                               }
            
            #line default
            #line hidden
WriteLiteral("                        </td>\r\n                    </tr>\r\n                </table" +
">\r\n            </div>\r\n            <div");

// The maintenance pane is written even when its header is hidden for an invalid license, so
// MaintenanceActive is cast on every request and must always be set.
WriteAttribute("class", Tuple.Create(" class=\"", 17714), Tuple.Create("\"", 17793)
, Tuple.Create(Tuple.Create("", 17722), Tuple.Create("tab-pane", 17722), true)
, Tuple.Create(Tuple.Create(" ", 17730), Tuple.Create("fade", 17731), true)
            
            #line 351 "..\..\Views\Admin\Settings.cshtml"
, Tuple.Create(Tuple.Create(" ", 17735), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.MaintenanceActive)
            
            #line default
            #line hidden
, 17736), false)
);

WriteLiteral(" id=\"maintenance-tab\"");

WriteLiteral(">\r\n                <table");

WriteLiteral(" id=\"admin-maintenance-table\"");

WriteLiteral(" class=\"table settings-table\"");

WriteLiteral(">\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Purge all deleted items</b>\r\n                   " +
"     </td>\r\n                        <td");

WriteLiteral(" class=\"col-sm-8 col-md-8\"");

WriteLiteral(">\r\n                            <a");

// The three purge buttons share the class "maitenance-purge-btn", spelled as it stands; anything
// selecting them by class must use that exact spelling. The buttons differ only in id, title and
// data-purge-type.
WriteLiteral(" class=\"btn btn-default btn-sm pull-right maitenance-purge-btn\"");

WriteLiteral(" id=\"purge-delete-items-button\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Purge deleted items\"");

// data-purge-type carries which purge a button requests: "deleted-items" here, then "log" and
// "feedback" on the next two buttons.
WriteLiteral(" data-purge-type=\"deleted-items\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"fas fa-trash\"");

WriteLiteral("></span>\r\n                            </a>\r\n                        </td>\r\n    " +
"                </tr>\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Purge Log</b>\r\n                        </td>\r\n     " +
"                   <td");

WriteLiteral(" class=\"col-sm-8 col-md-8\"");

WriteLiteral(">\r\n                            <a");

WriteLiteral(" class=\"btn btn-default btn-sm pull-right maitenance-purge-btn\"");

WriteLiteral(" id=\"purge-log-button\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Purge Log\"");

WriteLiteral(" data-purge-type=\"log\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"fas fa-trash\"");

WriteLiteral("></span>\r\n                            </a>\r\n                        </td>\r\n    " +
"                </tr>\r\n                    <tr>\r\n                        <td");

WriteLiteral(" class=\"col-sm-2 col-md-2\"");

WriteLiteral(">\r\n                            <b>Purge Feedback</b>\r\n                        </td>\r" +
"\n                        <td");

WriteLiteral(" class=\"col-sm-8 col-md-8\"");

WriteLiteral(">\r\n                            <a");

WriteLiteral(" class=\"btn btn-default btn-sm pull-right maitenance-purge-btn\"");

// The id "purge-feeback-button" is spelled as it stands; selectors by id must match it exactly.
WriteLiteral(" id=\"purge-feeback-button\"");

WriteLiteral(" data-toggle=\"modal\"");

WriteLiteral(" data-toggle=\"tooltip\"");

WriteLiteral(" title=\"Purge Feedback\"");

WriteLiteral(" data-purge-type=\"feedback\"");

WriteLiteral(">\r\n                                <span");

WriteLiteral(" class=\"fas fa-trash\"");

WriteLiteral("></span>\r\n                            </a>\r\n                        </td>\r\n    " +
"                </tr>\r\n                </table>\r\n            </div>\r\n        </d" +
"iv>\r\n    </div>\r\n</div>\r\n\r\n");

// A single purge modal is written after the panel and is shared by all three purge buttons.
Write(ViewHelpers.PurgeModal());

WriteLiteral("\r\n");

// The first argument is the modal id that the upload buttons target. The second is the URL to post
// to, passed through Href like the other links on this page.
Write(ViewHelpers.UploadModal("uploadLicenseModal", Href("~/Admin/UploadLicense"), "Upload License"));

WriteLiteral("\r\n");

// This is the last output of the page. Its modal id matches the data-target on the logo upload
// button.
Write(ViewHelpers.UploadModal("uploadLogoModal", Href("~/Admin/UploadLogo"), "Upload Logo"));

        }
    }
}
#pragma warning restore 1591
