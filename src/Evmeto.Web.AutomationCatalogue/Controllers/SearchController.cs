using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>Search across the services, offerings and wiki documents the user may see.</summary>
    [Authorize]
    public class SearchController : BaseController
    {
        public SearchController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        [HttpGet]
        public ActionResult Index(string query, string tab)
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            ViewBag.Query = query;
            ViewBag.OfferingsActive = tab == "offerings";
            ViewBag.DocsActive = tab == "docs";
            ViewBag.ServicesActive = !ViewBag.OfferingsActive && !ViewBag.DocsActive;
            return View();
        }

        public ActionResult ServiceTable(string query, int? page, int? pageSize, string sortBy)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var services = db.Services.Include(s => s.Offerings.Select(o => o.Items)).Where(s => !s.Deleted && s.Active).ToList()
                    .Where(s => Matches(query, s.Name, s.Description)
                        && s.Offerings.Any(o => !o.Deleted && o.Active && o.ItemParentID == null && CanSee(claims, o)));
                ViewBag.Query = query;
                return PartialView("ServiceTable", Page(services, page, pageSize, sortBy, "Name"));
            }
        }

        public ActionResult OfferingTable(string query, int? page, int? pageSize, string sort)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var offerings = db.Offerings.Where(o => !o.Deleted && o.Active && o.OfferingType == OfferingType.Offering).ToList()
                    .Where(o => Matches(query, o.Name, o.Description, o.Tag) && CanSee(claims, o));
                ViewBag.Query = query;
                return PartialView("OfferingTable", Page(offerings, page, pageSize, sort, "Name"));
            }
        }

        public ActionResult WikiTable(string query, int? page, int? pageSize, string sort)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var documents = db.WikiItems.Include(w => w.ItemParent).Where(w => !w.Deleted && w.Active && w.WikiItemType == WikiItemType.Document).ToList()
                    .Where(w => Matches(query, w.Name, w.Description, w.Text) && CanSee(claims, w));
                ViewBag.Query = query;
                return PartialView("WikiTable", Page(documents, page, pageSize, sort, "Name"));
            }
        }

        /// <summary>Any of the texts holds the query, whatever its case; an empty query matches everything.</summary>
        private static bool Matches(string query, params string[] texts) =>
            string.IsNullOrWhiteSpace(query) || texts.Any(text => text != null && text.IndexOf(query.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);
    }
}
