/*
 * A service as returned to clients, with display name, description, icon, color, order, owner and
 * deleted flag.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ServiceResource:ObjectResourceBase
    {
        public string Name { get; set; }
        public bool Deleted { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public int Order { get; set; }
        public string Owner { get; set; }
        public string Color { get; set; }
    }
}
