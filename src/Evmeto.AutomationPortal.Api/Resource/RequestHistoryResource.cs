/*
 * One history entry for a request: which user took which action and when.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class RequestHistoryResource
    {
        public int Id { get; set; }
        public DateTime Created { get; set; }
        public string User { get; set; }
        public string Action { get; set; }
        public int RequestId { get; set; }
    }
}
