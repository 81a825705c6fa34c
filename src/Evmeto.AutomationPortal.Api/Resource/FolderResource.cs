/*
 * Shape of a folder as exposed by the API: its place under an optional parent folder and a
 * service, display order, icon, owner and mobile flag.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class FolderResource : ObjectResourceBase
    {
        public string Description { get; set; }
        public int? FolderId { get; set; }
        public string Icon { get; set; }
        public bool? MobileActive { get; set; }
        public string Name { get; set; }
        public int Order { get; set; }
        public string Owner { get; set; }
        public int ServiceId { get; set; }
    }
}
