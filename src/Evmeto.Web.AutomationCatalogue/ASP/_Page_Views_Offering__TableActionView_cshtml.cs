/*
 * Renders one table-type form field as HTML whose data- attributes configure a client-side table
 * that pages, sorts and searches on the server. Execute writes a label, a wrapper div and a table
 * tag, then a header row, help text, an optional error message and an optional hidden input. The
 * small helper methods return fragments whose content depends on the field type, and Execute
 * splices them into the table's attribute list, its class list or the hidden input's class.
 * QueryTable and QueryReadonlyTable fields get the interactive settings, and every other type gets
 * the plain ones. All data comes from the TableActionViewModel and its Field.
 */
namespace ASP
{
    using Evmeto.Web.AutomationCatalogue.ViewModels;
    using Evmeto.Web.AutomationCatalogue.Models;
    using Evmeto.Web.AutomationCatalogue.Extensions;
    using Evmeto.Web.AutomationCatalogue.Helpers;
    using System;
    using System.IO;
    using System.Linq;
    using System.Web;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.WebPages;
    using PagedList;
    using PagedList.Mvc;

    public class _Page_Views_Offering__TableActionView_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Web.AutomationCatalogue.ViewModels.TableActionViewModel>
    {
        /// <summary>
        /// Only a QueryTable gets this attribute, which pairs with the radio column written in the
        /// header. For InputId "f7" it writes data-select-item-name="single-select-table-f7". Any
        /// other type writes nothing.
        /// </summary>
        public System.Web.WebPages.HelperResult SingleSelectOptions(FieldViewModel field)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                if (field.Type == FieldType.QueryTable)
                {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "data-select-item-name=\"single-select-table-");

                    WriteTo(__razor_helper_writer, field.InputId);

