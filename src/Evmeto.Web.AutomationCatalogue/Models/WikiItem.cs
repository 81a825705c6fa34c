/*
 * Entity for a wiki entry that can nest: ItemParentID and ItemParent point at an optional parent,
 * and Items holds the children. JSON output leaves out ID and the parent link, so a serialized
 * item carries its hierarchy only through nested Items. AdSecurityGroup is required and is checked
 * by ValidateAdGroup.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Attributes;
using Evmeto.Web.AutomationCatalogue.Extensions;
using Newtonsoft.Json;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class WikiItem
    {
        [JsonIgnore]
        public int ID { get; set; }

        [Required]
        [AllowHtml]
        [JsonProperty(Order = 2)]
        public string Name { get; set; }

        [Required]
        [AllowHtml]
        [JsonProperty(Order = 3)]
        public string Description { get; set; }

        [JsonProperty(Order = 4)]
        public DateTime Created { get; set; }

        [JsonProperty(Order = 4)]
        public DateTime Updated { get; set; }

        [JsonProperty(Order = 5)]
        public int Order { get; set; }

        [JsonProperty(Order = 6)]
        public bool Active { get; set; }

        [JsonProperty(Order = 7)]
        public string Owner { get; set; }

        [JsonProperty(Order = 8)]
        public bool Deleted { get; set; }

        [AllowHtml]
        [JsonProperty(Order = 9)]
        public string Text { get; set; }

        [JsonProperty(Order = 10)]
        public WikiItemType WikiItemType { get; set; }

        /// <summary>
        /// Read-only, so EF6 does not map it to a column, but Json.NET still serializes it.
        /// </summary>
        public string WikiItemTypeName => WikiItemType.ToDisplayName();

        /// <summary>
        /// Nullable, so an item without a parent stores null; ForeignKey names ItemParent as the
        /// navigation this key backs.
        /// </summary>
        [JsonIgnore]
        [ForeignKey("ItemParent")]
        public int? ItemParentID { get; set; }

        [JsonIgnore]
        public virtual WikiItem ItemParent { get; set; }

        /// <summary>
        /// Serialized recursively, so each child brings its own Items with it.
        /// </summary>
        [JsonProperty(Order = 12)]
        public virtual System.Collections.Generic.ICollection<WikiItem> Items { get; set; }

        /// <summary>
        /// The user or UserGroup to whom this item is available to view (if the category is hidden).
        /// </summary>
        [Required]
        [JsonProperty(Order = 13)]
        [DisplayName("User Groups")]
        [ValidateAdGroup]
        public string AdSecurityGroup { get; set; }
    }
}
