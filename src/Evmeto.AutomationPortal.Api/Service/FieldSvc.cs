/*
 * Runs a custom query against a single field. The request resource is mapped to a domain query and
 * run by the field repository with a timeout read from configuration, and the result is mapped
 * back to a resource. Failures come back as error results. Ordering errors keep the raw exception
 * message, not-found, forbidden and token errors carry the exception itself, and anything else
 * gets the formatted custom-query error message.
 */
using AutoMapper;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Service
{
    public class FieldSvc : IFieldSvc
    {
        private readonly IFieldRepository _fieldRepository;
        private readonly IConfigRepository _configRepository;
        private readonly IMapper _mapper;
        private readonly ILogger<FieldSvc> _logger;

        public FieldSvc(IFieldRepository fieldRepository, IConfigRepository configRepository, IMapper mapper, ILogger<FieldSvc> logger)
        {
            Ensure.That(fieldRepository, nameof(fieldRepository)).IsNotNull();
            Ensure.That(fieldRepository, nameof(configRepository)).IsNotNull();
            Ensure.That(mapper, nameof(mapper)).IsNotNull();
            Ensure.That(logger, nameof(logger)).IsNotNull();
            this._fieldRepository = fieldRepository;
            this._configRepository = configRepository;
            this._mapper = mapper;
            this._logger = logger;
        }

        /// <summary>
        /// Both guards throw exceptions that land in the general catch, so a bad id or a null query
        /// returns the CustomQueryError message.
        /// </summary>
        public async Task<CustomQueryResultResource<CustomQueryColumnResource>> QueryAsync(int fieldId, CustomQueryResource customQueryResource)
        {
            try
            {
                Ensure.That(fieldId, nameof(fieldId)).IsGt(0);
                Ensure.That(customQueryResource, nameof(customQueryResource)).IsNotNull();

                // The timeout is read from configuration under the key "QueryTimeout" on every
                // call and passed to the repository along with the mapped query.
                var queryTimeout = _configRepository.GetConfigValue<int>("QueryTimeout");

                var customQuery = _mapper.Map<CustomQueryResource, CustomQuery>(customQueryResource);
                var customQueryResult = await _fieldRepository.QueryAsync(fieldId, customQuery, queryTimeout);
                return _mapper.Map<CustomQueryResult<CustomQueryColumn>, CustomQueryResultResource<CustomQueryColumnResource>>(customQueryResult);
            }
            catch (OrderByException x)
            {
                // Ordering errors are returned with the exception's own message, not the template,
                // so the caller sees exactly what was wrong with the ordering.
                _logger.LogError(x, "Order by error.");
                return new CustomQueryResultResource<CustomQueryColumnResource>(x.Message, x.StackTrace);
            }
            catch (ResourceNotFoundException x)
            {
                _logger.LogError(x, "Resource not found.");
                return new CustomQueryResultResource<CustomQueryColumnResource>(x);
            }
            catch (ResourceForbiddenException x)
            {
                _logger.LogError(x, "Resource forbidden.");
                return new CustomQueryResultResource<CustomQueryColumnResource>(x);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                return new CustomQueryResultResource<CustomQueryColumnResource>(x);
            }
            catch (Exception x)
            {
                // Any other failure fills the CustomQueryError template with the exception message
                // and adds the stack trace.
                var message = string.Format(Resources.CustomQueryError, x.Message);
                _logger.LogError(x, "QueryAsync error.");
                return new CustomQueryResultResource<CustomQueryColumnResource>(message, x.StackTrace);
            }
        }
    }
}
