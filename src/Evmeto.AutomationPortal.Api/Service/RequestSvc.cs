/*
 * Handles the API's request operations: listing, reading, creating, updating and deleting requests
 * and their history, using AutoMapper to convert between API resources and domain models. Every
 * public method checks its arguments and catches its own exceptions inside a try, and returns a
 * result resource that holds either the data or an error message. Creating a request loads the
 * offering and its service, turns the user's field input into validated XML, and then writes the
 * request, a "Created" history entry and its secure data inside one unit-of-work transaction.
 * Updates and soft deletes save the request and a history entry in a transaction, while a purge
 * removes the row with a single save. Request mappings receive the currency symbol and
 * reject-reason setting, read through ConfigCache, by way of MapConfig.
 */
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;
using Evmeto.AutomationPortal.Api.Domain.Query;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;
using AutoMapper;
using EnsureThat;

namespace Evmeto.AutomationPortal.Api.Service;

/// <summary>
/// Request service
/// </summary>
public class RequestSvc : IRequestSvc
{
    /// <summary>
    /// The permission service is used for the current user name, which is stamped on new requests
    /// and history entries, and it is also handed to the update validator.
    /// </summary>
    private readonly IPermissionSvc _permissionSvc;
    private readonly IRequestRepository _requestRepository;
    private readonly IOfferingRepository _offeringRepository;
    private readonly IServiceRepository _serviceRepository;
    private readonly IMapper _mapper;
    /// <summary>
    /// Every write path here calls CompleteAsync on this unit of work after changing a repository.
    /// The create, update and soft-delete paths also open a transaction on it, so their several
    /// CompleteAsync calls commit or roll back together.
    /// </summary>
    private readonly IUnitOfWork _unitOfWork;
    private readonly ILogger<RequestSvc> _logger;
    /// <summary>
    /// Wraps the config repository. The repository itself is not kept, so every config read in this
    /// class goes through GetConfigValue on this object.
    /// </summary>
    private readonly ConfigCache _configCache;

    /// <summary>
    /// Initializes a new instance of the <see cref="RequestSvc"/> class.
    /// </summary>
    /// <param name="permissionService">The permission service</param>
    /// <param name="requestRepository">The request repository</param>
    /// <param name="offeringRepository">The offering repository</param>
    /// <param name="serviceRepository">The service repository</param>
    /// <param name="configRepository">The config repository</param>
    /// <param name="mapper">The AutoMapper</param>
    /// <param name="unitOfWork">The unit of work</param>
    /// <param name="logger">The logger</param>
    public RequestSvc(
        IPermissionSvc permissionService,
        IRequestRepository requestRepository,
        IOfferingRepository offeringRepository,
        IServiceRepository serviceRepository,
        IConfigRepository configRepository,
        IMapper mapper,
        IUnitOfWork unitOfWork,
        ILogger<RequestSvc> logger)
    {
        // Every dependency is checked before any field is assigned, so a missing one fails when
        // the service is built rather than on the first call.
        EnsureArg.IsNotNull(permissionService, nameof(permissionService));
        EnsureArg.IsNotNull(requestRepository, nameof(requestRepository));
        EnsureArg.IsNotNull(offeringRepository, nameof(offeringRepository));
        EnsureArg.IsNotNull(serviceRepository, nameof(serviceRepository));
        EnsureArg.IsNotNull(configRepository, nameof(configRepository));
        EnsureArg.IsNotNull(mapper, nameof(mapper));
        EnsureArg.IsNotNull(unitOfWork, nameof(unitOfWork));
        EnsureArg.IsNotNull(logger, nameof(logger));

        _permissionSvc = permissionService;
        _requestRepository = requestRepository;
        _offeringRepository = offeringRepository;
        _serviceRepository = serviceRepository;
        _mapper = mapper;
        _unitOfWork = unitOfWork;
        _logger = logger;
        _configCache = new ConfigCache(configRepository);
    }

