/*
 * Base for list queries: bound query-string options for cursor paging by first or last page or
 * before or after an id, a sort expression, and page size and limit.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;
using System.ComponentModel;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class QueryResource
    {
        [FromQuery(Name = Strings.PageFirst)]
        public bool? FirstPage { get; set; }

        [FromQuery(Name = Strings.PageBefore)]
        public int? BeforeId { get; set; }

        [FromQuery(Name = Strings.PageAfter)]
        public int? AfterId { get; set; }

        [FromQuery(Name = Strings.PageLast)]
        public bool? LastPage { get; set; }

        [FromQuery(Name = Strings.Sort)]
        public string Sort { get; set; }

        /// <summary>
        /// DefaultValue only documents 50; the initializer is what actually sets it when the key is
        /// absent.
        /// </summary>
        [FromQuery(Name = Strings.PageSize)]
        [DefaultValue(50)]
        public int? PageSize { get; set; } = 50;

        [FromQuery(Name = Strings.Limit)]
        [DefaultValue(50)]
        public int Limit { get; set; } = 50;

    }
}
