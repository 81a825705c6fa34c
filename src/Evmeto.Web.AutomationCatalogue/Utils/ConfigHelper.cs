/*
 * Exposes settings read once from the application's configuration when the class is first used.
 * Each property is a static value that stays fixed afterwards.
 */
using System.Configuration;

namespace Evmeto.Web.AutomationCatalogue.Utils
{
    public static class ConfigHelper
    {
        public static string ClientId { get; } = ConfigurationManager.AppSettings["AzureAd:ClientId"];

        public static string ClientSecret { get; } = ConfigurationManager.AppSettings["AzureAd:ClientSecret"];

        public static string AadInstance { get; } = ConfigurationManager.AppSettings["AzureAd:Instance"];

        public static string TenantId { get; } = ConfigurationManager.AppSettings["AzureAd:TenantId"];

        public static string RedirectUri { get; } = ConfigurationManager.AppSettings["Evmeto:Portal:RedirectUri"];

        /// <summary>
        /// Plain string joining: an Instance ending in a slash, followed by TenantId, gives the
        /// tenant's authority address. Without the slash the two run together.
        /// </summary>
        public static string Authority { get; } = AadInstance + TenantId;

        /// <summary>Microsoft Graph's address; Graph:BaseUrl, where set, points elsewhere.</summary>
        public static string GraphBaseUrl { get; } = ConfigurationManager.AppSettings["Graph:BaseUrl"] ?? "https://graph.microsoft.com/v1.0";

        /// <summary>
        /// A missing PortalConnection entry makes this line throw during type initialization, after
        /// which every ConfigHelper member fails.
        /// </summary>
        public static string ConnectionString { get; } = ConfigurationManager.ConnectionStrings["PortalConnection"].ConnectionString;
    }
}
