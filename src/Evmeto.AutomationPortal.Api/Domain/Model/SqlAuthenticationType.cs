/*
 * Selects SQL login or Windows login, explicitly numbered 0 and 1.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Model;

public enum SqlAuthenticationType
{
    SqlAuthentication = 0,
    WindowsAuthentication = 1
}
