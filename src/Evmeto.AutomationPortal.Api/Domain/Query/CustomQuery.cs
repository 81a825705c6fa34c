/*
 * Plain request models for an offset-paged custom query: named string parameters, a search text, a
 * sort key and a direction flag. Offset and PageSize start at 0 and 50 when not supplied, while
 * Parameters stays null unless assigned.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Web;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Microsoft.AspNetCore.Http;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class CustomQueryParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public CustomQueryParameter()
        {
        }
    }

    public class CustomQuery
    {
        public int? Offset { get; set; } = 0;
        public int? PageSize { get; set; } = 50;
        public IList<CustomQueryParameter> Parameters { get; set; }
        public string Search { get; set; }
        public string Sort { get; set; }
        public bool Descending { get; set; }
        public CustomQuery() { }
    }
}