                    WriteLiteralTo(__razor_helper_writer, "\"");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
            });
        }

        /// <summary>
        /// Writes nothing when Url is null, so the table tag then has no data-url attribute at all.
        /// </summary>
        public System.Web.WebPages.HelperResult SetUrl(TableActionViewModel viewModel)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                if (viewModel.Url != null)
                {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "data-url=");

                    WriteTo(__razor_helper_writer, viewModel.Url);

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
            });
        }

        /// <summary>
        /// Always emits the attribute: "true" for either query table type and "false" for all other
        /// types. The leading spaces and trailing line break keep it apart from its neighbours in
        /// the tag.
        /// </summary>
        public System.Web.WebPages.HelperResult SetClickToSelect(FieldViewModel field)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                if (field.Type == FieldType.QueryTable || field.Type == FieldType.QueryReadonlyTable) {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "data-click-to-select=\"true\"");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                } else {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "data-click-to-select=\"false\"");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
            });
        }

        /// <summary>
        /// Its output lands inside the data-classes value after SetTableHoverClass. Both query
        /// table types get "query-table", and only other types get "query-readonly-table".
        /// </summary>
        public System.Web.WebPages.HelperResult SetTableClass(FieldViewModel field)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                if (field.Type == FieldType.QueryTable || field.Type == FieldType.QueryReadonlyTable)
                {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "query-table");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
                else
                {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "query-readonly-table");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
            });
        }

        /// <summary>
        /// Supplies the second class of the hidden input. A QueryReadonlyTable field ends up with
        /// "request-field request-table-field", and other types get "request-readonly-table-field".
        /// </summary>
        public System.Web.WebPages.HelperResult SetTableInputClass(FieldViewModel field)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                if (field.Type == FieldType.QueryTable || field.Type == FieldType.QueryReadonlyTable) {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "request-table-field");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                } else {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "request-readonly-table-field");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
            });
        }

        /// <summary>
        /// Adds "table-hover" to data-classes for the two query table types and nothing otherwise.
        /// </summary>
        public System.Web.WebPages.HelperResult SetTableHoverClass(FieldViewModel field)
        {
            return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
                if (field.Type == FieldType.QueryTable || field.Type == FieldType.QueryReadonlyTable)
                {
                    WriteLiteralTo(__razor_helper_writer, "        ");

                    WriteLiteralTo(__razor_helper_writer, "table-hover");

                    WriteLiteralTo(__razor_helper_writer, "\r\n");
                }
            });
        }

        public _Page_Views_Offering__TableActionView_cshtml()
        {
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                // The cast throws InvalidCastException if the running application object is not a
                // global_asax.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        public override void Execute()
        {
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n<div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n");

    // Query tables get a label driven by the Required flag and FieldHelpers.FieldRequired. Other
    // types get an "information-field" label that shows the field name in bold.
    if (Model.Field.Type == FieldType.QueryTable || Model.Field.Type == FieldType.QueryReadonlyTable)
    {
WriteLiteral("            <div");

// The class value is "control-label" followed by a fragment that adds "required-field" only when
// the field is Required. Otherwise the fragment is empty.
WriteAttribute("class", Tuple.Create(" class=\"", 2194), Tuple.Create("\"", 2274)
, Tuple.Create(Tuple.Create("", 2202), Tuple.Create("control-label", 2202), true)
, Tuple.Create(Tuple.Create(" ", 2215), Tuple.Create<System.Object, System.Int32>(new System.Web.WebPages.HelperResult(__razor_attribute_value_writer => {
                                           if (Model.Field.Required)
                                              {
WriteLiteralTo(__razor_attribute_value_writer, " ");

WriteLiteralTo(__razor_attribute_value_writer, "required-field");

WriteLiteralTo(__razor_attribute_value_writer, " ");
                                              }
        })
, 2216), false));

WriteLiteral(" data-field-id=\"");

Write(Model.Field.InputId);

WriteLiteral("\"");

WriteLiteral("><span>");

Write(FieldHelpers.FieldRequired(Model.Field));

WriteLiteral("</span></div>\r\n");
    }
    else
    {
WriteLiteral("            <div");

WriteLiteral(" class=\"control-label information-field\"");

WriteLiteral(" data-field-id=\"");

Write(Model.Field.InputId);

WriteLiteral("\"");

WriteLiteral("><span><strong>");

Write(Model.Field.Name);

WriteLiteral("</strong></span></div>\r\n");
    }

WriteLiteral("        \r\n        <div");

// The wrapper's id is "table-" plus InputId, and the table below uses the bare InputId. Both
// therefore stay unique only while InputId is unique on the page.
WriteAttribute("id", Tuple.Create(" id=\"", 2592), Tuple.Create("\"", 2623)
, Tuple.Create(Tuple.Create("", 2597), Tuple.Create("table-", 2597), true)
, Tuple.Create(Tuple.Create("", 2603), Tuple.Create<System.Object, System.Int32>(Model.Field.InputId
                           , 2603), false));

WriteLiteral(">\r\n            <div");

WriteLiteral(" class=\"panel panel-default table-panel\"");

WriteLiteral(">\r\n                <table");

WriteAttribute("id", Tuple.Create(" id=\"", 2708), Tuple.Create("\"", 2733)
, Tuple.Create(Tuple.Create("", 2713), Tuple.Create<System.Object, System.Int32>(Model.Field.InputId
                           , 2713), false));

WriteLiteral("\r\n                       data-toggle=\"table\"");

WriteLiteral("\r\n                       ");

Write(SetUrl(Model));

WriteLiteral("\r\n");

WriteLiteral("                       ");

Write(SetClickToSelect(Model.Field));

// The server receives page requests starting at page 1 with 10 rows. The client may switch among
// the listed sizes, and the initial sort column comes from Model.SortBy.
WriteLiteral("\r\n                       data-side-pagination=\"server\"\r\n                       data-page-number=\"1\"\r\n                       data-page-size=\"10\"\r\n                       data-page-list=\"[5, 10, 20, 50, 100]\"\r\n                       data-pagination=\"true\"\r\n                       data-sort-name=\"");

Write(Model.SortBy);

WriteLiteral("\"\r\n                       data-search=\"true\"\r\n                       data-search-on-enter-key=\"false\"\r\n                       data-query-params=\"queryParams\"\r\n                       data-show-refresh=\"true\"\r\n                       data-classes=\"table-no-bordered table ");

Write(SetTableHoverClass(Model.Field));

WriteLiteral(" ");

Write(SetTableClass(Model.Field));

WriteLiteral("\"\r\n                       data-pagination-h-align=\"left\"\r\n                       data-pagination-detail-h-align=\"right\"\r\n                       data-buttons-class=\"sm\"\r\n                       data-icon-size=\"sm\"\r\n                       data-search-align=\"left\"\r\n                       data-maintain-selected=\"true\"\r\n");

WriteLiteral("                       ");

Write(SingleSelectOptions(Model.Field));

// Keying the cookie on InputId keeps each field's saved table state separate from the other tables
// on the page.
WriteLiteral("\r\n                       data-cookie=\"true\"\r\n                       data-cookie-id-table=\"");

Write(Model.Field.InputId);

WriteLiteral("\"\r\n                       data-cookie-expire=\"1m\"\r\n                       data-field-name=\"");

Write(Model.Field.Name.HtmlEncode());

WriteLiteral("\"\r\n                       data-field-required=\"");

// A bool is written through ToString, so this renders "True" or "False". data-cloning below works
// the same way from Values.Any().
Write(Model.Field.Required);

WriteLiteral("\"\r\n                       data-query-dependents=\"");

Write(Model.QueryDependents);

WriteLiteral("\"\r\n                       data-query-id=\"");

Write(Model.QueryId);

WriteLiteral("\"\r\n                       data-cache=\"false\"\r\n                       data-escape=\"true\"\r\n                       data-cloning=\"");

// Values must not be null. Any() throws on null here, and Values is used again for the headings
// and the hidden input.
Write(Model.Values.Any());

WriteLiteral("\">\r\n                    <thead");

// The header id uses Field.ID, not InputId as the surrounding elements do.
WriteAttribute("id", Tuple.Create(" id=\"", 4482), Tuple.Create("\"", 4508)
, Tuple.Create(Tuple.Create("", 4487), Tuple.Create("thead-", 4487), true)
, Tuple.Create(Tuple.Create("", 4493), Tuple.Create<System.Object, System.Int32>(Model.Field.ID
                      , 4493), false));

WriteLiteral(">\r\n                    <tr>\r\n");

                        // Adds a "state" selection column: a radio button for QueryTable and a
                        // checkbox for QueryReadonlyTable. Other types get no selection column.
                        if (Model.Field.Type == FieldType.QueryTable)
                        {
WriteLiteral("                            <th");

WriteLiteral(" data-field=\"state\"");

WriteLiteral(" data-radio=\"true\"");

WriteLiteral(" data-class=\"single-select-table\"");

WriteLiteral("></th>\r\n");
                        }
                        else if (Model.Field.Type == FieldType.QueryReadonlyTable)
                        {
WriteLiteral("                            <th");

WriteLiteral(" data-field=\"state\"");

WriteLiteral(" data-checkbox=\"true\"");

WriteLiteral("></th>\r\n");
                        }

WriteLiteral("\r\n");

                        if (Model.ShowTableHeadings)
                        {
        // Runs the TableHeadingsAction child action with the field id and Values as route values.
        // Its output becomes the remaining header cells inside this row.
        Write(Html.Action("TableHeadingsAction", new { fieldId = Model.Field.ID, headings = Model.Values }));
                        }

WriteLiteral("                    </tr>\r\n                    </thead>\r\n                </table>\r\n            </div>\r\n");

WriteLiteral("            ");

// Help text comes from the _HelpTextView partial, with the Field as its model.
Write(Html.Partial("_HelpTextView", Model.Field));

WriteLiteral("\r\n\r\n");

            // Shown when the previously stored value could not be found. data-valmsg-for ties the
            // message to the input named by InputId.
            if (Model.ValueInvalid)
            {
WriteLiteral("                <span");

WriteLiteral(" class=\"text-danger field-validation-error\"");

WriteLiteral(" data-valmsg-replace=\"true\"");

WriteLiteral(" data-valmsg-for=\"");

Write(Model.Field.InputId);

WriteLiteral("\"");

WriteLiteral(">\r\n                    <span");

WriteLiteral(" for=\"f1\"");

WriteLiteral(">\r\n                        <span");

WriteLiteral(" class=\"fas fa-info-circle\"");

WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral("></span> Unable to locate previously selected value.\r\n                    </span>\r\n                </span>\r\n");
            }

WriteLiteral("\r\n");

            // Carries the current value back with the form under the name InputId. For example,
            // Values non-empty, Value "42" and type QueryTable give value="42" and classes
            // "request-field request-table-field". A null Value still passes the empty-string
            // check and renders an empty value attribute. CommissioningComment fields never get
            // this input.
            if (Model.Values.Any() && Model.Value != string.Empty && Model.Field.Type != FieldType.CommissioningComment)
            {
WriteLiteral("                <input");

WriteLiteral(" type=\"hidden\"");

WriteLiteral(" ");

WriteLiteral(" name=\"");

Write(Model.Field.InputId);

WriteLiteral("\" value=\"");

Write(Model.Value);

WriteLiteral("\" class=\"request-field ");

Write(SetTableInputClass(Model.Field));

WriteLiteral("\">\r\n");
            }

WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n\r\n\r\n\r\n\r\n");

        }
    }
}
