/*
 * Manages per-user favorites through the shared database context: fetches one by id, adds one
 * unless the current user already has one for the same resource id and type, and marks one for
 * deletion. Adds and removes take effect only when the context saves its changes.
 */
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Persistence.Context;
using Microsoft.EntityFrameworkCore;
using MR.AspNetCore.Pagination;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Persistence.Repository
{
    public class FavoriteRepository : RepositoryBase, IFavoriteRepository
    {
        private readonly IPermissionSvc _permissionService;

        public FavoriteRepository(AppDbContext context, IPaginationService paginationService, IPermissionSvc permissionService) : base(context, paginationService)
        {
            _permissionService = permissionService;
        }

        public async Task<Result<Favorite>> GetFavoriteAsync(int favoriteId)
        {
            // SingleOrDefaultAsync throws if more than one row matches the id; no match leads to
            // the not-found exception below.
            var favorite = await Context.Favorites.SingleOrDefaultAsync(f => f.Id == favoriteId);

            if (favorite == null)
            {
                throw new ResourceNotFoundException(string.Format(Resources.ResourceNotFound, nameof(Favorite), favoriteId));
            }

            return new Result<Favorite>(favorite);
        }

        public async Task<Result<Favorite>> AddAsync(Favorite favorite)
        {
            // The duplicate check compares stored User with the name the permission service
            // reports, not with favorite.User.
            var existingFavorite = await Context.Favorites.FirstOrDefaultAsync(f => f.ResourceId == favorite.ResourceId && f.User == _permissionService.GetUserName() && f.ResourceType == favorite.ResourceType);

            if (existingFavorite != null)
            {
                // Returning the existing row makes repeat adds idempotent: no second row is
                // queued.
                return new Result<Favorite>(existingFavorite);
            }

            var entityEntry = await Context.Favorites.AddAsync(favorite);

            return new Result<Favorite>(entityEntry.Entity);
        }

        public void Remove(Favorite favorite)
        {
            Context.Favorites.Remove(favorite);
        }
    }
}
