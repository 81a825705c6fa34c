/*
 * Describes one input field of an offering as sent to clients: its validation rules, display
 * flags, optional backing list or data query, and the list values, parameters and outputs tied to
 * it.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;
using System;
using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class FieldResource : ObjectResourceBase
    {
        public bool ConfirmPassword { get; set; }
        public string DefaultValue { get; set; }
        public string HelpText { get; set; }
        public bool IsQueryInput { get; set; }
        /// <summary>
        /// ListId and QueryId are nullable, so a field may have neither list nor query behind it.
        /// </summary>
        public int? ListId { get; set; }
        public bool Masked { get; set; }
        public string Name { get; set; }
        public int OfferingId { get; set; }
        public int Order { get; set; }
        public int? QueryId { get; set; }
        public DataQueryResource Query { get; set; }
        public string RegEx { get; set; }
        public string RegExFlags { get; set; }
        public bool ReadOnly { get; set; }
        public bool Required { get; set; }
        public FieldType Type { get; set; }
        /// <summary>
        /// Computed from Type on each read, giving the enum member name, or its number for an
        /// undefined value.
        /// </summary>
        public string TypeName => Type.ToString();
        public string Value { get; set; }
        public ICollection<ListValueResource> Values { get; set; }
        public ICollection<FieldParameterResource> FieldParameters { get; set; }
        public ICollection<QueryParameterResource> QueryParameters { get; set; }
        public ICollection<QueryOutputResource> QueryOutputs { get; set; }
    }
}
