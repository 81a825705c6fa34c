/*
 * Keeps configuration values in memory once they are read through IConfigRepository. The first
 * lookup of a name goes to the repository and stores the result, and later lookups return the
 * stored object.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Evmeto.AutomationPortal.Api.Domain.Repository;

namespace Evmeto.AutomationPortal.Api.Service
{
    public class ConfigCache
    {
        private readonly Dictionary<string, object> _configCache = new Dictionary<string, object>();
        private readonly IConfigRepository _configRepository;

        public ConfigCache(IConfigRepository configRepository)
        {
            _configRepository = configRepository;
        }

        public T GetConfigValue<T>(string name)
        {
            object value;

            if (_configCache.TryGetValue(name, out value))
            {
                // A name is cached once whatever T is, so a later call with another T casts the
                // stored object.
                return (T)value;
            }

            value = _configRepository.GetConfigValue<T>(name);
            // A null result is stored as well, so TryGetValue finds it next time and the
            // repository is not asked again.
            _configCache.Add(name, value);

            return (T)value;
        }
    }
}
