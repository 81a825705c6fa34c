using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net;
using System.Web.Mvc;
using Evmeto.AutomationPortal.Api.Licensing;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;
using PagedList;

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
        /// used by more users than it allows. Throws LicenseException when it fails; returns the licence when it passes.
        /// </summary>
        protected AutomationPortal.Api.Licensing.Model.License ValidateLicense(IUserClaim claims, bool ignoreQuota)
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
            return license;
        }

        /// <summary>Puts the portal settings the layout and the views read into the ViewBag.</summary>
        protected void SetPortalSettings(IUserClaim claims)
        {
            var settings = PortalSettings;
            ViewBag.PortalName = settings.PortalName;
            ViewBag.PortalDescription = settings.PortalDescription;
            // The File id of the newest uploaded logo, or 0 for the built-in one.
            using (var db = new ApplicationDbContext())
            {
                ViewBag.PortalLogoPath = db.Files.Where(f => f.Type == FileType.Logo).OrderByDescending(f => f.Created).Select(f => f.ID).FirstOrDefault();
            }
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

        /// <summary>
        /// Whether the user may see an offering: administrators and developers see all; others through its
        /// user, team or approval groups. A folder is seen when one of its live offerings is.
        /// </summary>
        protected static bool CanSee(IUserClaim claims, Offering offering)
        {
            if (claims.IsAdmin() || claims.IsDevAuthorized())
            {
                return true;
            }
            if (offering.OfferingType == OfferingType.Folder)
            {
                return offering.Items != null && offering.Items.Any(item => !item.Deleted && item.Active && CanSee(claims, item));
            }
            return (offering.AdSecurityGroup != null && claims.IsOfferingUserAuthorized(offering))
                || claims.IsOfferingTeamAuthorized(offering)
                || (offering.AdApprovalGroup != null && claims.IsOfferingApprover(offering));
        }

        /// <summary>Whether the user may see a wiki item: administrators see all, others through its groups.</summary>
        protected static bool CanSee(IUserClaim claims, WikiItem wikiItem) =>
            claims.IsAdmin() || (wikiItem.AdSecurityGroup != null && claims.IsWikiItemAuthorized(wikiItem));

        /// <summary>
        /// Orders by the property a sort such as "Name", "name desc" or "Name_desc" names, when T has it;
        /// otherwise by the fallback property.
        /// </summary>
        protected static IOrderedEnumerable<T> Sort<T>(IEnumerable<T> source, string sort, string fallback)
        {
            var parts = (sort ?? "").Replace("_", " ").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var property = typeof(T).GetProperty(parts.FirstOrDefault() ?? fallback, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase)
                ?? typeof(T).GetProperty(fallback);
            var descending = parts.Skip(1).Any(p => p.Equals("desc", StringComparison.OrdinalIgnoreCase));
            return descending ? source.OrderByDescending(item => property.GetValue(item)) : source.OrderBy(item => property.GetValue(item));
        }

        /// <summary>Puts the paging and sort a table's links carry into the ViewBag and returns the page of items.</summary>
        protected IPagedList<T> Page<T>(IEnumerable<T> items, int? page, int? pageSize, string sort, string fallbackSort)
        {
            ViewBag.PageSize = pageSize ?? DefaultPageSize;
            ViewBag.CurrentSort = sort;
            return Sort(items, sort, fallbackSort).ToPagedList(Math.Max(page ?? 1, 1), Math.Max(pageSize ?? DefaultPageSize, 1));
        }

        protected const int DefaultPageSize = 10;

        /// <summary>A JSON error answer with the given status, naming the action that refused.</summary>
        protected JsonResult GetError(HttpStatusCode statusCode, string action)
        {
            Response.StatusCode = (int)statusCode;
            Response.TrySkipIisCustomErrors = true;
            return Json(new { errorMessage = $"{action}: {statusCode}" }, JsonRequestBehavior.AllowGet);
        }
    }
}
