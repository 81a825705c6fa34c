/*
 * Lists the license kinds; Non_Production, the first member, is the default value zero.
 */
namespace Evmeto.AutomationPortal.Api.Licensing.Model;

public enum LicenseType
{
    Non_Production,
    Production,
    Evaluation,
    Solution,
    Secure
}
