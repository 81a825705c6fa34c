/*
 * AutoMapper profile that converts incoming API resource types into domain query, filter and model
 * types. Most maps copy members with matching names. The offering, offering-or-folder and folder
 * resources all map onto the same OfferingQuery and OfferingFilter, where the client-facing
 * FolderId becomes ItemParentId, both as a filter value and inside sort text.
 */
using AutoMapper;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Resource;
using System;

namespace Evmeto.AutomationPortal.Api.Mapping
{
    public class ResourceToModelProfile : Profile
    {
        public ResourceToModelProfile()
        {
            // Queries
            CreateMap<ServiceQueryResource, ServiceQuery>();
            CreateMap<ServiceFilterResource, ServiceFilter>();

            // Sort is passed through ReplaceFolderId so that a sort on FolderId targets the
            // ItemParentId member that the domain query actually has.
            CreateMap<OfferingQueryResource, OfferingQuery>()
                .ForMember(dest => dest.Sort, opt => opt.MapFrom(src => ReplaceFolderId(src.Sort)));

            // FolderId has no same-named member in OfferingFilter, so it is mapped explicitly;
            // without this, the folder filter would be dropped silently.
            CreateMap<OfferingFilterResource, OfferingFilter>()
                .ForMember(dest => dest.ItemParentId, opt => opt.MapFrom(src => src.FolderId));

            CreateMap<OfferingOrFolderQueryResource, OfferingQuery>()
                .ForMember(dest => dest.Sort, opt => opt.MapFrom(src => ReplaceFolderId(src.Sort)));

            CreateMap<OfferingOrFolderFilterResource, OfferingFilter>()
                .ForMember(dest => dest.ItemParentId, opt => opt.MapFrom(src => src.FolderId));

            CreateMap<FolderQueryResource, OfferingQuery>()
                .ForMember(dest => dest.Sort, opt => opt.MapFrom(src => ReplaceFolderId(src.Sort)));
            
            CreateMap<FolderFilterResource, OfferingFilter>()
                .ForMember(dest => dest.ItemParentId, opt => opt.MapFrom(src => src.FolderId));
            
            CreateMap<RequestQueryResource, RequestQuery>();
            CreateMap<RequestFilterResource, RequestFilter>();

            CreateMap<RequestHistoryQueryResource, RequestHistoryQuery>();
            CreateMap<RequestHistoryFilterResource, RequestHistoryFilter>();

            // Models
            CreateMap<NewRequestResource, Request>();
            CreateMap<NewRequestHistoryResource, RequestHistory>();
            CreateMap<UpdateRequestResource, Request>();

            CreateMap<CustomQueryResource, CustomQuery>();
            CreateMap<CustomQueryColumnResource, CustomQueryColumn>();
            CreateMap<CustomQueryParameterResource, CustomQueryParameter>();

            CreateMap<NewFavoriteResource, Favorite>();

        }

        /// <summary>
        /// The match ignores case and covers every occurrence anywhere in the string; for example,
        /// "folderId desc" becomes "ItemParentId desc", and a longer name that contains FolderId is
        /// rewritten too.
        /// </summary>
        public static string ReplaceFolderId(string sort)
        {
            return sort.Replace("FolderId", "ItemParentId", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
