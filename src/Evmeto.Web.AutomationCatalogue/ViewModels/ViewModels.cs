using System.Collections.Generic;
using Evmeto.Web.AutomationCatalogue.Models;

namespace Evmeto.Web.AutomationCatalogue.ViewModels
{
    /// <summary>
    /// A field as an offering page shows it: the field's definition, the id of its input on the page
    /// and the value it holds.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.NotMapped]
    public class FieldViewModel : Field
    {
        public FieldViewModel()
        {
        }

        public FieldViewModel(Field field)
        {
            foreach (var property in typeof(Field).GetProperties())
            {
                if (property.CanWrite)
                {
                    property.SetValue(this, property.GetValue(field));
                }
            }
        }

        /// <summary>The id of the field's input element; unique on the page.</summary>
        public string InputId => "field-" + ID;

        /// <summary>The field's current value (its default until the user sets one).</summary>
        public new string Value
        {
            get => base.Value;
            set => base.Value = value;
        }

        /// <summary>The choices of a list field.</summary>
        public IList<ListValue> Values { get; set; } = new List<ListValue>();

        public bool ValueInvalid { get; set; }

        public int? QueryId => QueryID;
    }

    /// <summary>A table field with the address its rows are loaded from.</summary>
    public class TableActionViewModel
    {
        public FieldViewModel Field { get; set; }

        public string Url { get; set; }

        /// <summary>The column headings (the query's outputs).</summary>
        public IList<string> Values { get; set; } = new List<string>();

        public string Value { get; set; }

        public string SortBy { get; set; }

        public bool ShowTableHeadings { get; set; }

        public bool ValueInvalid { get; set; }

        public int? QueryId { get; set; }

        /// <summary>The input ids of the fields whose values feed the query, comma-separated.</summary>
        public string QueryDependents { get; set; }
    }

    /// <summary>A list as the admin list pages show it.</summary>
    public class ListViewModel
    {
        public int ID { get; set; }

        public string Name { get; set; }

        public ListType Type { get; set; }

        public bool Deleted { get; set; }
    }

    /// <summary>
    /// The query form: the query and, as JSON arrays, its query parameters, text (field) parameters and
    /// outputs, with the ids of the ones removed on the form (JSON arrays or comma-separated).
    /// </summary>
    public class QueryRequest
    {
        public Query Query { get; set; }

        public string QueryParameters { get; set; }

        public string TextParameters { get; set; }

        public string QueryOutputs { get; set; }

        public string DeletedQueryParameters { get; set; }

        public string DeletedTextParameters { get; set; }

        public string DeletedQueryOutputs { get; set; }
    }
}
