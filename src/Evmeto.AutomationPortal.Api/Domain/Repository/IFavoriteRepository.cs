/*
 * Loads and adds favorites wrapped in Result. Remove is synchronous and returns nothing, unlike
 * the other two members.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Favorite = Evmeto.AutomationPortal.Api.Domain.Model.Favorite;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IFavoriteRepository
{
    Task<Result<Favorite>> GetFavoriteAsync(int favoriteId);

    Task<Result<Favorite>> AddAsync(Favorite favorite);

    void Remove(Favorite favorite);
}
