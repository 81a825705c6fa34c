using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>The wiki: folders and markdown documents, each shown to the groups it names.</summary>
    [Authorize]
    public class WikiController : BaseController
    {
        public WikiController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        [HttpGet]
        public ActionResult Index()
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            ViewBag.wikiCardView = Request.Cookies["wikiCardView"]?.Value ?? "true";
            using (var db = new ApplicationDbContext())
            {
                return View(TopLevel(db, claims).ToList());
            }
        }

        public ActionResult WikiCards()
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                return PartialView("WikiCards", Sort(TopLevel(db, claims), "Order", "Order").ToList());
            }
        }

        public ActionResult WikiTable(int? page, int? pageSize, string currentSort)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                return PartialView("WikiTable", Page(TopLevel(db, claims), page, pageSize, currentSort, "Order"));
            }
        }

        /// <summary>The items in a wiki folder.</summary>
        public ActionResult WikiFolderTable(int? wikiFolderId, int? page, int? pageSize, string sortBy)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                var items = db.WikiItems.Include(w => w.ItemParent).Where(w => w.ItemParentID == wikiFolderId && !w.Deleted && w.Active).ToList()
                    .Where(w => CanSee(claims, w));
                ViewBag.WikiFolderID = wikiFolderId;
                return PartialView("WikiFolderTable", Page(items, page, pageSize, sortBy, "Order"));
            }
        }

        /// <summary>A wiki document with the folders above it and its text rendered from markdown.</summary>
        [HttpGet]
        public ActionResult Doc(int? id)
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            if (!claims.IsAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            using (var db = new ApplicationDbContext())
            {
                var document = db.WikiItems.Include(w => w.ItemParent).FirstOrDefault(w => w.ID == id && w.WikiItemType == WikiItemType.Document);
                if (document == null)
                {
                    throw Exceptions.ExceptionFactory.ResourceNotFound();
                }
                if (!CanSee(claims, document))
                {
                    return new RedirectResult("~/Error/UnauthorizedRequest");
                }

                var crumbs = new List<string> { $"<li class=\"active\">{HttpUtility.HtmlEncode(document.Name)}</li>" };
                for (var folder = document.ItemParent; folder != null; folder = folder.ItemParent)
                {
                    crumbs.Insert(0, $"<li><a href=\"{Url.Action("Index", "Wiki")}#folder-{folder.ID}\">{HttpUtility.HtmlEncode(folder.Name)}</a></li>");
                }
                crumbs.Insert(0, $"<li><a href=\"{Url.Action("Index", "Wiki")}\">{HttpUtility.HtmlEncode(PortalSettings.WikiName)}</a></li>");
                ViewBag.BreadCrumb = "<ol class=\"breadcrumb\">" + string.Concat(crumbs) + "</ol>";
                ViewBag.DocDeleted = document.Deleted;
                ViewBag.DocInactive = !document.Active;
                ViewBag.AdAdminGroup = PortalSettings.AdminGroup;
                ViewBag.OfferingMarkdown = string.IsNullOrEmpty(document.Text) ? null : Markdig.Markdown.ToHtml(document.Text);
                return View(document);
            }
        }

        private static IEnumerable<WikiItem> TopLevel(ApplicationDbContext db, IUserClaim claims) =>
            db.WikiItems.Where(w => w.ItemParentID == null && !w.Deleted && w.Active).ToList().Where(w => CanSee(claims, w));
    }
}
