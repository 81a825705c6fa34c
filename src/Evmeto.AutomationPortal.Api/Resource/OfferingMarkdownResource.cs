/*
 * Markdown title and text for the offering with the given id.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class OfferingMarkdownResource
    {
        public int OfferingId { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }

}
