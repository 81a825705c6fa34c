/*
 * OData response listing service principals, of which only each entry's Id is read.
 * AppServicePrinciple, declared alongside, is that single-field item type.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class ServicePrincipleResponse
    {
        [DeserializeAs(Name = "@odata.context")]
        public string Context { get; set; }

        [DeserializeAs(Name = "value")]
        public List<AppServicePrinciple> Value { get; internal set; }
    }

    public class AppServicePrinciple
    {
        [DeserializeAs(Name = "id")]
        public string Id { get; set; }
    }
}
