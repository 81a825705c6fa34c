using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Repository;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Service;

/// <summary>
/// Copies the fields of an update onto the request: a field left null is not changed, a new state
/// must exist and pass the validator, and a reason for a rejection is kept only when reject
/// reasons are enabled.
/// </summary>
public class UpdateRequestSetter
{
    private const string Rejected = "Rejected";

    private readonly IRequestRepository _requestRepository;
    private readonly UpdateRequestValidator _validator;
    private readonly bool _isRejectReasonEnabled;

    public UpdateRequestSetter(IRequestRepository requestRepository, UpdateRequestValidator validator, bool isRejectReasonEnabled)
    {
        _requestRepository = requestRepository;
        _validator = validator;
        _isRejectReasonEnabled = isRejectReasonEnabled;
    }

    /// <summary>
    /// Returns whether any field of the request changed.
    /// </summary>
    public async Task<bool> SetModifiedRequestFields(Request request, UpdateRequestResource requestResource)
    {
        var updated = false;

        if (requestResource.State != null && requestResource.State != request.State)
        {
            var state = (await _requestRepository.GetRequestState(requestResource.State)).Resource;
            await _validator.ValidateStateTransitionAsync(request, state.Value);
            request.State = state.Value;
            updated = true;
        }

        if (requestResource.StateReason != null && requestResource.StateReason != request.StateReason
            && (request.State != Rejected || _isRejectReasonEnabled))
        {
            request.StateReason = requestResource.StateReason;
            updated = true;
        }

        if (requestResource.Message != null && requestResource.Message != request.Message)
        {
            request.Message = requestResource.Message;
            updated = true;
        }

        if (requestResource.RunbookOwner != null && requestResource.RunbookOwner != request.RunbookOwner)
        {
            request.RunbookOwner = requestResource.RunbookOwner;
            updated = true;
        }

        if (updated)
        {
            request.Updated = DateTime.UtcNow;
        }

        return updated;
    }
}
