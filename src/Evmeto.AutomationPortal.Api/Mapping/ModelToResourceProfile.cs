/*
 * Converts domain models into the API's resource types with AutoMapper, and works out per request
 * whether the current user may approve it. Several maps read values from the mapping context's
 * Items dictionary under the keys StayOnRequest, CanSetRejectReason and CurrencySymbol, so callers
 * must pass these through the mapping options when mapping those types. The wrapper maps at the
 * end reuse the element maps above them to convert the items they contain.
 * CanApproveRequestResovler is built through AutoMapper's service constructor, which has to be
 * able to supply an IPermissionSvc.
 */
using AutoMapper;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.Extensions.Options;

namespace Evmeto.AutomationPortal.Api.Mapping
{
    using Service = Evmeto.AutomationPortal.Api.Domain.Model.Service;

    /// <summary>
    /// Model/Resource mapping profile
    /// </summary>
    public class ModelToResourceProfile : Profile
    {
        /// <summary>
        /// Creates a new instance of <see cref="ModelToResourceProfile"/> for Model to Resource mapping
        /// </summary>
        public ModelToResourceProfile()
        {
            CreateMap<Service, ServiceResource>();

            // AutoMapper matches members by name, so each Offering map has to rename ItemParentId
            // to FolderId explicitly or FolderId would stay unset.
            CreateMap<Offering, OfferingResource>()
                    .ForMember(
                        dest => dest.FolderId, 
                        opt => opt.MapFrom(src => src.ItemParentId));

            CreateMap<Offering, OfferingOrFolderResource>()
                    .ForMember(
                        dest => dest.FolderId, 
                        opt => opt.MapFrom(src => src.ItemParentId));

            // StayOnRequest is not part of the Offering model; it comes from the context item of
            // that name, so every mapping to this type needs that key.
            CreateMap<Offering, OfferingDetailsResource>()
                    .ForMember(
                        dest => dest.FolderId, 
                        opt => opt.MapFrom(src => src.ItemParentId))
                    .ForMember(
                        dest => dest.StayOnRequest, 
                        opt => opt.MapFrom((_, _, _, ctx) => ctx.Items["StayOnRequest"]));

            // Offering is also mapped to FolderResource and OfferingOrFolderResource, so folders
            // and offerings share one model type and the caller's chosen target decides the shape.
            CreateMap<Offering, FolderResource>()
                    .ForMember(
                        dest => dest.FolderId, 
                        opt => opt.MapFrom(src => src.ItemParentId));

            // CanApprove is worked out for each request by the resolver. CanSetRejectReason and
            // CurrencySymbol come from context items, so they are the same for every request in
            // one Map call. RequiresApproval is flattened from the request's Offering.
            CreateMap<Request, RequestResource>()
                    .ForMember(
                        dest => dest.CanApprove,
                        opt => opt.MapFrom<CanApproveRequestResovler>())
                    .ForMember(
                        dest => dest.CanSetRejectReason,
                        opt => opt.MapFrom((_, _, _, ctx) => ctx.Items["CanSetRejectReason"]))
                    .ForMember(
                        dest => dest.CurrencySymbol,
                        opt => opt.MapFrom((_, _, _, ctx) => ctx.Items["CurrencySymbol"]))
                    .ForMember(
                        dest => dest.RequiresApproval,
                        opt => opt.MapFrom(src => src.Offering.RequiresApproval)
                    );

            // Data is ignored, so it keeps its default value after mapping. The other members
            // follow the same rules as the RequestResource map.
            CreateMap<Request, RequestDetailsResource>()
                    .ForMember(
                        dest => dest.CanApprove,
                        opt => opt.MapFrom<CanApproveRequestResovler>())
                    .ForMember(
                        dest => dest.CanSetRejectReason,
                        opt => opt.MapFrom((_, _, _, ctx) => ctx.Items["CanSetRejectReason"]))
                    .ForMember(
                        dest => dest.CurrencySymbol,
                        opt => opt.MapFrom((_, _, _, ctx) => ctx.Items["CurrencySymbol"]))
                    .ForMember(
                        dest => dest.RequiresApproval,
                        opt => opt.MapFrom(src => src.Offering.RequiresApproval)
                    )
                    .ForMember(
                        dest => dest.Data,
                        opt => opt.Ignore()
                    );

            CreateMap<Field, FieldResource>();
            CreateMap<ListValue, ListValueResource>();
            CreateMap<Domain.Model.Query, DataQueryResource>();
            CreateMap<FieldParameter, FieldParameterResource>();
            CreateMap<QueryParameter, QueryParameterResource>();
            CreateMap<QueryOutput, QueryOutputResource>();
            CreateMap<OfferingMarkdown, OfferingMarkdownResource>();
            CreateMap<RequestHistory, RequestHistoryResource>();
            CreateMap<CustomQueryColumn, CustomQueryColumnResource>();
            CreateMap<Favorite, FavoriteResource>();

            // Each wrapper map converts its contained items through the element maps above, so an
            // element type with no map of its own fails when the configuration is validated or
            // first used.
            CreateMap<QueryResult<Service>, QueryResultResource<ServiceResource>>();
            CreateMap<QueryResult<Offering>, QueryResultResource<OfferingResource>>();
            CreateMap<QueryResult<Offering>, QueryResultResource<OfferingOrFolderResource>>();
            CreateMap<QueryResult<Offering>, QueryResultResource<FolderResource>>();
            CreateMap<QueryResult<Request>, QueryResultResource<RequestResource>>();
            CreateMap<QueryResult<Field>, QueryResultResource<FieldResource>>();
            CreateMap<QueryResult<RequestHistory>, QueryResultResource<RequestHistoryResource>>();
            CreateMap<CustomQueryResult<CustomQueryColumn>, CustomQueryResultResource<CustomQueryColumnResource>>();


            // Result<Request> to ResultResource<RequestDetailsResource> runs the request details
            // map, so the same context items are needed here as when mapping a request on its own.
            CreateMap<Result<Service>, ResultResource<ServiceResource>>();
            CreateMap<Result<Offering>, ResultResource<OfferingDetailsResource>>();
            CreateMap<Result<Offering>, ResultResource<FolderResource>>();
            CreateMap<Result<Request>, ResultResource<RequestResource>>();
            CreateMap<Result<Request>, ResultResource<RequestDetailsResource>>();
            CreateMap<Result<RequestHistory>, ResultResource<RequestHistoryResource>>();
            CreateMap<Result<Field>, ResultResource<FieldResource>>();
            CreateMap<Result<OfferingMarkdown>, ResultResource<OfferingMarkdownResource>>();
            CreateMap<Result<Favorite>, ResultResource<FavoriteResource>>();
        }
    }

