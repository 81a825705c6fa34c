using System.Globalization;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Domain.Permission;

namespace Evmeto.AutomationPortal.Api.Service;

/// <summary>
/// Decides whether the signed-in user may move a request to another state: a request pending
/// approval can only be approved or rejected, and only by an administrator or an approver of its
/// offering; no request can be moved back to an initial state.
/// </summary>
public class UpdateRequestValidator
{
    private const string PendingApproval = "Pending Approval";

    private static readonly string[] InitialStates = { "New", PendingApproval };
    private static readonly string[] ApprovalStates = { "Approved", "Rejected" };

    private readonly IPermissionSvc _permissionSvc;

    public UpdateRequestValidator(IPermissionSvc permissionSvc)
    {
        _permissionSvc = permissionSvc;
    }

    public async Task ValidateStateTransitionAsync(Request request, string newState)
    {
        if (InitialStates.Contains(newState))
        {
            throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.StateNotPermitted, newState));
        }

        var isApproval = ApprovalStates.Contains(newState);
        if (request.State == PendingApproval && !isApproval)
        {
            throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.StateNotPermittedWithReason, newState, "The request is pending approval"));
        }

        if (isApproval && request.State != PendingApproval)
        {
            throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.StateNotPermittedWithReason, newState, "The request is not pending approval"));
        }

        if (isApproval && !_permissionSvc.IsAdministrator() && !await _permissionSvc.IsOfferingApproverAuthorized(request.Offering))
        {
            throw new ResourceForbiddenException(string.Format(CultureInfo.InvariantCulture, Resources.StateNotPermittedWithReason, newState, "Only an approver of the offering can approve or reject it"));
        }
    }
}
