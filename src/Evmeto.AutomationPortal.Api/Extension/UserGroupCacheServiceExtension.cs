/*
 * Registers the user-group cache as a singleton whose size limit and expiration settings come from
 * configuration. The factory runs when the service is first resolved, so configuration is read
 * once per container.
 */
using System;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Permission;
using Microsoft.Extensions.DependencyInjection;

using Microsoft.Extensions.Configuration;

namespace Evmeto.AutomationPortal.Api.Extension;

public static class UserGroupCacheServiceExtension
{
    public static void AddGroupUserCache(this IServiceCollection services, IConfiguration configuration)
    {
        services.AddSingleton<IUserGroupCacheService, UserGroupCacheService>((serviceProvider) =>
        {
            // Convert.ToInt32 returns 0 for a missing key, because the indexer yields null, and
            // throws FormatException for non-numeric text.
            var sizeLimit = Convert.ToInt32(configuration["Caching:UserGroupCache:SizeLimit"]);
            var slidingExpiration = Convert.ToInt32(configuration["Caching:UserGroupCache:SlidingExpiration"]);
            var absoluteExpiration = Convert.ToInt32(configuration["Caching:UserGroupCache:AbsoluteExpiration"]);
            return new UserGroupCacheService(sizeLimit, slidingExpiration, absoluteExpiration);
        });
    }
}
