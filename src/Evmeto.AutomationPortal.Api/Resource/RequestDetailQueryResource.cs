/*
 * Query option for fetching one request; SecureData defaults to false when the key is absent.
 */
using Evmeto.AutomationPortal.Api.Domain;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class RequestDetailQueryResource
    {
        [FromQuery(Name = Strings.SecureData)]
        public bool? SecureData { get; set; } = false;
    }
}
