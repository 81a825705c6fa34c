/*
 * Id and created and updated times common to the API's object resources.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ObjectResourceBase
    {
        public int Id { get; set; }
        public DateTime Created { get; set; }
        public DateTime Updated { get; set; }
    }
}
