/*
 * Declares a synchronous license check that takes no input and returns nothing.
 */
namespace Evmeto.AutomationPortal.Api.Licensing;

public interface ILicenseSvc
{
    public void ValidateLicense();
}
