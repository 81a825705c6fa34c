/*
 * Client input to mark a resource, identified by id and type, as a favorite.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class NewFavoriteResource
    {
        public int ResourceId { get; set; }
        public string ResourceType { get; set; }
    }
}
