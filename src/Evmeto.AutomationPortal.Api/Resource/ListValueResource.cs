/*
 * One selectable entry of a field's list, with a display description and a sort order.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ListValueResource
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public int Order { get; set; }
        public string Value { get; set; }
    }
}