    /// <summary>Gets the requests.</summary>
    /// <param name="queryResource">The request query parameters</param>
    /// <returns>The requests</returns>
    public async Task<QueryResultResource<RequestResource>> GetRequestsAsync(RequestQueryResource queryResource)
    {
        // The argument checks also run inside the try, so a null query comes back as an error
        // result instead of a thrown exception.
        try
        {
            EnsureArg.IsNotNull(queryResource, nameof(queryResource));

            var query = _mapper.Map<RequestQuery>(queryResource);
            var result = await _requestRepository.GetRequestsAsync(query);
            // MapConfig fills the mapping context items, so the resource mapping can read the
            // currency symbol and the reject-reason flag.
            return _mapper.Map<QueryResultResource<RequestResource>>(result, opt => MapConfig(opt.Items));
        }
        catch (OrderByException ex)
        {
            _logger.LogError(ex, "Order by error.");
            // Order-by failures return the raw exception message, while the general catch below
            // wraps the message in the ListRequestError template.
            return new QueryResultResource<RequestResource>(ex.Message, ex.StackTrace);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new QueryResultResource<RequestResource>(ex);
        }
        catch (Exception ex)
        {
            // Catch order matters: this clause only receives exceptions that no handler above
            // matched.
            var message = string.Format(Resources.ListRequestError, ex.Message);
            _logger.LogError(ex, "GetRequestsAsync error.");
            return new QueryResultResource<RequestResource>(message, ex.StackTrace);
        }
    }

    /// <summary>Gets the request.</summary>
    /// <param name="requestId">The request id</param>
    /// <param name="queryResource">The request details query parameters</param>
    /// <returns>The request</returns>
    public async Task<ResultResource<RequestDetailsResource>> GetRequestAsync(int requestId, RequestDetailQueryResource queryResource)
    {
        try
        {
            // Only the id is checked. queryResource may be null, and the secure-data test below
            // treats null as false.
            EnsureArg.IsGt(requestId, 0, nameof(requestId));

            var result = await _requestRepository.GetRequestAsync(requestId);
            // Unlike creation, the fields are not filtered on Deleted here, so the output builder
            // receives every field of the offering, including deleted ones.
            var fields = result.Resource.Offering.Fields.ToList();
            
            var resourceResult = _mapper.Map<ResultResource<RequestDetailsResource>>(result, opt => MapConfig(opt.Items));
            // A timezone offset of 0 is used here, while creation passes the caller's offset. On
            // this path the serializer is only used for FromXml.
            var serializer = new RequestDataSerializer(fields, 0);
            // Secure values are attached only when SecureData is explicitly true. A null query, a
            // null flag or false all yield null.
            var requestSecureData = queryResource?.SecureData == true ? result.Resource.SecureData : null;
            // The mapped Data is replaced: the stored XML is decoded and rebuilt into field
            // values, and the secure data chosen above is passed along with it.
            resourceResult.Resource.Data = BuildRequestDataOutput(result.Resource.Data, requestSecureData, fields, serializer);

            return resourceResult;
        }
        catch (ResourceNotFoundException ex)
        {
            _logger.LogError(ex, "Resource not found.");
            return new ResultResource<RequestDetailsResource>(ex);
        }
        catch (ResourceForbiddenException ex)
        {
            _logger.LogError(ex, "Resource forbidden.");
            return new ResultResource<RequestDetailsResource>(ex);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new ResultResource<RequestDetailsResource>(ex);
        }
        catch (Exception ex)
        {
            var message = string.Format(Resources.GetRequestError, ex.Message);
            _logger.LogError(ex, "GetRequestAsync error.");
            return new ResultResource<RequestDetailsResource>(message, ex.StackTrace);
        }
    }

    /// <summary>Gets the request history.</summary>
    /// <param name="requestId">The request id</param>
    /// <param name="queryResource">The request history query parameters</param>
    /// <returns>The request history</returns>
    public async Task<QueryResultResource<RequestHistoryResource>> GetRequestHistoryAsync(int requestId, RequestHistoryQueryResource queryResource)
    {
        try
        {
            EnsureArg.IsGt(requestId, 0, nameof(requestId));
            EnsureArg.IsNotNull(queryResource, nameof(queryResource));

            var query = _mapper.Map<RequestHistoryQuery>(queryResource);
            var result = await _requestRepository.GetRequestHistoryAsync(requestId, query);
            // History results are mapped without MapConfig, so this path reads no config values.
            return _mapper.Map<QueryResultResource<RequestHistoryResource>>(result);
        }
        catch (OrderByException ex)
        {
            _logger.LogError(ex, "Order by error.");
            return new QueryResultResource<RequestHistoryResource>(ex.Message, ex.StackTrace);
        }
        catch (ResourceNotFoundException ex)
        {
            _logger.LogError(ex, "Resource not found.");
            return new QueryResultResource<RequestHistoryResource>(ex);
        }
        catch (ResourceForbiddenException ex)
        {
            _logger.LogError(ex, "Resource forbidden.");
            return new QueryResultResource<RequestHistoryResource>(ex);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new QueryResultResource<RequestHistoryResource>(ex);
        }
        catch (Exception ex)
        {
            var message = string.Format(Resources.ListRequestHistoryError, ex.Message);
            _logger.LogError(ex, "GetRequestHistoryAsync error.");
            return new QueryResultResource<RequestHistoryResource>(message, ex.StackTrace);
        }
    }

