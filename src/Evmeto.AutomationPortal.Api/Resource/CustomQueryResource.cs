using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// Body of a field query: the query's parameters, a search text, the sort column and the page.
    /// </summary>
    public class CustomQueryResource
    {
        public int? Offset { get; set; } = 0;
        public int? PageSize { get; set; } = 50;
        public IList<CustomQueryParameterResource> Parameters { get; set; }
        public string Search { get; set; }
        public string Sort { get; set; }
        public bool Descending { get; set; }
    }

    public class CustomQueryParameterResource
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// One cell of a query result row.
    /// </summary>
    public class CustomQueryColumnResource
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
