/*
 * Sort direction, with Ascending as the zero default.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Repository;

public enum SortOrder
{
    Ascending = 0,
    Descending = 1
}
