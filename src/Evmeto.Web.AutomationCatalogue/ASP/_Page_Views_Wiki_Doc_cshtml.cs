/*
 * Renders a wiki doc page as HTML from a WikiItem model and from values the controller places in
 * ViewBag. After the title and the raw breadcrumb, exactly one of three states is written: a
 * deleted alert, an inactive alert, or the doc body followed by a Created/Updated/Owner table.
 * Deleted is checked first, so it wins when both flags are set. An empty body shows an info alert,
 * and adds an Edit link for admins only. On Azure installs the IsAdmin flag decides who is an
 * admin; otherwise it is membership in a role listed in AdAdminGroup.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Evmeto.Web.AutomationCatalogue.Models;

namespace ASP
{
    public class _Page_Views_Wiki_Doc_cshtml : WebViewPage<WikiItem>
    {
        public override void Execute()
        {
            WriteLiteral("\r\n\r\n");

            ViewBag.Title = "Doc - " + Model.Name;

            WriteLiteral("\r\n\r\n");

            Write(Html.Raw(ViewBag.BreadCrumb));

            WriteLiteral("\r\n\r\n<style>\r\n    #render-body {\r\n        background: white;\r\n    }\r\n</style>\r\n\r\n");

            // ViewBag values are dynamic, so DocDeleted and DocInactive must hold booleans here,
            // because a missing key yields null, which fails as a condition at runtime.
            if (ViewBag.DocDeleted)
            {
                WriteLiteral("    <div class=\"alert alert-danger\" role=\"alert\">\r\n        <div>\r\n            <span>\r\n                <strong>This doc has been removed and can no longer be accessed. Contact your administrator for assistance.</strong>\r\n            </span>\r\n        </div>\r\n    </div>\r\n");
            }
            else if (ViewBag.DocInactive)
            {
                WriteLiteral("    <div class=\"alert alert-danger\" role=\"alert\">\r\n        <div>\r\n            <span>\r\n                <strong>This doc is no longer active. Contact your administrator for assistance.</strong>\r\n            </span>\r\n        </div>\r\n    </div>\r\n");
            }
            else
            {
                // The cast picks the string overload, so a missing key and an empty string both
                // lead to the info alert.
                if (string.IsNullOrEmpty((string)ViewBag.OfferingMarkdown))
                {
                    WriteLiteral("        <div class=\"alert alert-info\" role=\"alert\">\r\n            <div>\r\n                <span><strong>No content specified.</strong></span>\r\n\r\n");

                    // A missing setting converts to false and falls through to the role check. A
                    // value other than true or false throws FormatException.
                    if (Convert.ToBoolean(ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"]))
                    {
                        if (ViewBag.IsAdmin)
                        {
                            WriteEditLink();
                        }
                    }
                    else
                    {
                        // For example, "Admins; Editors" splits into "Admins" and " Editors", and
                        // Trim turns the second into "Editors". One matching role is enough.
                        if (((string)ViewBag.AdAdminGroup).Split(';').Where(group => User.IsInRole(group.Trim())).Any())
                        {
                            WriteEditLink();
                        }
                    }

                    WriteLiteral("            </div>\r\n        </div>\r\n");
                }
                else
                {
                    // Html.Raw writes the prepared markup without HTML encoding, so it must
                    // already be HTML.
                    Write(Html.Raw(ViewBag.OfferingMarkdown));
                }

                WriteLiteral("    <div class=\"panel panel-default wiki-panel-details\">\r\n        <table id=\"admin-details-table\" class=\"table table-condensed\">\r\n");

                WriteLiteral("            <tr>\r\n                <td class=\"col-sm-2 col-md-2\">\r\n                    <b>Created</b>\r\n                </td>\r\n                <td class=\"col-sm-10 col-md-10\">\r\n                    ");
                // DisplayFor formats the dates through display templates, while Owner below goes
                // through plain encoded Write.
                Write(Html.DisplayFor(model => Model.Created));
                WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");

                WriteLiteral("            <tr>\r\n                <td class=\"col-sm-2 col-md-2\">\r\n                    <b>Updated</b>\r\n                </td>\r\n                <td class=\"col-sm-10 col-md-10\">\r\n                    ");
                Write(Html.DisplayFor(model => Model.Updated));
                WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");

                WriteLiteral("            <tr>\r\n                <td class=\"col-sm-2 col-md-2\">\r\n                    <b>Owner</b>\r\n                </td>\r\n                <td class=\"col-sm-10 col-md-10\">\r\n                    ");
                Write(Model.Owner);
                WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");

                WriteLiteral("        </table>\r\n    </div>\r\n");
            }

            // This script is emitted after every branch, including the deleted and inactive
            // alerts.
            WriteLiteral("\r\n<script>\r\n    updateDates();\r\n</script>");
        }

        private void WriteEditLink()
        {
            WriteLiteral("                        <p class=\"pull-right\">\r\n                            <a class=\"btn btn-info btn-sm\" href=\"");
            // Href resolves the app-relative path against the application root, so ID 42 links to
            // ".../Admin/EditWikiDoc/42".
            Write(Href("~/Admin/EditWikiDoc/"));
            Write(Model.ID);
            WriteLiteral("\">Edit</a>\r\n                        </p>\r\n");
        }
    }
}
