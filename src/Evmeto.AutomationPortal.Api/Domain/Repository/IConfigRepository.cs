/*
 * Reads a configuration value by key as the caller's type, synchronously or asynchronously.
 */
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IConfigRepository
{
    T GetConfigValue<T>(string configKey);

    Task<T> GetConfigValueAsync<T>(string configKey);
}
