/*
 * Entity classes for stored files, error logs, offering markdown, query columns and parameters,
 * saved request queries and request states, each exposed by a DbSet on the context. The
 * query-related classes attach to a Query through QueryID, and a QueryParameter also points at one
 * QueryOutput. JsonProperty Order fixes the order of serialized properties. JsonIgnore keeps
 * navigation properties out of JSON, so serializing a child does not walk back into its Query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Data.Entity;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Attributes;
using Evmeto.Web.AutomationCatalogue.Extensions;
using Newtonsoft.Json;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// A class to represent a file stored in the database
    /// </summary>
    public class File
    {
        public int ID { get; set; }


        /// <summary>
        /// Under EF6, StringLength both limits validation and sets the column's maximum length,
        /// here 255.
        /// </summary>
        [StringLength(255)]
        public string Name { get; set; }

        public DateTime Created { get; set; }


        [StringLength(100)]
        public string ContentType { get; set; }

        /// <summary>
        /// The whole file body is held in memory as a byte array and stored in the row itself.
        /// </summary>
        public byte[] Content { get; set; }

        public FileType Type { get; set; }
    }

    /// <summary>
    /// An error log
    /// </summary>
    public class Log
    {
        [Key]
        public int Id { get; set; }

        [DisplayName("Exception Type")]
        public string ExceptionType { get; set; }

        [DisplayName("Exception Message")]
        public string ExceptionMessage { get; set; }

        public string Url { get; set; }

        [DisplayName("Controller")]
        public string ControllerName { get; set; }

        public string Action { get; set; }

        [DisplayName("Exception Stack Trace")]
        public string ExceptionStackTrace { get; set; }

        public DateTime Created { get; set; }

        public string User { get; set; }

        public string State { get; set; }
    }

    /// <summary>
    /// The data for an offering's markdown.
    /// </summary>
    public class OfferingMarkdown
    {

        /// <summary>
        /// OfferingID is both the primary key and the foreign key to Offering, so each Offering has
        /// at most one markdown row, sharing its ID.
        /// </summary>
        [Key]
        [ForeignKey("Offering")]
        [JsonProperty(Order = 1)]
        public int OfferingID { get; set; }

        /// <summary>
        /// AllowHtml lets MVC model binding accept markup in the title and text without request
        /// validation rejecting it.
        /// </summary>
        [AllowHtml]
        [DisplayName("Title")]
        [JsonProperty(Order = 2)]
        public string Title { get; set; }

        [AllowHtml]
        [JsonProperty(Order = 3)]
        public string Text { get; set; }

        [JsonIgnore]
        public virtual Offering Offering { get; set; }

    }

    /// <summary>
    /// A column returned by a database query
    /// </summary>
    public class QueryOutput
    {
        [JsonProperty(Order = 1)]
        public int ID { get; set; }
        [JsonProperty(Order = 2)]
        public int QueryID { get; set; }
        [JsonIgnore]
        public virtual Query Query { get; set; }
        [JsonProperty(Order = 3)]
        public string ColumnName { get; set; }

        [JsonProperty(Order = 4)]
        public bool Deleted { get; set; }

        [JsonIgnore]
        public virtual ICollection<QueryParameter> QueryParameters { get; set; }
    }

    /// <summary>
    /// A query parameter name which maps to an item field name
    /// </summary>
    public class FieldParameter
    {
        [JsonProperty(Order = 1)]
        public int ID { get; set; }
        [JsonProperty(Order = 2)]
        public int QueryID { get; set; }
        [JsonIgnore]
        public virtual Query Query { get; set; }
        [JsonProperty(Order = 3)]
        public string ParameterName { get; set; }
        [JsonProperty(Order = 4)]
        public bool Deleted { get; set; }

        /// <summary>
        /// FieldName pairs ParameterName with a field by name only; no foreign key backs it.
        /// </summary>
        [JsonProperty(Order = 5)]
        public string FieldName { get; set; }
    }

    public class QueryParameter
    {
        [JsonProperty(Order = 1)]
        public int ID { get; set; }
        [JsonProperty(Order = 2)]
        public int QueryID { get; set; }
        [JsonIgnore]
        public virtual Query Query { get; set; }
        [JsonProperty(Order = 3)]
        public string ParameterName { get; set; }
        /// <summary>
        /// QueryOutputID points at one QueryOutput; QueryOutput.QueryParameters holds the reverse
        /// side of this link.
        /// </summary>
        [JsonProperty(Order = 4)]
        public int QueryOutputID { get; set; }
        [JsonIgnore]
        public virtual QueryOutput QueryOutput { get; set; }

        [JsonProperty(Order = 5)]
        public bool Deleted { get; set; }
    }

    /// <summary>
    /// Saved query text stored under a name and a user, with no link to the Query entity.
    /// </summary>
    public class RequestQuery
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string User { get; set; }
        public string Query { get; set; }
    }

    public class RequestState
    {
        /// <summary>
        /// The state string itself is the primary key, so two states cannot share a value.
        /// </summary>
        [Key]
        public string Value { get; set; }

        /// <summary>
        /// This property is not virtual, so EF6 does not lazy-load these requests; they appear only
        /// when included explicitly or already tracked by the context.
        /// </summary>
        public List<Request> Requests { get; set; }
    }
}
