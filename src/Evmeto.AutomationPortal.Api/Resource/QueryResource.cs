using Microsoft.AspNetCore.Mvc;
using System.ComponentModel;

namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// Keyset paging and sorting options shared by list queries; before and after take item ids.
    /// </summary>
    public class QueryResource
    {
        [FromQuery(Name = "page.first")]
        public bool? FirstPage { get; set; }

        [FromQuery(Name = "page.before")]
        public int? BeforeId { get; set; }

        [FromQuery(Name = "page.after")]
        public int? AfterId { get; set; }

        [FromQuery(Name = "page.last")]
        public bool? LastPage { get; set; }

        [FromQuery(Name = "sort")]
        public string Sort { get; set; }

        /// <summary>
        /// Both default to 50 when the client sends no value.
        /// </summary>
        [FromQuery(Name = "page.size")]
        [DefaultValue(50)]
        public int? PageSize { get; set; } = 50;

        [FromQuery(Name = "limit")]
        [DefaultValue(50)]
        public int Limit { get; set; } = 50;

    }
}
