/*
 * Answers role and access questions for the current user. The offering checks default to every
 * group kind and count the developer role unless told otherwise. GetAuthorizedOfferingsAsync
 * filters a sequence rather than testing one offering.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Domain.Permission;

public interface IPermissionSvc
{
    bool IsAdministrator();
    bool IsDeveloper();

    Task<bool> IsOfferingAuthorizedAsync(Offering offering, OfferingGroupType groupType = OfferingGroupType.All,
        bool includeDeveloperRole = true);

    Task<IEnumerable<Offering>> GetAuthorizedOfferingsAsync(IEnumerable<Offering> offerings,
        OfferingGroupType groupType = OfferingGroupType.All, bool includeDeveloperRole = true);

    Task<bool> IsRequestAuthorizedAsync(Request request);
    Task<bool> IsOfferingApproverAuthorized(Offering offering);
    string GetUserName();
}
