/*
 * Declares asynchronous reads of the offering catalog: filtered and favorite listings whose items
 * can be offerings or folders, plus one offering's details or markdown, looked up by id.
 */
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IOfferingSvc
{
    public Task<QueryResultResource<OfferingOrFolderResource>> GetOfferingsAsync(OfferingOrFolderQueryResource queryResource);

    public Task<QueryResultResource<OfferingOrFolderResource>> GetFavoriteOfferingsAsync(OfferingOrFolderQueryResource queryResource);

    public Task<ResultResource<OfferingDetailsResource>> GetOfferingAsync(int offeringId);

    public Task<ResultResource<OfferingMarkdownResource>> GetOfferingMarkdownAsync(int offeringId);
}
