using Evmeto.Web.AutomationCatalogue.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// List
    /// </summary>
    public class List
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
        /// List Type
        /// </summary>
        [JsonProperty(Order = 3)]
        [Required]
        public ListType Type { get; set; }

        /// <summary>
        /// Computed from Type on every read, so it always matches the stored list type. NotMapped
        /// keeps Entity Framework from adding a column for it. Any change to the display names of
        /// ListType members shows up here at once.
        /// </summary>
        [NotMapped]
        public string TypeName => Type.ToDisplayName();

        /// <summary>
        /// Description
        /// </summary>
        [JsonProperty(Order = 4)]
        [AllowHtml]
        public string Description { get; set; }

        /// <summary>
        /// Created
        /// </summary>
        [JsonProperty(Order = 5)]
        public DateTime Created { get; set; }

        /// <summary>
        /// Updated
        /// </summary>
        [JsonProperty(Order = 6)]
        public DateTime Updated { get; set; }

        /// <summary>
        /// Owner
        /// </summary>
        [JsonProperty(Order = 7)]
        public string Owner { get; set; }

        /// <summary>
        /// Whether the list is deleted
        /// </summary>
        [JsonProperty(Order = 8)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Connected list values
        /// </summary>
        [JsonIgnore]
        public virtual ICollection<ListValue> ListValues { get; set; }
    }
}
