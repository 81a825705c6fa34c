using System;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Repository;

namespace Evmeto.AutomationPortal.Api.Licensing;

/// <summary>
/// Checks the licence stored in the portal's Config table: its signature against the vendor's
/// public key, then its expiry. Any failure throws, which LicensingMiddleware turns into a 403.
/// </summary>
public class LicenseSvc : ILicenseSvc
{
    public const string LicenseConfigKey = "License";

    /// <summary>
    /// The vendor's RSA public key (XML form). It is not part of this source, so no licence can be
    /// verified by this build and every check is refused.
    /// </summary>
    private const string VendorPublicKey = "";

    private readonly IConfigRepository _configRepository;

    public LicenseSvc(IConfigRepository configRepository)
    {
        _configRepository = configRepository;
    }

    public void ValidateLicense()
    {
        string licenseXml;
        try
        {
            licenseXml = _configRepository.GetConfigValue<string>(LicenseConfigKey);
        }
        catch (AggregateException e) when (e.InnerException is ResourceNotFoundException)
        {
            throw new LicensingException("No licence is installed.");
        }

        if (string.IsNullOrWhiteSpace(licenseXml))
        {
            throw new LicensingException("No licence is installed.");
        }

        if (string.IsNullOrEmpty(VendorPublicKey))
        {
            throw new LicensingException("The licence can not be verified: this build holds no vendor public key.");
        }

        var license = new LicenseLoader(VendorPublicKey).GetLicenseFromXml(licenseXml)
            ?? throw new LicensingException("The licence is not a licence document.");

        if (license.Expiration < DateTime.UtcNow)
        {
            throw new LicensingException($"The licence expired on {license.Expiration:yyyy-MM-dd}.");
        }
    }
}