    /// <summary>Creates the request.</summary>
    /// <param name="requestResource">The new request</param>
    /// <returns>The created request</returns>
    public async Task<ResultResource<RequestDetailsResource>> CreateRequestAsync(NewRequestResource requestResource)
    {
        try
        {
            EnsureArg.IsNotNull(requestResource, nameof(requestResource));
            // OfferingId must be positive. Zero or a negative id is rejected before any repository
            // call.
            EnsureArg.IsGt(requestResource.OfferingId, 0, nameof(requestResource.OfferingId));

            var resultOffering = await _offeringRepository.GetOfferingAsync(requestResource.OfferingId);
            var offering = resultOffering.Resource;

            // A soft-deleted offering is reported as not found. The exception goes to the
            // ResourceNotFoundException handler below, and no request is created.
            if (offering.Deleted)
            {
                throw new ResourceNotFoundException(string.Format(Resources.OfferingIsDeleted, offering.Id));
            }

            // The service lookup task is started here but awaited only where its result is needed,
            // so it runs while the input data is built and validated.
            var resultService = _serviceRepository.GetServiceAsync(offering.ServiceId);
            // Only fields not marked deleted are used to build, validate and serialize the input,
            // and later to build its secure data.
            var offeringFields = offering.Fields.Where(f => !f.Deleted).ToList();
            var serializer = new RequestDataSerializer(offeringFields, requestResource.TimezoneOffset);

            // Validation failures throw here, before anything is written.
            var requestData = BuildRequestDataInput(requestResource, offeringFields, serializer);

            var service = (await resultService).Resource;
            var request = BuildRequest(service, offering, requestResource, requestData);

            // Writing starts only after the request is fully built, and the returned result
            // carries the reloaded request.
            var result = await AddRequestTransaction(requestResource, request, offeringFields);

            // The response data is rebuilt from the XML just produced rather than read back from
            // storage, and secure data is passed as null.
            var requestDataOutput = BuildRequestDataOutput(requestData, null, offeringFields, serializer);
            var resourceResult = _mapper.Map<ResultResource<RequestDetailsResource>>(result, opt => MapConfig(opt.Items));
            resourceResult.Resource.Data = requestDataOutput;
            return resourceResult;
        }
        catch (ResourceNotFoundException ex)
        {
            _logger.LogError(ex, "Resource not found.");
            return new ResultResource<RequestDetailsResource>(ex);
        }
        catch (ResourceForbiddenException ex)
        {
            _logger.LogError(ex, "Resource forbidden.");
            return new ResultResource<RequestDetailsResource>(ex);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new ResultResource<RequestDetailsResource>(ex);
        }
        catch (Exception ex)
        {
            var message = string.Format(Resources.CreateRequestError, ex.Message);
            _logger.LogError(ex, "CreateRequestAsync error.");
            return new ResultResource<RequestDetailsResource>(message, ex.StackTrace);
        }
    }

    /// <summary>Creates the request history.</summary>
    /// <param name="requestHistoryResource">The new request history</param>
    /// <returns>The created request history</returns>
    public async Task<ResultResource<RequestHistoryResource>> CreateRequestHistoryAsync(NewRequestHistoryResource requestHistoryResource)
    {
        try
        {
            EnsureArg.IsNotNull(requestHistoryResource, nameof(requestHistoryResource));
            // RequestId must be positive. Action is checked later in AddRequestHistoryAsync, where
            // a null or empty value throws and is reported as a CreateRequestHistoryError result.
            EnsureArg.IsGt(requestHistoryResource.RequestId, 0, nameof(requestHistoryResource.RequestId));

            // Check if the request exists and retrieve it
            var result = await _requestRepository.GetRequestAsync(requestHistoryResource.RequestId);
            var request = result.Resource;

            // Create the request history
            var newRequestHistory = await AddRequestHistoryAsync(request.Id, requestHistoryResource.Action);
            // This history entry is saved by its own CompleteAsync, outside any transaction.
            return _mapper.Map<ResultResource<RequestHistoryResource>>(newRequestHistory);
        }
        catch (ResourceNotFoundException ex)
        {
            _logger.LogError(ex, "Resource not found.");
            return new ResultResource<RequestHistoryResource>(ex);
        }
        catch (ResourceForbiddenException ex)
        {
            _logger.LogError(ex, "Resource forbidden.");
            return new ResultResource<RequestHistoryResource>(ex);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new ResultResource<RequestHistoryResource>(ex);
        }
        catch (Exception ex)
        {
            var message = string.Format(Resources.CreateRequestHistoryError, ex.Message);
            _logger.LogError(ex, "CreateRequestHistoryAsync error.");
            return new ResultResource<RequestHistoryResource>(message, ex.StackTrace);
        }
    }

