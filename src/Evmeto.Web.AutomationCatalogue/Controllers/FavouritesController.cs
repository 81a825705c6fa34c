/*
 * Shows the signed-in user's favourite offerings as cards or as a paged table. Index checks the
 * user, the licence and the layout settings. The two child actions share Favourites, which reads
 * the favourite IDs, keeps the live, active offerings the user may still see and pages them.
 */
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>The offerings the signed-in user has marked as favourites (route /Favorites).</summary>
    [Authorize]
    public class FavouritesController : BaseController
    {
        public FavouritesController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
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

            // Throws LicenseException when the licence fails, with the user quota counted.
            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            // Only an explicit true turns on the compact view; null and false leave it off.
            ViewBag.IsRequestForCompact = compact == true;
            ViewBag.favouriteCardView = Request.Cookies["favouriteCardView"]?.Value ?? "true";
            return View();
        }

        /// <summary>
        /// A page size of int.MaxValue puts every favourite on one page; with no page or sort
        /// given, that is page 1 ordered by Name.
        /// </summary>
        public ActionResult FavouriteCards() => Favourites(null, int.MaxValue, null, "FavouriteCards");

        public ActionResult FavouriteTable(int? page, int? pageSize, string sort) => Favourites(page, pageSize, sort, "FavouriteTable");

        /// <summary>The user's favourite offerings that are live and that the user may still see.</summary>
        private ActionResult Favourites(int? page, int? pageSize, string sort, string view)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            var user = claims.GetUserId();
            using (var db = new ApplicationDbContext())
            {
                var favouriteIds = db.Favourites.Where(f => f.User == user && f.ResourceType == "Offering").Select(f => f.ResourceId).ToList();
                // Items is included because CanSee judges a folder by its children; CanSee runs
                // after ToList because it is C# that cannot be translated to SQL.
                var offerings = db.Offerings.Include(o => o.Service).Include(o => o.Items)
                    .Where(o => favouriteIds.Contains(o.ID) && !o.Deleted && o.Active).ToList()
                    .Where(o => CanSee(claims, o));
                return PartialView(view, Page(offerings, page, pageSize, sort, "Name"));
            }
        }
    }
}
