/*
 * Two list presentations, numbered explicitly as 0 and 1.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Model;

public enum ListType
{
    Radio = 0,
    Select = 1
}
