/*
 * These are flag values; All is AdSecurityGroup | AdTeamGroup, which is 3.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Model;

[Flags]
public enum OfferingGroupType
{
    AdApprovalGroup = 0,
    AdSecurityGroup = 1,
    AdTeamGroup = 2,
    All = AdSecurityGroup | AdTeamGroup
}