    /// <summary>
    /// Builds request data from the raw input using the caller's timezone offset, validates it
    /// against the offering's fields, and then serializes it. Because of this order, data that
    /// fails validation is never serialized.
    /// </summary>
    private static string BuildRequestDataInput(NewRequestResource requestResource, IList<Field> offeringFields, RequestDataSerializer serializer)
    {
        // Get the user input data
        var requestDataBuilder = new RequestInputDataBuilder(offeringFields, requestResource.TimezoneOffset);
        var requestData = requestDataBuilder.BuildRequestData(requestResource.Data);

        // Validate the user input data against the service offering parameters
        var dataValidator = new RequestDataValidator(offeringFields);
        dataValidator.Validate(requestData);

        // Convert requestData to XML string
        return serializer.ToXml(requestData);
    }

    /// <summary>
    /// The reverse of BuildRequestDataInput: parses the stored XML with the serializer and builds
    /// the response field values. requestSecureData may be null when secure values are not wanted.
    /// </summary>
    private static IList<FieldValueResource> BuildRequestDataOutput(string requestDataXml, List<SecureRequestData> requestSecureData, IList<Field> offeringFields, RequestDataSerializer serializer)
    {
        var requestDataBuilder = new RequestOutputDataBuilder(offeringFields);            
        var requestData = serializer.FromXml(requestDataXml);
        return requestDataBuilder.BuildFieldData(requestData, requestSecureData);
    }

    /// <summary>
    /// Runs the three inserts for a new request as one transaction. The history and secure-data
    /// steps need the new request's Id, so the request is saved first.
    /// </summary>
    private async Task<Result<Request>> AddRequestTransaction(NewRequestResource requestResource, Request request, IList<Field> offeringFields)
    {
        var transaction = await _unitOfWork.BeginTransactionAsync();
        try
        {
            var newRequest = await AddRequestAsync(request);
            var newRequestId = newRequest.Resource.Id;
            // "Created" is the history action recorded for every new request.
            await AddRequestHistoryAsync(newRequestId, "Created");
            await AddRequestSecureDataAsync(newRequestId, requestResource, offeringFields);
            // Each step has already called CompleteAsync, but nothing is committed until all three
            // succeed.
            await transaction.CommitAsync();
            return newRequest;
        }
        catch (Exception)
        {
            // A rollback failure is only logged, so the exception that caused the rollback is the
            // one rethrown.
            try
            {
                await transaction.RollbackAsync();
            }
            catch (Exception rbEx)
            {
                _logger.LogError(rbEx, "AddRequestTransaction transaction rollback error.");
            }
                
            // throw; keeps the original stack trace. The public caller's catch then turns the
            // exception into an error result.
            throw;
        }
        finally
        {
            // DisposeAsync runs whether the transaction committed, was rolled back, or failed to
            // roll back.
            if (transaction is not null)
            {
                await transaction.DisposeAsync();
            }
        }
    }
        
    private async Task<Result<Request>> AddRequestAsync(Request request)
    {
        var newRequest = await _requestRepository.AddAsync(request);
        // The save must happen before ReloadAsync and before the caller reads Resource.Id.
        await _unitOfWork.CompleteAsync();
        await _requestRepository.ReloadAsync(newRequest.Resource);
        return newRequest;
    }

    private async Task<Result<RequestHistory>> AddRequestHistoryAsync(int requestId, string action)
    {
        // A history entry needs a positive request id and a non-empty action, and EnsureArg throws
        // if either is missing.
        EnsureArg.IsGt(requestId, 0, nameof(requestId));
        EnsureArg.IsNotNullOrEmpty(action, nameof(action));

        // The timestamp is UTC, and the user is whoever the permission service reports for the
        // current call.
        var today = DateTime.UtcNow;

        var newRequestHistory = new RequestHistory
        {
            Created = today,
            RequestId = requestId,
            User = _permissionSvc.GetUserName(),
            Action = action
        };

        var result = await _requestRepository.AddHistoryAsync(newRequestHistory);
        // The entry is saved at once. Inside a transaction it still depends on the later commit.
        await _unitOfWork.CompleteAsync();

        return result;
    }

