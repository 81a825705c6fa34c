/*
 * Serves folder reads from the offering repository: a single folder by id, and the offerings
 * inside a folder filtered by a mapped query. Both methods check their input, map the repository
 * result to a resource and catch failures into error results, logging each one. GetFolderAsync
 * handles forbidden access as its own case. The listing method instead handles ordering errors on
 * their own and passes their message through unchanged.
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
    public class OfferingFolderSvc : IOfferingFolderSvc
    {
        private readonly IOfferingRepository _offeringRepository;
        private readonly IMapper _mapper;
        private readonly ILogger<OfferingSvc> _logger;

        public OfferingFolderSvc(IOfferingRepository offeringRepository, IMapper mapper, ILogger<OfferingSvc> logger)
        {
            Ensure.That(offeringRepository, nameof(offeringRepository)).IsNotNull();
            Ensure.That(mapper, nameof(mapper)).IsNotNull();
            Ensure.That(logger, nameof(logger)).IsNotNull();
            _offeringRepository = offeringRepository;
            _mapper = mapper;
            _logger = logger;
        }

        public async Task<ResultResource<FolderResource>> GetFolderAsync(int folderId)
        {
            try
            {
                // A zero or negative id fails here and reaches the general catch, returning the
                // GetServiceError message.
                Ensure.That(folderId, nameof(folderId)).IsGt(0);
                // Folders are loaded as Offering domain objects and only become FolderResource
                // through the mapper.
                Result<Offering> result = await _offeringRepository.GetFolderAsync(folderId);
                ResultResource<FolderResource> resource = _mapper.Map<Result<Offering>, ResultResource<FolderResource>>(result);
                return resource;
            }
            catch (ResourceNotFoundException x)
            {
                _logger.LogError(x, "Resource not found.");
                return new ResultResource<FolderResource>(x);
            }
            catch (ResourceForbiddenException x)
            {
                _logger.LogError(x, "Resource forbidden.");
                return new ResultResource<FolderResource>(x);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                return new ResultResource<FolderResource>(x);
            }
            catch (Exception x)
            {
                // Unexpected failures use the GetServiceError template filled with the exception
                // message.
                var message = string.Format(Resources.GetServiceError, x.Message);
                _logger.LogError(x, "GetFolderAsync error.");
                return new ResultResource<FolderResource>(message, x.StackTrace);
            }
        }

        public async Task<QueryResultResource<OfferingResource>> GetFolderOfferingsAsync(int folderId, OfferingQueryResource queryResource)
        {
            try
            {
                Ensure.That(folderId, nameof(folderId)).IsGt(0);
                // A null query throws here and ends in the general catch with the
                // ListOfferingError message.
                Ensure.That(queryResource, nameof(queryResource)).IsNotNull();

                // The query resource is mapped to a domain OfferingQuery before it reaches the
                // repository, which then filters the offerings of this folder only.
                var offeringQuery = _mapper.Map<OfferingQueryResource, OfferingQuery>(queryResource);
                QueryResult<Offering> queryResult = await _offeringRepository.GetFolderOfferingsAsync(folderId, offeringQuery);
                // The paged domain result is mapped as a whole, so list items and any result
                // metadata come back together in one resource.
                QueryResultResource<OfferingResource> resource = _mapper.Map<QueryResult<Offering>, QueryResultResource<OfferingResource>>(queryResult);

                return resource;
            }
            catch (OrderByException x)
            {
                _logger.LogError(x, "Order by error.");
                // Ordering errors pass the exception's own message through without a template.
                return new QueryResultResource<OfferingResource>(x.Message, x.StackTrace);
            }
            catch (ResourceNotFoundException x)
            {
                _logger.LogError(x, "Resource not found.");
                return new QueryResultResource<OfferingResource>(x);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                return new QueryResultResource<OfferingResource>(x);
            }
            catch (Exception x)
            {
                // Any failure not caught above, forbidden access included, gets the
                // ListOfferingError template and the stack trace.
                var message = string.Format(Resources.ListOfferingError, x.Message);
                _logger.LogError(x, "GetFolderOfferingsAsync error.");
                return new QueryResultResource<OfferingResource>(message, x.StackTrace);
            }
        }
    }
}
