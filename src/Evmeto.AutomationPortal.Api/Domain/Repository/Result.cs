/*
 * Generic holder that carries a single resource; the private setter means only the constructor
 * assigns it.
 */
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Domain.Repository
{
    public class Result<T>
    {
        public T Resource { get; private set; }

        public Result(T resource)
        {
            Resource = resource;
        }
    }
}
