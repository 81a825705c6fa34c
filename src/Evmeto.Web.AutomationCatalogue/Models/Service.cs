using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// Service
    /// </summary>
    public class Service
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
        [AllowHtml] //Need to allow HTML for Markdown
        public string Name { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [JsonProperty(Order = 3)]
        [Required]
        [AllowHtml] //Need to allow HTML for Markdown
        public string Description { get; set; }

        /// <summary>
        /// Icon
        /// </summary>
        [JsonProperty(Order = 4)]
        public string Icon { get; set; }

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
        /// Order
        /// </summary>
        [JsonProperty(Order = 7)]
        public int Order { get; set; }

        /// <summary>
        /// Active
        /// </summary>
        [JsonProperty(Order = 8)]
        public bool Active { get; set; }

        /// <summary>
        /// Owner
        /// </summary>
        [JsonProperty(Order = 9)]
        public string Owner { get; set; }

        /// <summary>
        /// Whether the service is deleted
        /// </summary>
        [JsonProperty(Order = 10)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        [JsonProperty(Order = 11)]
        [Required]
        [Evmeto.Web.AutomationCatalogue.Attributes.ValidateColor]
        public string Color { get; set; }

        /// <summary>
        /// The offerings connected to the service group
        /// </summary>
        [JsonProperty(Order = 12)]
        public virtual ICollection<Offering> Offerings { get; set; }
    }
}
