/*
 * Reads offerings for the catalogue. Folders come back as Offering too, matching OfferingType's
 * Folder member. Lists return QueryResult and are shaped by an OfferingQuery, while single lookups
 * return Result. Markdown is fetched separately by offering Id.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;

namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public interface IOfferingRepository
{
    Task<QueryResult<Offering>> GetOfferingsAsync(OfferingQuery query);
    Task<QueryResult<Offering>> GetFavoriteOfferingsAsync(OfferingQuery query);
    Task<QueryResult<Offering>> GetFolderOfferingsAsync(int folderId, OfferingQuery query);
    Task<Result<Offering>> GetOfferingAsync(int offeringId);
    Task<Result<Offering>> GetFolderAsync(int folderId);
    Task<QueryResult<Offering>> GetServiceOfferingsAsync(int serviceId, OfferingQuery query);
    Task<QueryResult<Offering>> GetServiceFoldersAsync(int serviceId, OfferingQuery query);
    Task<Result<OfferingMarkdown>> GetOfferingMarkdownAsync(int offeringId);
}