    /// <summary>
    /// Builds the secure entries again from the raw input, tags each with the new request id, adds
    /// them one by one, and then saves once. CompleteAsync still runs when the list is empty.
    /// </summary>
    private async Task AddRequestSecureDataAsync(int requestId, NewRequestResource requestResource, IList<Field> offeringFields)
    {
        EnsureArg.IsGt(requestId, 0, nameof(requestId));

        var requestDataBuilder = new RequestInputDataBuilder(offeringFields, requestResource.TimezoneOffset);
        var requestSecureData = requestDataBuilder.BuildSecureRequestData(requestResource.Data, requestId);

        foreach (var data in requestSecureData)
        {
            await _requestRepository.AddSecureRequestDataAsync(data);
        }

        await _unitOfWork.CompleteAsync();
    }

    /// <summary>
    /// Starts from the AutoMapper copy of the input and then overwrites the server-set fields, so
    /// whatever the mapping put in them is replaced.
    /// </summary>
    private Request BuildRequest(Domain.Model.Service service, Offering offering, NewRequestResource requestResource, string requestData)
    {
        var now = DateTime.UtcNow;

        var request = _mapper.Map<Request>(requestResource);

        // Created and Updated share one timestamp, so a new request starts with both equal.
        request.Created = now;
        request.CostSaved = offering.CostSaved;
        request.Deleted = false;

        // Example: if the offering requires an external id and ExternalId is "   ", a
        // FieldValueException is thrown. CreateRequestAsync reports it through its general
        // CreateRequestError catch.
        if (offering.RequiresExternalId && string.IsNullOrWhiteSpace(request.ExternalId))
        {
            throw new FieldValueException(Resources.ExternalIdRequired);
        }

        // When the offering does not need an external id, any id the caller sent is set to null.
        request.ExternalId = offering.RequiresExternalId
            ? request.ExternalId
            : null;
        request.OfferingName = offering.Name;
        request.RequestedBy = _permissionSvc.GetUserName();
        request.Data = requestData;
        request.ServiceId = service.Id;
        request.ServiceName = service.Name;
        // Offerings that need approval start in "Pending Approval" and all others in "New". The
        // state lookup is waited on through .Result, which blocks this method until it finishes.
        request.RequestState = offering.RequiresApproval
            ? _requestRepository.GetRequestState("Pending Approval").Result.Resource
            : _requestRepository.GetRequestState("New").Result.Resource;
        request.Tag = offering.Tag;
        request.TimeSaved = offering.TimeSaved;
        request.Updated = now;

        return request;
    }

