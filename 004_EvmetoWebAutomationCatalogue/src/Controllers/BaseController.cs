using System;
using System.Linq;
using System.Net;
using System.Web.Mvc;
using Evmeto.AutomationPortal.Api.Licensing;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>
    /// Base of the portal's controllers: the user's claims, the licence check, the portal settings the
    /// layout and views read, and the JSON error answer.
    /// </summary>
    public abstract class BaseController : Controller
    {
        /// <summary>
        /// The vendor's RSA public key (XML form) that licences are signed with. It is not part of this
        /// source, so no licence can be verified by this build and every check is refused.
        /// </summary>
        private const string VendorPublicKey = "";

        private Settings _portalSettings;

        protected BaseController(IAuthorizationHelper authorizationHelper)
        {
            AuthorizationHelper = authorizationHelper ?? throw new ArgumentNullException(nameof(authorizationHelper));
        }

        protected IAuthorizationHelper AuthorizationHelper { get; }

        /// <summary>The portal settings, read from the database on first use.</summary>
        protected Settings PortalSettings
        {
            get
            {
                if (_portalSettings == null)
                {
                    using (var db = new ApplicationDbContext())
                    {
                        _portalSettings = new Settings(db);
                    }
                }
                return _portalSettings;
            }
        }

        /// <summary>
        /// Checks the portal's licence: signed by the vendor, not expired and, unless ignoreQuota, not
        /// used by more users than it allows. Throws LicenseException when it fails.
        /// </summary>
        protected void ValidateLicense(IUserClaim claims, bool ignoreQuota)
        {
            var licenseXml = PortalSettings.License;
            if (string.IsNullOrWhiteSpace(licenseXml))
            {
                throw new LicenseException("No licence is installed.");
            }
            if (string.IsNullOrEmpty(VendorPublicKey))
            {
                throw new LicenseException("The licence can not be verified: this build holds no vendor public key.");
            }

            AutomationPortal.Api.Licensing.Model.License license;
            try
            {
                license = new LicenseLoader(VendorPublicKey).GetLicenseFromXml(licenseXml);
            }
            catch (Exception e)
            {
                throw new LicenseException(e.Message, e);
            }
            if (license == null)
            {
                throw new LicenseException("The licence is not a licence document.");
            }
            if (license.Expiration < DateTime.UtcNow)
            {
                throw new LicenseException($"The licence expired on {license.Expiration:yyyy-MM-dd}.");
            }
            if (!ignoreQuota && license.Quantity > 0)
            {
                using (var db = new ApplicationDbContext())
                {
                    var user = claims?.GetUserId();
                    var users = db.Requests.Select(r => r.RequestedBy).Distinct().ToList();
                    if (users.Count > license.Quantity || (!users.Contains(user) && users.Count >= license.Quantity))
                    {
                        throw new LicenseException($"The licence allows {license.Quantity} users.");
                    }
                }
            }
        }

        /// <summary>Puts the portal settings the layout and the views read into the ViewBag.</summary>
        protected void SetPortalSettings(IUserClaim claims)
        {
            var settings = PortalSettings;
            ViewBag.PortalName = settings.PortalName;
            ViewBag.PortalDescription = settings.PortalDescription;
            ViewBag.PortalLogoPath = Url?.Action("Index", "File", new { id = 0 });
            ViewBag.SupportLink = settings.SupportLink;
            ViewBag.CurrencySymbol = settings.CurrencySymbol;
            ViewBag.DashboardRefreshInterval = settings.DashboardRefreshInterval;
            ViewBag.EnableWiki = settings.EnableWiki;
            ViewBag.WikiName = settings.WikiName;
            ViewBag.EnableThemes = settings.EnableThemes;
            ViewBag.InAzure = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["Evmeto:Portal:AzureInstall"], System.Globalization.CultureInfo.InvariantCulture);
            ViewBag.IsAdmin = claims?.IsAdmin() ?? false;
            ViewBag.IsDevAuthorized = claims?.IsDevAuthorized() ?? false;
            ViewBag.IsDashboardAuthorized = claims?.IsDashboardAuthorized() ?? false;
            ViewBag.UserName = claims?.GetUserId();
        }

        /// <summary>A JSON error answer with the given status, naming the action that refused.</summary>
        protected JsonResult GetError(HttpStatusCode statusCode, string action)
        {
            Response.StatusCode = (int)statusCode;
            Response.TrySkipIisCustomErrors = true;
            return Json(new { errorMessage = $"{action}: {statusCode}" }, JsonRequestBehavior.AllowGet);
        }
    }
}
