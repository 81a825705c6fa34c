/*
 * Reads services, and a service's offerings and folders, for API callers. It turns resource
 * queries into domain queries with AutoMapper, asks the repositories, and maps the results back
 * into response envelopes. Exceptions thrown inside the try blocks are caught and logged. Known
 * exception types become an error envelope built from them, and any other becomes a message
 * formatted from a resource string. Offerings and folders share the private GetServiceItemsAsync,
 * which takes the repository method to call as a delegate.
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
    using Service = Evmeto.AutomationPortal.Api.Domain.Model.Service;

    /// <summary>
    /// Lists services and a service's offerings and folders, as the signed-in user may see them.
    /// </summary>
    public class ServiceSvc : IServiceSvc
    {
        private readonly IServiceRepository _serviceRepository;
        private readonly IOfferingRepository _offeringRepository;
        private readonly IMapper _mapper;
        private readonly ILogger<ServiceSvc> _logger;

        public ServiceSvc(IServiceRepository serviceRepository, IOfferingRepository offeringRepository, IMapper mapper, ILogger<ServiceSvc> logger)
        {
            // Null dependencies fail at construction rather than on first use.
            Ensure.That(serviceRepository, nameof(serviceRepository)).IsNotNull();
            Ensure.That(offeringRepository, nameof(offeringRepository)).IsNotNull();
            Ensure.That(mapper, nameof(mapper)).IsNotNull();
            Ensure.That(logger, nameof(logger)).IsNotNull();
            _serviceRepository = serviceRepository;
            _offeringRepository = offeringRepository;
            _mapper = mapper;
            _logger = logger;
        }

        public async Task<QueryResultResource<ServiceResource>> GetServicesAsync(ServiceQueryResource queryResource)
        {
            try
            {
                // Checked inside the try, so a null query becomes an error envelope through the
                // general catch rather than a thrown exception.
                Ensure.That(queryResource, nameof(queryResource)).IsNotNull();

                var serviceQuery = _mapper.Map<ServiceQueryResource, ServiceQuery>(queryResource);
                QueryResult<Service> queryResult = await _serviceRepository.GetServicesAsync(serviceQuery);
                return _mapper.Map<QueryResult<Service>, QueryResultResource<ServiceResource>>(queryResult);
            }
            catch (OrderByException x)
            {
                // An unusable sort column is reported with the exception's own message, not
                // wrapped in Resources.ListServiceError.
                _logger.LogError(x, "Order by error.");
                return new QueryResultResource<ServiceResource>(x.Message, x.StackTrace);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                // Hands the exception itself to the envelope rather than only its message and
                // stack trace.
                return new QueryResultResource<ServiceResource>(x);
            }
            catch (Exception x)
            {
                // Any other failure, including a failed Ensure check, uses
                // Resources.ListServiceError as a format string with the exception message as its
                // only argument.
                var message = string.Format(Resources.ListServiceError, x.Message);
                _logger.LogError(x, "GetServicesAsync error.");
                return new QueryResultResource<ServiceResource>(message, x.StackTrace);
            }
        }

        public async Task<ResultResource<ServiceResource>> GetServiceAsync(int serviceId)
        {
            try
            {
                // Ids of zero or below fail here and come back as a GetServiceError message
                // through the last catch.
                Ensure.That(serviceId, nameof(serviceId)).IsGt(0);
                Result<Service> result = await _serviceRepository.GetServiceAsync(serviceId);
                return _mapper.Map<Result<Service>, ResultResource<ServiceResource>>(result);
            }
            catch (ResourceNotFoundException x)
            {
                // When the repository throws not-found or forbidden, that exception goes into the
                // envelope instead of the generic message.
                _logger.LogError(x, "Resource not found.");
                return new ResultResource<ServiceResource>(x);
            }
            catch (ResourceForbiddenException x)
            {
                _logger.LogError(x, "Resource forbidden.");
                return new ResultResource<ServiceResource>(x);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                return new ResultResource<ServiceResource>(x);
            }
            catch (Exception x)
            {
                var message = string.Format(Resources.GetServiceError, x.Message);
                _logger.LogError(x, "GetServiceAsync error.");
                return new ResultResource<ServiceResource>(message, x.StackTrace);
            }
        }

        /// <summary>
        /// The repository method is passed as a method group bound to _offeringRepository;
        /// GetServiceItemsAsync calls it once with the id and the mapped query.
        /// </summary>
        public Task<QueryResultResource<OfferingResource>> GetServiceOfferings(int serviceId, OfferingQueryResource queryResource)
        {
            return GetServiceItemsAsync<OfferingQueryResource, OfferingResource>(serviceId, queryResource, _offeringRepository.GetServiceOfferingsAsync);
        }

        public Task<QueryResultResource<FolderResource>> GetServiceFolders(int serviceId, FolderQueryResource queryResource)
        {
            return GetServiceItemsAsync<FolderQueryResource, FolderResource>(serviceId, queryResource, _offeringRepository.GetServiceFoldersAsync);
        }

        /// <summary>
        /// TQueryResource is the client's query type and TResource the item type. Offerings and
        /// folders both come back from the repository as QueryResult&lt;Offering&gt; and differ
        /// only in the target mapping. For example, GetServiceFolders(3, q) maps q to an
        /// OfferingQuery, calls GetServiceFoldersAsync(3, query), then maps the Offering results to
        /// FolderResource.
        /// </summary>
        private async Task<QueryResultResource<TResource>> GetServiceItemsAsync<TQueryResource, TResource>(int serviceId, TQueryResource queryResource,
            Func<int, OfferingQuery, Task<QueryResult<Offering>>> getItems)
        {
            try
            {
                Ensure.That(serviceId, nameof(serviceId)).IsGt(0);
                Ensure.That(queryResource, nameof(queryResource)).IsNotNull();

                var offeringQuery = _mapper.Map<TQueryResource, OfferingQuery>(queryResource);
                QueryResult<Offering> queryResult = await getItems(serviceId, offeringQuery);
                return _mapper.Map<QueryResult<Offering>, QueryResultResource<TResource>>(queryResult);
            }
            catch (OrderByException x)
            {
                _logger.LogError(x, "Order by error.");
                return new QueryResultResource<TResource>(x.Message, x.StackTrace);
            }
            catch (ResourceNotFoundException x)
            {
                _logger.LogError(x, "Resource not found.");
                return new QueryResultResource<TResource>(x);
            }
            catch (ResourceForbiddenException x)
            {
                _logger.LogError(x, "Resource forbidden.");
                return new QueryResultResource<TResource>(x);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                return new QueryResultResource<TResource>(x);
            }
            catch (Exception x)
            {
                // Folders get the same ListOfferingError message as offerings.
                var message = string.Format(Resources.ListOfferingError, x.Message);
                _logger.LogError(x, "GetServiceItemsAsync error.");
                return new QueryResultResource<TResource>(message, x.StackTrace);
            }
        }
    }
}
