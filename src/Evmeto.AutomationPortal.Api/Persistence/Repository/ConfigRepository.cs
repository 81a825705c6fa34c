/*
 * Reads one configuration row by key from the database context and converts its stored text to the
 * requested type with that type's TypeConverter, in awaitable and blocking forms.
 */
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using MR.AspNetCore.Pagination;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using System.ComponentModel;
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    public class ConfigRepository : RepositoryBase, IConfigRepository
    {
        public ConfigRepository(AppDbContext context, IPaginationService paginationService) : base(context, paginationService)
        {
        }


        public async Task<T> GetConfigValueAsync<T>(string configKey)
        {
            // Without ordering, duplicate keys leave the choice of row to the database.
            var configValue = await Context.Config.FirstOrDefaultAsync(c => c.ConfigKey == configKey);

            if (configValue == null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, nameof(Config), configKey));
            }

            var value = configValue.ConfigValue;
            // For T of int, stored "30" becomes 30; text the converter cannot parse throws.
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(T));
            return (T)converter.ConvertFromString(value);
        }

        public T GetConfigValue<T>(string configKey)
        {
            // Blocks on the async lookup, so a not-found error surfaces wrapped in an
            // AggregateException.
            return GetConfigValueAsync<T>(configKey).Result;
        }
    }
}
