using System;
using System.Xml.Serialization;

namespace Evmeto.AutomationPortal.Api.Licensing.Model;

/// <summary>
/// The signed licence document, as LicenseLoader reads it from its root element license.
/// </summary>
[XmlRoot("license")]
public class License
{
    [XmlElement("id")]
    public Guid Id { get; set; }

    [XmlElement("type")]
    public LicenseType Type { get; set; }

    [XmlElement("customer")]
    public string Customer { get; set; }

    [XmlElement("serviceName")]
    public string LicensedServiceName { get; set; }

    /// <summary>
    /// Number of users the licence allows.
    /// </summary>
    [XmlElement("quantity")]
    public int Quantity { get; set; }

    [XmlElement("expiration")]
    public DateTime Expiration { get; set; }
}
