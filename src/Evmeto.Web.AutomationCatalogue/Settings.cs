using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Evmeto.Web.AutomationCatalogue.Models;

namespace Evmeto.Web.AutomationCatalogue
{
    /// <summary>The portal settings, read from the Config table.</summary>
    public class Settings
    {
        private readonly Dictionary<string, string> _values;

        public Settings(ApplicationDbContext db)
        {
            if (db == null)
            {
                throw new ArgumentNullException(nameof(db));
            }
            _values = db.Configurations.ToList().GroupBy(c => c.ConfigKey).ToDictionary(g => g.Key, g => g.First().ConfigValue);
        }

        public string this[string key] => _values.TryGetValue(key, out var value) ? value : null;

        private bool Flag(string key) => bool.TryParse(this[key], out var value) && value;

        private int Number(string key, int fallback) => int.TryParse(this[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : fallback;

        public string UserGroup => this["AdUserGroup"];
        public string AdminGroup => this["AdAdminGroup"];
        public string DashboardUserGroup => this["AdDashboardUserGroup"];
        public string DevUserGroup => this["AdDevUserGroup"];
        public string PortalName => this["PortalName"];
        public string PortalDescription => this["PortalDescription"];
        public string SupportLink => this["SupportLink"];
        public string CurrencySymbol => this["CurrencySymbol"];
        public int DashboardRefreshInterval => Number("DashboardRefreshInterval", 60);
        public int QueryTimeout => Number("QueryTimeout", 30);
        public bool StayOnRequest => Flag("StayOnRequest");
        public bool EnableRejectReason => Flag("EnableRejectReason");
        public bool EnableWiki => Flag("EnableWiki");
        public string WikiName => this["WikiName"];
        public bool EnableThemes => Flag("EnableThemes");
        public string License => this["License"];
    }
}
