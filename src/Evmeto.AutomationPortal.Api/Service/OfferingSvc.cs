/*
 * Turns offering data from the repository into API resources. Each public method checks its input,
 * maps the incoming query resource to a domain query with AutoMapper where there is one, awaits
 * the repository, and maps the domain result back to a resource. Exceptions raised inside the try
 * blocks are not rethrown: each catch logs the exception and returns a result resource that
 * carries the error. Known domain exceptions are passed through as they are, and anything else is
 * wrapped in a resource message. Offering details also get a configuration flag through the
 * mapping context, read from a configuration cache that the constructor builds once per instance.
 */
using AutoMapper;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Service
{
    /// <summary>
    /// Offering service.
    /// </summary>
    public class OfferingSvc : IOfferingSvc
    {
        private readonly IOfferingRepository _offeringRepository;
        private readonly IMapper _mapper;
        private readonly ILogger<OfferingSvc> _logger;
        /// <summary>
        /// Built in the constructor from the configuration repository, which is not kept as a
        /// field; MapConfig is its only reader.
        /// </summary>
        private readonly ConfigCache _configCache;

        /// <summary>
        /// Initializes a new instance of the <see cref="OfferingSvc"/> class.
        /// </summary>
        /// <param name="offeringRepository">The offering repository.</param>
        /// <param name="configRepository">The configuration repository.</param>
        /// <param name="mapper">The mapper.</param>
        /// <param name="logger">The logger.</param>
        /// <exception cref="System.ArgumentNullException">offeringRepository</exception>
        public OfferingSvc(IOfferingRepository offeringRepository, IConfigRepository configRepository, IMapper mapper, ILogger<OfferingSvc> logger)
        {
            // The checks run before any field is assigned, so a null dependency throws here and no
            // partly built instance is ever returned.
            EnsureThat.EnsureArg.IsNotNull(offeringRepository, nameof(offeringRepository));
            EnsureThat.EnsureArg.IsNotNull(configRepository, nameof(configRepository));
            EnsureThat.EnsureArg.IsNotNull(mapper, nameof(mapper));
            EnsureThat.EnsureArg.IsNotNull(logger, nameof(logger));

            _offeringRepository = offeringRepository;
            _mapper = mapper;
            _logger = logger;
            _configCache = new ConfigCache(configRepository);
        }

        /// <summary>
        /// Gets the offerings.
        /// </summary>
        /// <param name="queryResource">The query resource.</param>
        public async Task<QueryResultResource<OfferingOrFolderResource>> GetOfferingsAsync(
            OfferingOrFolderQueryResource queryResource)
        {
            try
            {
                // This check sits inside the try, so a null query resource is not thrown to the
                // caller: the argument exception falls to the general catch and comes back as a
                // ListOfferingError result.
                EnsureThat.EnsureArg.IsNotNull(queryResource, nameof(queryResource));

                var query = _mapper.Map<OfferingOrFolderQueryResource, OfferingQuery>(queryResource);

                var result = await _offeringRepository.GetOfferingsAsync(query);

                // The query result is mapped as a whole into the resource envelope; how each
                // Offering becomes an OfferingOrFolderResource is left to the configured mapping
                // profile.
                return _mapper.Map<QueryResult<Offering>, QueryResultResource<OfferingOrFolderResource>>(result);
            }
            catch (OrderByException ex)
            {
                // Order-by failures keep their own message without the ListOfferingError wrapping
                // used below, so the caller sees the sorting error text directly.
                _logger.LogError(ex, "Order by error.");
                return new QueryResultResource<OfferingOrFolderResource>(ex.Message, ex.StackTrace);
            }
            catch (TokenExpiredException ex)
            {
                _logger.LogError(ex, "Token expired.");
                // An expired token is handed to the result as the exception itself rather than as
                // a message and stack trace.
                return new QueryResultResource<OfferingOrFolderResource>(ex);
            }
            catch (Exception ex)
            {
                // Catch clauses are tried in order, so this branch only sees exceptions not
                // matched above; the raw message is inserted into the ListOfferingError resource
                // text.
                var message = string.Format(Resources.ListOfferingError, ex.Message);
                _logger.LogError(ex, "GetOfferingsAsync error.");
                return new QueryResultResource<OfferingOrFolderResource>(message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets the favorite offerings.
        /// </summary>
        /// <param name="queryResource">The query resource.</param>
        public async Task<QueryResultResource<OfferingOrFolderResource>> GetFavoriteOfferingsAsync(
            OfferingOrFolderQueryResource queryResource)
        {
            try
            {
                // Mirrors GetOfferingsAsync step for step, including its error handling; only the
                // repository call differs.
                EnsureThat.EnsureArg.IsNotNull(queryResource, nameof(queryResource));

                var query = _mapper.Map<OfferingOrFolderQueryResource, OfferingQuery>(queryResource);

                var result = await _offeringRepository.GetFavoriteOfferingsAsync(query);

                return _mapper.Map<QueryResult<Offering>, QueryResultResource<OfferingOrFolderResource>>(result);
            }
            catch (OrderByException ex)
            {
                _logger.LogError(ex, "Order by error.");
                return new QueryResultResource<OfferingOrFolderResource>(ex.Message, ex.StackTrace);
            }
            catch (TokenExpiredException ex)
            {
                _logger.LogError(ex, "Token expired.");
                return new QueryResultResource<OfferingOrFolderResource>(ex);
            }
            catch (Exception ex)
            {
                var message = string.Format(Resources.ListOfferingError, ex.Message);
                _logger.LogError(ex, "GetOfferingsAsync error.");
                return new QueryResultResource<OfferingOrFolderResource>(message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets the offering.
        /// </summary>
        /// <param name="offeringId">The offering identifier.</param>
        public async Task<ResultResource<OfferingDetailsResource>> GetOfferingAsync(int offeringId)
        {
            try
            {
                // Zero and negative ids fail here; since the check is inside the try, the argument
                // exception is reported through the general catch as a GetOfferingError result,
                // not thrown.
                EnsureThat.EnsureArg.IsGt(offeringId, 0, nameof(offeringId));

                var result = await _offeringRepository.GetOfferingAsync(offeringId);

                return _mapper.Map<Result<Offering>, ResultResource<OfferingDetailsResource>>(result, opt =>
                {
                    // MapConfig fills this call's mapping Items dictionary, which AutoMapper
                    // exposes to resolvers through the resolution context, so the details mapping
                    // can read the StayOnRequest setting.
                    MapConfig(opt.Items);
                });
            }
            catch (ResourceNotFoundException ex)
            {
                // Not-found and forbidden have separate clauses only to log distinct messages;
                // both return the exception itself inside the result.
                _logger.LogError(ex, "Resource not found.");
                return new ResultResource<OfferingDetailsResource>(ex);
            }
            catch (ResourceForbiddenException ex)
            {
                _logger.LogError(ex, "Resource forbidden.");
                return new ResultResource<OfferingDetailsResource>(ex);
            }
            catch (TokenExpiredException ex)
            {
                _logger.LogError(ex, "Token expired.");
                return new ResultResource<OfferingDetailsResource>(ex);
            }
            catch (Exception ex)
            {
                var message = string.Format(Resources.GetOfferingError, ex.Message);
                _logger.LogError(ex, "GetOfferingAsync error.");
                return new ResultResource<OfferingDetailsResource>(message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Gets the offering markdown.
        /// </summary>
        /// <param name="offeringId">The offering identifier.</param>
        public async Task<ResultResource<OfferingMarkdownResource>> GetOfferingMarkdownAsync(int offeringId)
        {
            try
            {
                // Same id rule and error flow as GetOfferingAsync, but no configuration items are
                // added to this mapping.
                EnsureThat.EnsureArg.IsGt(offeringId, 0, nameof(offeringId));

                var result = await _offeringRepository.GetOfferingMarkdownAsync(offeringId);

                return _mapper.Map<Result<OfferingMarkdown>, ResultResource<OfferingMarkdownResource>>(result);
            }
            catch (ResourceNotFoundException ex)
            {
                _logger.LogError(ex, "Resource not found.");
                return new ResultResource<OfferingMarkdownResource>(ex);
            }
            catch (ResourceForbiddenException ex)
            {
                _logger.LogError(ex, "Resource forbidden.");
                return new ResultResource<OfferingMarkdownResource>(ex);
            }
            catch (TokenExpiredException ex)
            {
                _logger.LogError(ex, "Token expired.");
                return new ResultResource<OfferingMarkdownResource>(ex);
            }
            catch (Exception ex)
            {
                var message = string.Format(Resources.GetOfferingMarkdownError, ex.Message);
                _logger.LogError(ex, "GetOfferingMarkdownAsync error.");
                return new ResultResource<OfferingMarkdownResource>(message, ex.StackTrace);
            }
        }

        private void MapConfig(IDictionary<string, object> items)
        {
            // The value is read as a bool under the fixed key StayOnRequest and stored under the
            // same key, which any resolver reading the context items has to use.
            items["StayOnRequest"] = _configCache.GetConfigValue<bool>("StayOnRequest");
        }
    }
}
