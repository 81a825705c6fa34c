/*
 * Client input recording one action against a request by its id.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class NewRequestHistoryResource
    {
        public int RequestId { get; set; }
        public string Action { get; set; }
    }
}
