/*
 * Favorite operations at resource level. Reads and creates return ResultResource, and deletes
 * return DeleteResultResource, which controllers can pass straight to CheckError.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IFavoriteSvc
{
    Task<ResultResource<FavoriteResource>> GetFavoriteAsync(int favoriteId);

    Task<ResultResource<FavoriteResource>> CreateFavoriteAsync(NewFavoriteResource favoriteResource);

    Task<DeleteResultResource> DeleteFavoriteAsync(int favoriteId);
}