    /// <summary>Updates the request.</summary>
    /// <param name="requestId">The request id</param>
    /// <param name="requestResource">The request to update</param>
    /// <returns>The request</returns>
    public async Task<ResultResource<RequestResource>> UpdateRequestAsync(int requestId, UpdateRequestResource requestResource)
    {
        try
        {
            EnsureArg.IsGt(requestId, 0, nameof(requestId));
            EnsureArg.IsNotNull(requestResource, nameof(requestResource));

            var result = await _requestRepository.GetRequestAsync(requestId);
            var request = result.Resource;
            // The validator works with the permission service. The setter applies the requested
            // changes and reports whether anything was modified.
            var validator = new UpdateRequestValidator(_permissionSvc);
            // IsRejectReasonEnabled is read once here and passed as a value, so the setter uses
            // the config as it stands at this moment.
            var requestSetter = new UpdateRequestSetter(_requestRepository, validator, IsRejectReasonEnabled);

            var updated = await requestSetter.SetModifiedRequestFields(request, requestResource);

            // When nothing changed, nothing is written and no history entry is added; the loaded
            // request is returned as it is.
            if (updated)
            {
                var updatedRequest = await UpdateRequestTransaction(request);
                return _mapper.Map<ResultResource<RequestResource>>(new Result<Request>(updatedRequest), opt => MapConfig(opt.Items));
            }
            else
            {
                return _mapper.Map<ResultResource<RequestResource>>(new Result<Request>(request), opt => MapConfig(opt.Items));
            }
        }
        catch (ResourceNotFoundException ex)
        {
            _logger.LogError(ex, "Resource not found.");
            return new ResultResource<RequestResource>(ex);
        }
        catch (ResourceForbiddenException ex)
        {
            _logger.LogError(ex, "Resource forbidden.");
            return new ResultResource<RequestResource>(ex);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new ResultResource<RequestResource>(ex);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "UpdateRequestAsync error.");
            var message = string.Format(Resources.UpdateRequestError, ex.Message);
            return new ResultResource<RequestResource>(message, ex.StackTrace);
        }
    }

    /// <summary>
    /// Saves a request that has already been modified, plus one history entry, in a transaction. If
    /// historyAction is null, the request's State becomes the history action, while soft delete
    /// passes "Deleted".
    /// </summary>
    private async Task<Request> UpdateRequestTransaction(Request request, string historyAction = null)
    {
        var transaction = await _unitOfWork.BeginTransactionAsync();

        try
        {
            var updatedRequest = await UpdateRequestAsync(request);
            await AddRequestHistoryAsync(request.Id, historyAction ?? request.State);
            await transaction.CommitAsync();
            return updatedRequest;
        }
        catch (Exception)
        {
            try
            {
                await transaction.RollbackAsync();
            }
            catch (Exception rbEx)
            {
                _logger.LogError(rbEx, "UpdateRequestTransaction transaction rollback error.");
            }
                
            throw;
        }
        finally
        {
            if (transaction is not null)
            {
                await transaction.DisposeAsync();
            }
        }
    }
        
    /// <summary>
    /// This private overload is used by the update transaction. It marks the entity updated, saves,
    /// reloads, and returns the entity the repository handed back.
    /// </summary>
    private async Task<Request> UpdateRequestAsync(Request request)
    {
        var updatedRequest = _requestRepository.Update(request);
        await _unitOfWork.CompleteAsync();
        await _requestRepository.ReloadAsync(updatedRequest);
        return updatedRequest;
    }

    /// <summary>Deletes the request.</summary>
    /// <param name="requestId">The request id</param>
    /// <param name="deleteResource">The delete parameters</param>
    /// <returns>The deleted request id</returns>
    public async Task<DeleteResultResource> DeleteRequestAsync(int requestId, DeleteResource deleteResource)
    {
        try
        {
            EnsureArg.IsGt(requestId, 0, nameof(requestId));
            EnsureArg.IsNotNull(deleteResource, nameof(deleteResource));

            var result = await _requestRepository.GetRequestAsync(requestId);
            var request = result.Resource;

            // Purge removes the row with a single save, with no transaction and no history entry.
            // A soft delete keeps the row, flags it Deleted, and records a "Deleted" history
            // entry.
            if (deleteResource.Purge)
            {
                await RemoveRequestAsync(request);
            }
            else
            {
                request.Deleted = true;
                request.Updated = DateTime.UtcNow;
                await UpdateRequestTransaction(request, "Deleted");
            }

            // Both paths return the id that was passed in.
            return new DeleteResultResource { Id = requestId };
        }
        catch (ResourceNotFoundException ex)
        {
            _logger.LogError(ex, "Resource not found.");
            return new DeleteResultResource(ex);
        }
        catch (ResourceForbiddenException ex)
        {
            _logger.LogError(ex, "Resource forbidden.");
            return new DeleteResultResource(ex);
        }
        catch (TokenExpiredException ex)
        {
            _logger.LogError(ex, "Token expired.");
            return new DeleteResultResource(ex);
        }
        catch (Exception ex)
        {
            var message = string.Format(Resources.DeleteRequestError, ex.Message);
            _logger.LogError(ex, "DeleteRequestAsync error.");
            return new DeleteResultResource(message, ex.StackTrace);
        }
    }
        
    private async Task RemoveRequestAsync(Request existingRequest)
    {
        _requestRepository.Remove(existingRequest);
        await _unitOfWork.CompleteAsync();
    }

    /// <summary>
    /// Passed as a mapping option so the mapping can read these keys from the context items. Both
    /// values are read again through _configCache on every call.
    /// </summary>
    private void MapConfig(IDictionary<string, object> items)
    {
        items["CurrencySymbol"] = _configCache.GetConfigValue<string>("CurrencySymbol");
        items["CanSetRejectReason"] = IsRejectReasonEnabled;
    }

    /// <summary>
    /// Read again through _configCache on every access rather than stored in a field.
    /// </summary>
    private bool IsRejectReasonEnabled => _configCache.GetConfigValue<bool>("EnableRejectReason");
}
