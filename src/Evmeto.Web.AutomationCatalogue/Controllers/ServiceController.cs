using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>The catalogue's home: the services the user may use, and their offerings and folders.</summary>
    [Authorize]
    public class ServiceController : BaseController
    {
        public ServiceController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        [HttpGet]
        public ActionResult Index(bool? compact)
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            ViewBag.IsRequestForCompact = compact == true;
            // Cards unless the user chose the table, which the page remembers in a cookie.
            ViewBag.serviceCardView = Request.Cookies["serviceCardView"]?.Value ?? "true";
            return View();
        }

        public ActionResult ServiceCards(bool? compact) => Services(null, null, "Order", compact, "ServiceCards");

        public ActionResult ServiceTable(int? page, int? pageSize, string sort, bool? compact) => Services(page, pageSize, sort, compact, "ServiceTable");

        /// <summary>A service's top-level offerings and folders.</summary>
        public ActionResult OfferingTable(int? serviceId, int? page, int? rows, string currentSort, bool? isRequestForCompact)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var offerings = db.Offerings.Include(o => o.Items)
                    .Where(o => o.ServiceID == serviceId && !o.Deleted && o.Active && o.ItemParentID == null).ToList()
                    .Where(o => CanSee(claims, o));
                ViewBag.ServiceID = serviceId;
                ViewBag.IsRequestForCompact = isRequestForCompact == true;
                return PartialView("OfferingTable", Page(offerings, page, rows, currentSort, "Order"));
            }
        }

        /// <summary>The offerings in a folder.</summary>
        public ActionResult OfferingFolderTable(int? offeringId, int? page, int? pageSize, string sort, bool? compact)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var offerings = db.Offerings.Where(o => o.ItemParentID == offeringId && !o.Deleted && o.Active).ToList().Where(o => CanSee(claims, o));
                ViewBag.OfferingID = offeringId;
                ViewBag.IsRequestForCompact = compact == true;
                return PartialView("OfferingFolderTable", Page(offerings, page, pageSize, sort, "Order"));
            }
        }

        /// <summary>The live services with at least one offering the user may see.</summary>
        private ActionResult Services(int? page, int? pageSize, string sort, bool? compact, string view)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var services = db.Services.Include(s => s.Offerings.Select(o => o.Items)).Where(s => !s.Deleted && s.Active).ToList()
                    .Where(s => s.Offerings.Any(o => !o.Deleted && o.Active && o.ItemParentID == null && CanSee(claims, o)));
                ViewBag.IsRequestForCompact = compact == true;
                return PartialView(view, Page(services, page, pageSize ?? (view == "ServiceCards" ? int.MaxValue : (int?)null), sort, "Order"));
            }
        }
    }
}
