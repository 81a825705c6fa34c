/*
 * Holds the shared, size-bounded memory cache of user group lists along with the expiration
 * settings that PermissionSvc applies to each entry.
 */
using Microsoft.Extensions.Caching.Memory;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Microsoft.Extensions.Options;

namespace Evmeto.AutomationPortal.Api.Permission;

public class UserGroupCacheService : IUserGroupCacheService
{
    public MemoryCache Cache { get; }
    public int SizeLimit { get; }
    public int SlidingExpiration { get; }
    public int SetAbsoluteExpiration { get; }

    /// <summary>
    /// PermissionSvc gives every entry size 1, so sizeLimit caps the number of users cached. Both
    /// expirations are in seconds.
    /// </summary>
    public UserGroupCacheService(int sizeLimit, int slidingExpiration, int setAbsoluteExpiration)
    {
        Cache = new MemoryCache(new MemoryCacheOptions
        {
            SizeLimit = sizeLimit
        });

        SizeLimit = sizeLimit;
        SlidingExpiration = slidingExpiration;
        SetAbsoluteExpiration = setAbsoluteExpiration;
    }
}
