using Evmeto.Web.AutomationCatalogue.Extensions;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// Offering Parameter
    /// </summary>
    public class Field
    {
        /// <summary>
        /// Id
        /// </summary>
        [JsonProperty(Order = 1)]
        public int ID { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [JsonProperty(Order = 2)]
        [Required]
        [AllowHtml]
        public string Name { get; set; }

        /// <summary>
        /// Created
        /// </summary>
        [JsonProperty(Order = 3)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Updated
        /// </summary>
        [JsonProperty(Order = 4)]
        public DateTime Updated { get; set; }

        /// <summary>
        /// Help Text
        /// </summary>
        [JsonProperty(Order = 5)]
        [DisplayName("Help Text")]
        [AllowHtml] //Need to allow HTML for Markdown
        public string HelpText { get; set; }

        /// <summary>
        /// Default Value
        /// </summary>
        [JsonProperty(Order = 6)]
        [DisplayName("Default Value")]
        [AllowHtml] //Need to allow HTML for Default field which contains JSON
        public string DefaultValue { get; set; }

        /// <summary>
        /// Regex
        /// </summary>
        [JsonProperty(Order = 7)]
        [DisplayName("Regular Expression")]
        [AllowHtml]
        [Evmeto.Web.AutomationCatalogue.Attributes.ValidateRegexSyntax]
        public string Regex { get; set; }

        /// <summary>
        /// Field type
        /// </summary>
        [JsonProperty(Order = 8)]
        public FieldType Type { get; set; }

        /// <summary>
        /// Derived from Type on each read and marked NotMapped, so Entity Framework creates no
        /// column for it and it cannot drift from Type. It has no JsonProperty order, so Json.NET
        /// treats its order as unset when it sorts the ordered members. Renaming a FieldType member
        /// or its display name changes what this returns, with no database migration needed.
        /// </summary>
        [NotMapped]
        public string FieldTypeName => Type.ToDisplayName();

        /// <summary>
        /// Whether a value is required for the field
        /// </summary>
        [JsonProperty(Order = 9)]
        public bool Required { get; set; }

        /// <summary>
        /// Whether the parameter is read only
        /// </summary>
        [JsonProperty(Order = 10)]
        [DisplayName("Read Only")]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Sort index
        /// </summary>
        [JsonProperty(Order = 11)]
        public int Order { get; set; }

        /// <summary>
        /// Whether the parameter is deleted
        /// </summary>
        [JsonProperty(Order = 12)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Offering ID
        /// </summary>
        [JsonProperty(Order = 13)]
        public int OfferingID { get; set; }

        /// <summary>
        /// List ID
        /// </summary>
        [JsonProperty(Order = 14)]
        public int? ListID { get; set; }

        /// <summary>
        /// Connected list
        /// </summary>
        [JsonIgnore]
        public virtual List List { get; set; }

        /// <summary>
        /// Query ID
        /// </summary>
        [JsonProperty(Order = 15)]
        public int? QueryID { get; set; }

        /// <summary>
        /// Whether the field is an input to a query
        /// </summary>
        [JsonProperty(Order = 16)]
        [DisplayName("Use For Query Input")]
        public bool IsQueryInput { get; set; }

        /// <summary>
        /// Connected query
        /// </summary>
        [JsonIgnore]
        public virtual Query Query { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [JsonProperty(Order = 17)]
        [AllowHtml]
        public string Value { get; set; }

        /// <summary>
        /// Regex Flags
        /// </summary>
        [JsonProperty(Order = 18)]
        [DisplayName("Regular Flags")]
        public string RegexFlags { get; set; }

        /// <summary>
        /// Whether the field is masked
        /// </summary>
        [JsonProperty(Order = 19)]
        public bool Masked { get; set; }

        /// <summary>
        /// Whether the field requires confirmation
        /// </summary>
        [JsonProperty(Order = 20)]
        [DisplayName("Confirm")]
        public bool ConfirmPassword { get; set; }
    }
}
