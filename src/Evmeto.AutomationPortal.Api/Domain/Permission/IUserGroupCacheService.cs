/*
 * Holds a shared MemoryCache together with an integer size limit and sliding and absolute
 * expiration settings.
 */
using Microsoft.Extensions.Caching.Memory;

namespace Evmeto.AutomationPortal.Api.Domain.Permission;

public interface IUserGroupCacheService
{
    MemoryCache Cache { get; }
    int SizeLimit { get; }

    int SlidingExpiration { get; }
    int SetAbsoluteExpiration { get; }
}
