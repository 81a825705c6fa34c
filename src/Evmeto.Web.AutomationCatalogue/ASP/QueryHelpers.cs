/*
 * Razor helpers for the query pages; each returns a HelperResult that writes its HTML when
 * rendered. Literal markup goes through WriteLiteralTo unchanged, while values passed to WriteTo
 * are HTML-encoded. The selects carry the selectpicker class and form names such as
 * Query.CommandType and QueryID.
 */
#pragma warning disable 1591
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using System.Web.WebPages;
    using Evmeto.Web.AutomationCatalogue.Extensions;
    using Evmeto.Web.AutomationCatalogue.Models;

    /// <summary>
    /// Helpers of the query pages: the authentication and command type pickers, the stored procedure
    /// picker, the query picker of a field and the query error dialog.
    /// </summary>
    public class QueryHelpers : System.Web.WebPages.HelperPage
    {
        public static HelperResult QueryErrorModal()
        {
            return new HelperResult(__razor_helper_writer => {
                // The pre.query-error-message element is written empty; its text has to be
                // supplied on the client.
                WriteLiteralTo(__razor_helper_writer, "<div class=\"modal fade\" id=\"queryErrorModal\" tabindex=\"-1\" role=\"dialog\" aria-labelledby=\"queryErrorModal-title\">\r\n  <div class=\"modal-dialog\" role=\"document\"><div class=\"modal-content\">\r\n    <div class=\"modal-header\"><h4 class=\"modal-title\" id=\"queryErrorModal-title\">Query Error</h4></div>\r\n    <div class=\"modal-body\"><pre class=\"query-error-message\"></pre></div>\r\n    <div class=\"modal-footer\"><button type=\"button\" class=\"btn btn-default\" data-dismiss=\"modal\">Close</button></div>\r\n  </div></div>\r\n</div>\r\n");
            });
        }

        /// <summary>A picker of the values of an enum, posted as Query.{name}, the stored value selected.</summary>
        private static HelperResult EnumPicker<TEnum>(string name, TEnum? selected) where TEnum : struct, Enum
        {
            return new HelperResult(__razor_helper_writer => {
                // The id uses an underscore and the name a dot; e.g. the name CommandType gives id
                // Query_CommandType and name Query.CommandType.
                WriteLiteralTo(__razor_helper_writer, "<select class=\"selectpicker form-control\" id=\"Query_" + name + "\" name=\"Query." + name + "\" data-width=\"auto\">\r\n");
                // Writes one option for each declared enum value, in the order Enum.GetValues
                // returns them.
                foreach (TEnum value in Enum.GetValues(typeof(TEnum)))
                {
                    WriteLiteralTo(__razor_helper_writer, "    <option value=\"");
                    WriteTo(__razor_helper_writer, Convert.ToInt32(value));
                    // Equals against the boxed TEnum? is true only when selected has a value equal
                    // to this member, so a null selected marks no option.
                    WriteLiteralTo(__razor_helper_writer, value.Equals(selected) ? "\" selected>" : "\">");
                    // The label comes from the ToDisplayName extension and is HTML-encoded by
                    // WriteTo.
                    WriteTo(__razor_helper_writer, ((Enum)(object)value).ToDisplayName());
                    WriteLiteralTo(__razor_helper_writer, "</option>\r\n");
                }
                WriteLiteralTo(__razor_helper_writer, "</select>\r\n");
            });
        }

        /// <summary>
        /// Each public picker passes a fixed name, so the form posts Query.AuthenticationType or
        /// Query.CommandType; with no argument, no option is marked.
        /// </summary>
        public static HelperResult AuthenticationTypeButton(SqlAuthenticationType? selected = null) => EnumPicker("AuthenticationType", selected);

        public static HelperResult CommandTypeButton(SqlCommandType? selected = null) => EnumPicker("CommandType", selected);

        /// <summary>The stored procedure name box shown in place of the query text for stored procedures.</summary>
        public static HelperResult StoredProcedurePicker()
        {
            return new HelperResult(__razor_helper_writer => {
                WriteLiteralTo(__razor_helper_writer, "<input type=\"text\" id=\"stored-procedure-picker\" class=\"form-control input-sm hidden\" placeholder=\"Stored procedure name\" aria-label=\"Stored procedure\"/>\r\n");
            });
        }

        /// <summary>The picker of the query a field takes its values from.</summary>
        public static HelperResult AddQueriesButton(IEnumerable<Query> queries, dynamic disabled, int? selected = null)
        {
            return new HelperResult(__razor_helper_writer => {
                WriteLiteralTo(__razor_helper_writer, "<select class=\"selectpicker form-control\" id=\"input-table-select\" name=\"QueryID\" data-live-search=\"true\" aria-label=\"Query\"");
                // disabled is dynamic, so only a value equal to true adds the attribute; null or
                // false leaves the select enabled.
                if (disabled == true)
                {
                    WriteLiteralTo(__razor_helper_writer, " disabled");
                }
                // An option named None with an empty value always comes first.
                WriteLiteralTo(__razor_helper_writer, ">\r\n    <option value=\"\">None</option>\r\n");
                // A null list renders only the None option.
                foreach (var query in queries ?? Enumerable.Empty<Query>())
                {
                    WriteLiteralTo(__razor_helper_writer, "    <option value=\"");
                    WriteTo(__razor_helper_writer, query.ID);
                    // selected is int?, so a null selection marks no query option and None stays
                    // shown.
                    WriteLiteralTo(__razor_helper_writer, query.ID == selected ? "\" selected>" : "\">");
                    WriteTo(__razor_helper_writer, query.Name);
                    WriteLiteralTo(__razor_helper_writer, "</option>\r\n");
                }
                WriteLiteralTo(__razor_helper_writer, "</select>\r\n");
            });
        }
    }
}
#pragma warning restore 1591
