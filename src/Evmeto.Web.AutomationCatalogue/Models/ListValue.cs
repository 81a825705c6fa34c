/*
 * Entity for one value of a list, linked to that list by ListId. JsonProperty orders all eight
 * properties in serialized output. AllowHtml lets model binding accept markup in Value and
 * Description, and Value is also Required.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Newtonsoft.Json;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    public class ListValue
    {
        [JsonProperty(Order = 1)]
        public int ID { get; set; }

        [JsonProperty(Order = 2)]
        public DateTime Created { get; set; }

        [JsonProperty(Order = 3)]
        public DateTime Updated { get; set; }

        [AllowHtml]
        [Required]
        [JsonProperty(Order = 4)]
        public string Value { get; set; }

        [AllowHtml]
        [JsonProperty(Order = 5)]
        public string Description { get; set; }

        [JsonProperty(Order = 6)]
        public int Order { get; set; }

        [JsonProperty(Order = 7)]
        public bool Deleted { get; set; }

        [JsonProperty(Order = 8)]
        public int ListId { get; set; }
    }
}
