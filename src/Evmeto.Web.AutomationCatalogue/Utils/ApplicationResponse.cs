/*
 * OData wrapper whose Value list holds the applications a query returned.
 */
using System.Collections.Generic;
using RestSharp.Deserializers;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public class ApplicationResponse
    {
        [DeserializeAs(Name = "value")]
        public List<Application> Value { get; internal set; }
    }
}
