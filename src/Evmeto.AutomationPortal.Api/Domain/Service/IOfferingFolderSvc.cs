/*
 * Fetches a folder by Id and lists the offerings inside that folder, filtered by the query
 * resource.
 */
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IOfferingFolderSvc
{
    Task<ResultResource<FolderResource>> GetFolderAsync(int folderId);
    Task<QueryResultResource<OfferingResource>> GetFolderOfferingsAsync(int folderId, OfferingQueryResource queryResource);
}
