using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// Offering
    /// </summary>
    public class Offering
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
        /// Whether the offering is deleted
        /// </summary>
        [JsonProperty(Order = 10)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Whether the offering requires group approval
        /// </summary>
        [JsonProperty(Order = 11)]
        [DisplayName("Requires Group Approval")]
        public bool RequiresApproval { get; set; }

        /// <summary>
        /// AD Security Group
        /// </summary>
        [JsonProperty(Order = 12)]
        [DisplayName("User Groups")]
        public string AdSecurityGroup { get; set; }

        /// <summary>
        /// AD Approval Group
        /// </summary>
        [JsonProperty(Order = 13)]
        [DisplayName("Approval Groups")]
        public string AdApprovalGroup { get; set; }

        /// <summary>
        /// External URL
        /// </summary>
        [JsonProperty(Order = 14)]
        [DisplayName("External Url")]
        public string ExternalUrl { get; set; }

        /// <summary>
        /// The ID of the offering's parent service
        /// </summary>
        [JsonProperty(Order = 15)]
        public int ServiceID { get; set; }

        /// <summary>
        /// The offering's parent service group
        /// </summary>
        [JsonIgnore]
        public virtual Service Service { get; set; }

        /// <summary>
        /// The offerings fields
        /// </summary>
        [JsonProperty(Order = 16)]
        public virtual ICollection<Field> Fields { get; set; }

        /// <summary>
        /// RequiresExternalId
        /// </summary>
        [JsonProperty(Order = 17)]
        [DisplayName("Requires External Ref. ID")]
        public bool RequiresExternalId { get; set; }

        /// <summary>
        /// OfferingType
        /// </summary>
        [JsonProperty(Order = 18)]
        public OfferingType OfferingType { get; set; }

        /// <summary>
        /// Tag
        /// </summary>
        [JsonProperty(Order = 19)]
        public string Tag { get; set; }

        /// <summary>
        /// TimeSaved
        /// </summary>
        [JsonProperty(Order = 20)]
        [Evmeto.Web.AutomationCatalogue.Attributes.ValidateTimeSaved]
        [DisplayName("Time Saved")]
        public int TimeSaved { get; set; }

        /// <summary>
        /// CostSaved
        /// </summary>
        [JsonProperty(Order = 21)]
        [DisplayName("Cost Saved")]
        public decimal CostSaved { get; set; }

        /// <summary>
        /// Color
        /// </summary>
        [JsonProperty(Order = 22)]
        [Evmeto.Web.AutomationCatalogue.Attributes.ValidateColor]
        public string Color { get; set; }

        /// <summary>
        /// AD Team Group
        /// </summary>
        [JsonProperty(Order = 23)]
        [DisplayName("Team Groups")]
        public string AdTeamGroup { get; set; }

        /// <summary>
        /// Parent offering ID
        /// </summary>
        [JsonIgnore]
        [ForeignKey("ItemParent")]
        public int? ItemParentID { get; set; }

        /// <summary>
        /// Parent offering
        /// </summary>
        [JsonIgnore]
        public virtual Offering ItemParent { get; set; }

        /// <summary>
        /// Child offerings
        /// </summary>
        [JsonProperty(Order = 23)]
        public virtual ICollection<Offering> Items { get; set; }

        /// <summary>
        /// Whether the item should be visible on mobile devices
        /// </summary>
        [JsonProperty(Order = 24)]
        [DisplayName("Mobile Active")]
        public bool MobileActive { get; set; }

        /// <summary>
        /// Attached Markdown help
        /// </summary>
        public virtual OfferingMarkdown OfferingMarkdown { get; set; }
    }
}
