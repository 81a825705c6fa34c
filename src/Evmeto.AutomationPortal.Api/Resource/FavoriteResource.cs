namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// A user's favourite as returned to clients.
    /// </summary>
    public class FavoriteResource
    {
        public int Id { get; set; }
        public int ResourceId { get; set; }
        public string ResourceType { get; set; }
        public string User { get; set; }
    }
}
