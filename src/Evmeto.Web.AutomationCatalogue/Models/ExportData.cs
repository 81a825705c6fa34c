using System;
using System.Collections.Generic;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// What an export collects while walking services, offerings and fields: each list, value, query,
    /// parameter and output once, by id.
    /// </summary>
    public class ExportData
    {
        public Dictionary<int, List> Lists { get; } = new Dictionary<int, List>();
        public Dictionary<int, ListValue> ListValues { get; } = new Dictionary<int, ListValue>();
        public Dictionary<int, Query> Queries { get; } = new Dictionary<int, Query>();
        public Dictionary<int, QueryParameter> QueryParameters { get; } = new Dictionary<int, QueryParameter>();
        public Dictionary<int, FieldParameter> FieldParameters { get; } = new Dictionary<int, FieldParameter>();
        public Dictionary<int, QueryOutput> QueryOutputs { get; } = new Dictionary<int, QueryOutput>();
    }

    /// <summary>The header every export file carries.</summary>
    public abstract class ExportBase
    {
        public DateTime Exported { get; set; }
        public string BuildVersion { get; set; }
    }

    public class QueryExport : ExportBase
    {
        public List<Query> Queries { get; set; }
        public List<QueryParameter> QueryParameters { get; set; }
        public List<FieldParameter> FieldParameters { get; set; }
        public List<QueryOutput> QueryOutputs { get; set; }
    }

    public class FieldExport : QueryExport
    {
        public List<Field> Fields { get; set; }
        public List<List> Lists { get; set; }
        public List<ListValue> ListValues { get; set; }
    }

    public class OfferingExport : FieldExport
    {
        public List<Offering> Offerings { get; set; }
    }

    public class ServiceExport : FieldExport
    {
        public List<Service> Services { get; set; }
    }

    public class ListExport : ExportBase
    {
        public List<List> Lists { get; set; }
        public List<ListValue> ListValues { get; set; }
    }

    public class ListValueExport : ExportBase
    {
        public List<ListValue> ListValues { get; set; }
    }

    public class WikiItemExport : ExportBase
    {
        public List<WikiItem> WikiItems { get; set; }
    }
}
