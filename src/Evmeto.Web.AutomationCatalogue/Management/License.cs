using System;
using System.Collections.Generic;

namespace Evmeto.Management.Data
{
    /// <summary>
    /// The portal's licence as the admin Settings page shows it: what the signed licence grants and
    /// whether it is valid.
    /// </summary>
    public class License
    {
        public string Description { get; set; }

        public bool LicenseIsValid { get; set; }

        public string LicensedServiceName { get; set; }

        public LicenseVersion LicenseVersion { get; set; } = new LicenseVersion();

        public int Total { get; set; }

        public int MaxUsers { get; set; }

        public DateTime? ExpiryDate { get; set; }

        public DateTime? MaintenanceEndDate { get; set; }

        public Company Company { get; set; } = new Company();

        public IList<Note> Notes { get; set; } = new List<Note>();

        public ServerList RunbookServerList { get; set; } = new ServerList();
    }

    public class LicenseVersion
    {
        public DateTime LicenseDate { get; set; }

        public IList<ServiceMapping> Services { get; set; } = new List<ServiceMapping>();
    }

    public class ServiceMapping
    {
        public string Name { get; set; }

        public string LicenceType { get; set; }

        public ProviderMapping ProviderMapping { get; set; } = new ProviderMapping();
    }

    public class ProviderMapping
    {
        public string SubscriptionId { get; set; }
    }

    public class Company
    {
        public string Name { get; set; }

        public string ContactName { get; set; }
    }

    public class Note
    {
        public DateTime Date { get; set; }

        public string Text { get; set; }
    }

    public class ServerList
    {
        public IList<string> Servers { get; set; } = new List<string>();
    }
}
