/*
 * Reads, creates and deletes favorites, mapping domain results to resource objects and turning
 * failures into error results rather than letting exceptions leave the service. Creation accepts
 * only the resource type "Offering". It looks up that offering, sets the favorite's owner to the
 * current user name from the permission service, refuses deleted offerings, then adds the favorite
 * and commits it. Writes go through private helpers that pair a repository change with a
 * unit-of-work commit, so nothing is persisted until CompleteAsync runs. Every catch block logs
 * the exception before building its result.
 */
using AutoMapper;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Service
{
    public class FavoriteSvc : IFavoriteSvc
    {
        private readonly IPermissionSvc _permissionService;
        private readonly IFavoriteRepository _favoriteRepository;
        private readonly IOfferingRepository _offeringRepository;
        private readonly IMapper _mapper;
        /// <summary>
        /// Commits changes staged on the favorite repository; both AddFavoriteAsync and
        /// RemoveFavoriteAsync call it right after their repository call.
        /// </summary>
        private readonly IUnitOfWork _unitOfWork;
        private readonly ILogger<FavoriteSvc> _logger;

        public FavoriteSvc(
            IPermissionSvc permissionService,
            IFavoriteRepository favoriteRepository,
            IOfferingRepository offeringRepository,
            IMapper mapper,
            IUnitOfWork unitOfWork,
            ILogger<FavoriteSvc> logger)
        {
            // Each dependency is guarded here so a missing one throws at construction instead of
            // failing inside a later request.
            Ensure.That(permissionService, nameof(permissionService)).IsNotNull();
            Ensure.That(favoriteRepository, nameof(favoriteRepository)).IsNotNull();
            Ensure.That(offeringRepository, nameof(offeringRepository)).IsNotNull();
            Ensure.That(mapper, nameof(mapper)).IsNotNull();
            Ensure.That(unitOfWork, nameof(unitOfWork)).IsNotNull();
            Ensure.That(logger, nameof(logger)).IsNotNull();
            this._permissionService = permissionService;
            this._favoriteRepository = favoriteRepository;
            this._offeringRepository = offeringRepository;
            this._mapper = mapper;
            this._unitOfWork = unitOfWork;
            this._logger = logger;
        }

        public async Task<ResultResource<FavoriteResource>> GetFavoriteAsync(int favoriteId)
        {
            try
            {
                // A zero or negative id throws from the guard; that exception is not a not-found
                // one, so it reaches the general catch and comes back with the GetFavoriteError
                // message.
                Ensure.That(favoriteId, nameof(favoriteId)).IsGt(0);
                Result<Favorite> result = await _favoriteRepository.GetFavoriteAsync(favoriteId);
                ResultResource<FavoriteResource> resource = _mapper.Map<Result<Favorite>, ResultResource<FavoriteResource>>(result);
                return resource;
            }
            catch (ResourceNotFoundException x)
            {
                // Not-found failures hand the exception itself to the result, unlike the general
                // case below, which passes a formatted message and the stack trace.
                _logger.LogError(x, "Resource not found.");
                return new ResultResource<FavoriteResource>(x);
            }
            catch (Exception x)
            {
                // The GetFavoriteError template is filled with the exception's own message.
                var message = string.Format(Resources.GetFavoriteError, x.Message);
                _logger.LogError(x, "GetFavoriteAsync error.");
                return new ResultResource<FavoriteResource>(message, x.StackTrace);
            }
        }

        public async Task<ResultResource<FavoriteResource>> CreateFavoriteAsync(NewFavoriteResource favoriteResource)
        {
            try
            {
                // A null request throws here and ends in the general catch with the
                // CreateFavoriteError message.
                Ensure.That(favoriteResource, "FavoriteResource").IsNotNull();
                Ensure.That(favoriteResource.ResourceId, nameof(favoriteResource.ResourceId)).IsGt(0);
                Ensure.That(favoriteResource.ResourceType, "FavoriteResource").IsNotNull();

                // The comparison ignores case, so "offering" and "OFFERING" both match; any other
                // type goes to the unsupported-type branch.
                if (favoriteResource.ResourceType.Equals("Offering", StringComparison.OrdinalIgnoreCase))
                {
                    // The lookup is started here but awaited only after mapping and setting the
                    // user, so the repository call can run while the favorite is prepared.
                    Task<Result<Offering>> offeringTask = _offeringRepository.GetOfferingAsync(favoriteResource.ResourceId);
                    //Map to Favorite domain model
                    var favorite = _mapper.Map<NewFavoriteResource, Favorite>(favoriteResource);
                    // The owner comes from the current user, not from the request, so a caller
                    // cannot create a favorite for someone else.
                    favorite.User = _permissionService.GetUserName();
                    var offering = (await offeringTask).Resource;
                    // A deleted offering is reported as not found, and the favorite is never
                    // added.
                    if (offering.Deleted) throw new ResourceNotFoundException(string.Format(Resources.OfferingIsDeleted, offering.Id));

                    // Only reached for an existing, undeleted offering; the add is committed
                    // before the result is mapped.
                    Result<Favorite> newFavorite = await AddFavoriteAsync(favorite);
                    return _mapper.Map<Result<Favorite>, ResultResource<FavoriteResource>>(newFavorite);
                }
                else
                {
                    // The unsupported type name is put into the message, and the catches below
                    // turn the exception into an error result.
                    throw new PortalApiException(string.Format(Resources.FavoriteTypeNotSupported, favoriteResource.ResourceType));
                }
            }
            catch (ResourceNotFoundException x)
            {
                _logger.LogError(x, "Resource not found.");
                return new ResultResource<FavoriteResource>(x);
            }
            catch (ResourceForbiddenException x)
            {
                _logger.LogError(x, "Resource forbidden.");
                return new ResultResource<FavoriteResource>(x);
            }
            catch (TokenExpiredException x)
            {
                _logger.LogError(x, "Token expired.");
                return new ResultResource<FavoriteResource>(x);
            }
            catch (Exception x)
            {
                var message = string.Format(Resources.CreateFavoriteError, x.Message);
                _logger.LogError(x, "CreateFavoriteAsync error.");
                return new ResultResource<FavoriteResource>(message, x.StackTrace);
            }
        }

        /// <summary>
        /// Stages the favorite and then commits it; the returned result is the one AddAsync
        /// produced before the commit.
        /// </summary>
        private async Task<Result<Favorite>> AddFavoriteAsync(Favorite favorite)
        {
            Result<Favorite> newFavorite = await _favoriteRepository.AddAsync(favorite);
            // Without this commit the added favorite would only be staged and never saved.
            await _unitOfWork.CompleteAsync();
            return newFavorite;
        }

        public async Task<DeleteResultResource> DeleteFavoriteAsync(int favoriteId)
        {
            try
            {
                Ensure.That(favoriteId, nameof(favoriteId)).IsGt(0);
                // The favorite is loaded first, and its awaited lookup must succeed before
                // anything is removed; a failure here skips the removal and is caught below.
                var existingFavorite = (await _favoriteRepository.GetFavoriteAsync(favoriteId)).Resource;
                //Remove
                await RemoveFavoriteAsync(existingFavorite);
                // On success only the requested id is returned, not the deleted favorite.
                return new DeleteResultResource { Id = favoriteId };
            }
            catch (ResourceNotFoundException x)
            {
                _logger.LogError(x, "Resource not found.");
                return new DeleteResultResource(x);
            }
            catch (Exception x)
            {
                var message = string.Format(Resources.DeleteFavoriteError, x.Message);
                _logger.LogError(x, "DeleteFavoriteAsync error.");
                return new DeleteResultResource(message, x.StackTrace);
            }
        }

        private async Task RemoveFavoriteAsync(Favorite existingFavorite)
        {
            // Remove is a synchronous staging call; the change is saved only by the awaited commit
            // that follows.
            _favoriteRepository.Remove(existingFavorite);
            await _unitOfWork.CompleteAsync();
        }
    }
}
