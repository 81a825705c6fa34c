/*
 * Describes one input on an offering's form: type, default, validation pattern, display flags and
 * position. A field can draw choices from a List and can be tied to a Query; the not-mapped
 * properties read through those navigations and are null when the navigation is null or not
 * loaded.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Field : ObjectBase
    {
        public bool ConfirmPassword { get; set; }

        [CanSort]
        public string? DefaultValue { get; set; }

        public bool Deleted { get; set; }

        public string? HelpText { get; set; }

        [CanSort]
        public bool IsQueryInput { get; set; }

        [CanSort]
        [Column(name: "ListID")]
        public int? ListId { get; set; }

        public List? List { get; set; }

        public bool Masked { get; set; }

        [CanSort]
        public string Name { get; set; } = null!;

        [CanSort]
        [Column(name: "OfferingID")]
        public int OfferingId { get; set; }

        public Offering? Offering { get; set; }

        [CanSort]
        public int Order { get; set; }

        [CanSort]
        [Column(name: "QueryID")]
        public int? QueryId { get; set; }

        public Query? Query { get; set; }

        public string? RegEx { get; set; }

        public string? RegExFlags { get; set; }

        [CanSort]
        public bool ReadOnly { get; set; }

        [CanSort]
        public bool Required { get; set; }

        [CanSort]
        public int Type { get; set; }

        [CanSort]
        public string? Value { get; set; }

        [NotMapped]
        public ICollection<ListValue>? Values => List?.Values;

        [NotMapped]
        public ICollection<FieldParameter>? FieldParameters => Query?.FieldParameters;

        [NotMapped]
        public ICollection<QueryParameter>? QueryParameters => Query?.QueryParameters;

        [NotMapped]
        public ICollection<QueryOutput>? QueryOutputs => Query?.QueryOutputs;

        /// <summary>
        /// Yields 14 names: Id, Created and Updated from ObjectBase plus the 11 tagged here.
        /// Pass-through and navigation properties are excluded.
        /// </summary>
        public static IList<string> SortableFields => CanSortAttribute.GetSortableFields<Field>();
    }
}
