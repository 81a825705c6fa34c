/*
 * Marks whether an Offering row is an offering or a folder.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Model;

public enum OfferingType
{
    Offering = 0,
    Folder = 1
}
