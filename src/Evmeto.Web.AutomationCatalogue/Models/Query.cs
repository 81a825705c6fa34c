/*
 * Entity describing a stored SQL command: the server, database, authentication type and
 * credentials, the command text or procedure name, and its command type. Its parameters, field
 * mappings and output columns sit in three related collections. EF6 can lazy-load these
 * collections because they are virtual, and JsonIgnore leaves them out of serialized output.
 * Validation comes from the Required, ValidateNoHtml and AllowHtml attributes on the editable
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Attributes;
using Evmeto.Web.AutomationCatalogue.Extensions;
using Newtonsoft.Json;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// A database query. Set up by admins and used to populate item fields
    /// </summary>
    public class Query
    {
        [JsonProperty(Order = 1)]
        public int ID { get; set; }

        [Required]
        [ValidateNoHtml]
        [JsonProperty(Order = 2)]
        public string Name { get; set; }

        [JsonProperty(Order = 3)]
        [ValidateNoHtml]
        public string Description { get; set; }

        [JsonProperty(Order = 4)]
        public DateTime Created { get; set; }

        [JsonProperty(Order = 5)]
        public DateTime Updated { get; set; }

        [JsonProperty(Order = 6)]
        public string Owner { get; set; }

        [JsonProperty(Order = 7)]
        public bool Deleted { get; set; }

        [Required]
        [DisplayName("Database Server")]
        [JsonProperty(Order = 8)]
        [ValidateNoHtml]
        public string DataSource { get; set; }

        [Required]
        [DisplayName("Database Name")]
        [JsonProperty(Order = 9)]
        [ValidateNoHtml]
        public string InitialCatalog { get; set; }

        [Required]
        [DisplayName("Authentication Type")]
        [JsonProperty(Order = 10)]
        public SqlAuthenticationType AuthenticationType { get; set; }

        /// <summary>
        /// AllowHtml lets credentials that contain characters such as angle brackets pass MVC
        /// request validation.
        /// </summary>
        [AllowHtml]
        [DisplayName("Login")]
        [JsonProperty(Order = 11)]
        public string Login { get; set; }

        [AllowHtml]
        [DisplayName("Password")]
        [JsonProperty(Order = 12)]
        [Column(TypeName = "nvarchar(MAX)")]
        public string Password { get; set; }

        /// <summary>
        /// AllowHtml is needed here because SQL text such as WHERE a &lt; b would otherwise trip
        /// MVC request validation.
        /// </summary>
        [Required]
        [DisplayName("SQL Query/Store Procedure")]
        [AllowHtml]
        [JsonProperty(Order = 13)]
        public string SqlQuery { get; set; }

        [Required]
        [DisplayName("Command Type")]
        [JsonProperty(Order = 14)]
        public SqlCommandType CommandType { get; set; }

        /// <summary>
        /// Computed from CommandType on every read; NotMapped keeps it out of the table.
        /// </summary>
        [NotMapped]
        public string CommandTypeName => CommandType.ToDisplayName();

        [JsonProperty(Order = 15)]
        public ClientVariables ClientVariables { get; set; }

        [JsonIgnore]
        public virtual ICollection<QueryParameter> QueryParameters { get; set; }

        [JsonIgnore]
        public virtual ICollection<FieldParameter> FieldParameters { get; set; }

        [JsonIgnore]
        public virtual ICollection<QueryOutput> QueryOutputs { get; set; }
    }
}
