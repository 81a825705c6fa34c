/*
 * One OData page of app role assignments: Value holds this page's items, and NextLink, when
 * present, addresses the following page.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class AppRoleResponse
    {
        [DeserializeAs(Name = "@odata.context")]
        public string Context { get; set; }

        [DeserializeAs(Name = "@odata.nextLink")]
        public string NextLink { get; set; }

        [DeserializeAs(Name = "value")]
        public List<AppRole> Value { get; internal set; }
    }
}