    /// <inheritdoc />
    public class CanApproveRequestResovler : IValueResolver<Request, object, bool>
    {
        /// <summary>
        /// Answers the administrator and offering-approver checks used in Resolve.
        /// </summary>
        private readonly IPermissionSvc _permissionService;

        /// <summary>
        /// Creates a new instance of <see cref="CanApproveRequestResovler"/>
        /// </summary>
        /// <param name="permissionService"></param>
        public CanApproveRequestResovler(IPermissionSvc permissionService)
        {
            Ensure.That(permissionService).IsNotNull();
            _permissionService = permissionService;
        }

        /// <summary>
        /// Resolves whether the current user can approve the <see cref="Request"/>
        /// </summary>
        /// <value>True if the request requires approval and the user may approve it</value>
        public bool Resolve(Request source, object destination, bool destMember, ResolutionContext context)
        {
            // Both checks throw an ArgumentNullException, so the request must arrive with its
            // Offering loaded before it is mapped.
            Ensure.That(source).IsNotNull();
            Ensure.That(source.Offering).IsNotNull();

            // If approval is not needed, the result is false even for an administrator, and the
            // permission service is not called.
            if (!source.Offering.RequiresApproval)
            {
                return false;
            }

            // Because of the short-circuit, an administrator is never checked against the
            // offering. For other users the asynchronous check is read through Result, which
            // blocks until that task completes.
            return _permissionService.IsAdministrator()
                || _permissionService.IsOfferingApproverAuthorized(source.Offering).Result;
        }
    }
}
