/*
 * Admin pages and the child actions that fill their tables. Each page action passes a lambda to
 * AdminPage, which checks the administrator or developer role, runs ValidateLicense, fills the
 * layout's ViewBag and opens a database context for the lambda. Each table child action goes
 * through AdminChild, which checks the role only. The tables load their rows, filter them and page
 * them in memory through Page, which also leaves the page size and sort in the ViewBag for the
 * table's links. Offering and folder pages build an HTML breadcrumb from the offering's service
 * and parent folder.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Exceptions;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;
using Evmeto.Web.AutomationCatalogue.ViewModels;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>The admin screens: pages check the role and the licence, child actions the role.</summary>
    public partial class AdminController
    {
        /// <summary>Runs a page for administrators and developers.</summary>
        private ActionResult AdminPage(Func<ApplicationDbContext, IUserClaim, ActionResult> page)
        {
            var claims = AuthorizationHelper.CreateClaims(User);
            // Either role is enough; anyone else is redirected before the licence is read or the
            // database is opened.
            if (!claims.IsAdmin() && !claims.IsDevAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            // Throws LicenseException instead of returning when the licence fails, so the page
            // lambda is not reached; the user quota is counted here.
            ValidateLicense(claims, false);
            SetPortalSettings(claims);
            ViewBag.NumberOfDatabaseChanges = 0;
            ViewBag.ErrorMessage = null;
            // The context is disposed as soon as the lambda returns, before the view renders, so
            // views must get materialised lists or entities whose navigation properties were
            // loaded with Include.
            using (var db = new ApplicationDbContext())
            {
                return page(db, claims);
            }
        }

        /// <summary>Runs a child action for administrators and developers.</summary>
        private ActionResult AdminChild(Func<ApplicationDbContext, ActionResult> child)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAdmin() && !claims.IsDevAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                return child(db);
            }
        }

        /// <summary>
        /// Only the text is HTML-encoded; the URL is written as Url.Action produced it.
        /// </summary>
        private static string Crumb(string url, string text) => $"<li><a href=\"{url}\">{HttpUtility.HtmlEncode(text)}</a></li>";

        /// <summary>Any of the texts holds the filter, whatever its case; no filter matches everything.</summary>
        private static bool Matches(string filter, params string[] texts) =>
            string.IsNullOrWhiteSpace(filter) || texts.Any(text => text != null && text.IndexOf(filter.Trim(), StringComparison.OrdinalIgnoreCase) >= 0);

        [HttpGet]
        public ActionResult Index(int? page) => AdminPage((db, claims) =>
        {
            // With no cookie the value is the string "true".
            ViewBag.adminCardView = Request.Cookies["adminCardView"]?.Value ?? "true";
            // No page size or sort is passed, so DefaultPageSize live services are shown ordered
            // by Order; a page below 1 is raised to 1.
            return View(Page(db.Services.Where(s => !s.Deleted).ToList(), page, null, null, "Order"));
        });

        [HttpGet]
        public ActionResult Services() => AdminPage((db, claims) =>
        {
            ViewBag.AnyServices = db.Services.Any(s => !s.Deleted);
            return View();
        });

        [HttpGet]
        public ActionResult ServiceDetails(int? id) => AdminPage((db, claims) =>
        {
            // Find looks up by key with no Deleted condition; an ID that matches nothing throws
            // the not-found exception.
            var service = db.Services.Find(id) ?? throw ExceptionFactory.ResourceNotFound();
            // Counts live offerings anywhere in the service, including those inside folders.
            ViewBag.AnyOfferings = db.Offerings.Any(o => o.ServiceID == service.ID && !o.Deleted);
            ViewBag.ItemId = null;
            return View(service);
        });

        [HttpGet]
        public ActionResult OfferingDetails(int? id) => AdminPage((db, claims) =>
        {
            // Service and ItemParent are included because BreadCrumb and the view read them, and
            // the view renders after the context is disposed.
            var offering = db.Offerings.Include(o => o.Service).Include(o => o.ItemParent).FirstOrDefault(o => o.ID == id) ?? throw ExceptionFactory.ResourceNotFound();
            ViewBag.AnyFields = db.Fields.Any(f => f.OfferingID == offering.ID && !f.Deleted);
            ViewBag.BreadCrumb = BreadCrumb(offering, offering.Name);
            return View(offering);
        });

        [HttpGet]
        public ActionResult OfferingFolder(int? id) => AdminPage((db, claims) =>
        {
            // Only an offering of type Folder qualifies; an ordinary offering's ID gives
            // not-found.
            var folder = db.Offerings.Include(o => o.Service).FirstOrDefault(o => o.ID == id && o.OfferingType == OfferingType.Folder) ?? throw ExceptionFactory.ResourceNotFound();
            // Counts only the folder's direct live children, the same rows OfferingTable lists for
            // this folder.
            ViewBag.AnyOfferings = db.Offerings.Any(o => o.ItemParentID == folder.ID && !o.Deleted);
            ViewBag.FolderId = folder.ID;
            ViewBag.RedirectUrl = Url.Action("OfferingFolder", new { id = folder.ID });
            ViewBag.BreadCrumb = BreadCrumb(folder, folder.Name);
            return View(folder);
        });

        [HttpGet]
        public ActionResult Lists() => AdminPage((db, claims) =>
        {
            ViewBag.AnyLists = db.Lists.Any(l => !l.Deleted);
            return View();
        });

        [HttpGet]
        public ActionResult ListDetails(int? id) => AdminPage((db, claims) =>
        {
            var list = db.Lists.Find(id) ?? throw ExceptionFactory.ResourceNotFound();
            ViewBag.AnyListValues = db.ListValues.Any(v => v.ListId == list.ID && !v.Deleted);
            return View(list);
        });

        [HttpGet]
        public ActionResult Queries() => AdminPage((db, claims) =>
        {
            ViewBag.AnyQueries = db.Queries.Any(q => !q.Deleted);
            return View();
        });

        [HttpGet]
        public ActionResult Log() => AdminPage((db, claims) => View());

        [HttpGet]
        public ActionResult Feedback() => AdminPage((db, claims) => View());

        /// <summary>The portal settings and the licence.</summary>
        [HttpGet]
        public ActionResult Settings(string tab) => AdminPage((db, claims) =>
        {
            var settings = PortalSettings;
            // A null tab opens the settings tab; a tab value matching none of the four leaves all
            // four flags false.
            ViewBag.SettingsActive = tab == null || tab == "settings";
            ViewBag.PermissionsActive = tab == "permissions";
            ViewBag.LicenseActive = tab == "license";
            ViewBag.MaintenanceActive = tab == "maintenance";
            ViewBag.AdUserGroup = settings.UserGroup;
            ViewBag.AdAdminGroup = settings.AdminGroup;
            ViewBag.AdDashboardUserGroup = settings.DashboardUserGroup;
            ViewBag.AdDevUserGroup = settings.DevUserGroup;
            ViewBag.QueryTimeout = settings.QueryTimeout;
            ViewBag.StayOnRequest = settings.StayOnRequest;
            ViewBag.EnableRejectReason = settings.EnableRejectReason;
            // These two are read through the settings' string indexer, not through typed
            // properties.
            ViewBag.AttachmentUploadFolder = settings["AttachmentUploadFolder"];
            ViewBag.AzureStorageContainerName = settings["AzureStorageContainerName"];
            // The page is reached only once the portal's licence has passed; the API checks its own.
            var license = ValidateLicense(claims, true);
            ViewBag.LicenseIsValid = true;
            ViewBag.ApiLicenseIsValid = false;
            ViewBag.LicenseReminder = false;
            // The page model is rebuilt from the licence ValidateLicense returned: its type
            // becomes the description, Quantity becomes the user limit and Customer the company
            // name.
            return View(new Evmeto.Management.Data.License
            {
                LicenseIsValid = true, Description = license.Type.ToString(), LicensedServiceName = license.LicensedServiceName, MaxUsers = license.Quantity,
                ExpiryDate = license.Expiration, Company = new Evmeto.Management.Data.Company { Name = license.Customer },
            });
        });

        [HttpGet]
        public ActionResult About() => AdminPage((db, claims) =>
        {
            // The version of the assembly that holds this controller.
            ViewBag.PortalVersion = typeof(AdminController).Assembly.GetName().Version.ToString();
            return View();
        });

        /// <summary>
        /// Every live service is loaded, then sorted by the property the sort string names (Order
        /// when it names none) and paged in memory.
        /// </summary>
        public ActionResult ServiceTable(int? page, int? pageSize, string sort) => AdminChild(db =>
            PartialView("ServiceTable", Page(db.Services.Where(s => !s.Deleted).ToList(), page, pageSize, sort, "Order")));

        /// <summary>A service's top-level offerings and folders, or the offerings in a folder (folderId, or the ID a folder page hands on).</summary>
        public ActionResult OfferingTable(int? serviceId, int? id, int? folderId, int? page, int? pageSize, string sort) => AdminChild(db =>
        {
            // A folder page hands on its folder as ID; ServiceDetails' route id is its service.
            var folder = folderId ?? (ControllerContext.ParentActionViewContext?.ViewData.Model is Offering ? id : null);
            // With a folder, serviceId is ignored and only the folder's direct children are
            // listed; without one, the list holds the service's top-level offerings (ItemParentID
            // null). Example: under OfferingFolder with id 7 the parent model is an Offering, so 7
            // becomes the folder; under a page whose model is a Service, id is dropped.
            var offerings = db.Offerings.Where(o => !o.Deleted && (folder != null ? o.ItemParentID == folder : o.ServiceID == serviceId && o.ItemParentID == null)).ToList();
            ViewBag.ServiceId = serviceId;
            // The folder actually used; null means the top-level list of serviceId.
            ViewBag.FolderId = folder;
            return PartialView("OfferingTable", Page(offerings, page, pageSize, sort, "Order"));
        });

        public ActionResult FieldTable(int? offeringId, int? page, int? pageSize, string sort) => AdminChild(db =>
        {
            ViewBag.OfferingId = offeringId;
            // Only the live fields of the given offering; an offeringId that matches no offering
            // gives an empty page.
            return PartialView("FieldTable", Page(db.Fields.Where(f => f.OfferingID == offeringId && !f.Deleted).ToList(), page, pageSize, sort, "Order"));
        });

        /// <summary>
        /// Lists are projected to ListViewModel before paging, so a sort string names the view
        /// model's properties, with Name as the fallback.
        /// </summary>
        public ActionResult ListTable(int? page, int? pageSize, string sort) => AdminChild(db =>
            PartialView("ListTable", Page(db.Lists.Where(l => !l.Deleted).ToList()
                .Select(l => new ListViewModel { ID = l.ID, Name = l.Name, Type = l.Type, Deleted = l.Deleted }), page, pageSize, sort, "Name")));

        public ActionResult ListValueTable(int? listId, int? page, int? pageSize, string sort) => AdminChild(db =>
        {
            ViewBag.ListId = listId;
            return PartialView("ListValueTable", Page(db.ListValues.Where(v => v.ListId == listId && !v.Deleted).ToList(), page, pageSize, sort, "Order"));
        });

        public ActionResult QueryTable(int? page, int? size, string filter) => AdminChild(db =>
        {
            ViewBag.Filters = filter;
            // Matches is C# that LINQ to Entities cannot translate, so live queries are loaded
            // first and filtered in memory. A blank filter keeps all of them; otherwise the
            // trimmed filter must appear, in any case, in the name, description, data source or
            // owner ("sql" keeps a DataSource of "MySQL"). No sort is passed, so the order is by
            // Name.
            return PartialView("QueryTable", Page(db.Queries.Where(q => !q.Deleted).ToList().Where(q => Matches(filter, q.Name, q.Description, q.DataSource, q.Owner)), page, size, null, "Name"));
        });

        public ActionResult LogTable(int? page, int? size, string sort, string filter) => AdminChild(db =>
        {
            ViewBag.Filters = filter;
            // No Deleted condition applies: every log row is read and then filtered in memory on
            // exception type, message, URL or user.
            var logs = db.Logs.ToList().Where(l => Matches(filter, l.ExceptionType, l.ExceptionMessage, l.Url, l.User));
            // Without a sort the newest entries come first: Sort reads "Created desc" as the
            // Created property, descending.
            return PartialView("LogTable", Page(logs, page, size, sort ?? "Created desc", "Created"));
        });

        public ActionResult FeedbackTable(int? page, int? pageSize, string currentSort, string filters) => AdminChild(db =>
        {
            ViewBag.Filters = filters;
            // Same in-memory filtering as the log table, on the feedback text, user and URL; here
            // the request parameters are named currentSort and filters.
            var feedback = db.Feedback.ToList().Where(f => Matches(filters, f.Text, f.User, f.Url));
            return PartialView("FeedbackTable", Page(feedback, page, pageSize, currentSort ?? "Created desc", "Created"));
        });

        /// <summary>The offerings with a live field that takes its values from the query.</summary>
        public ActionResult GetOfferingsUsingQuery(int? queryId) => AdminChild(db =>
        {
            // Distinct keeps one ID per offering even when several of its fields use the query;
            // the ID list then goes back to the database as a Contains condition.
            var offeringIds = db.Fields.Where(f => f.QueryID == queryId && !f.Deleted).Select(f => f.OfferingID).Distinct().ToList();
            return PartialView("GetOfferingsUsingQuery", db.Offerings.Where(o => offeringIds.Contains(o.ID) && !o.Deleted).OrderBy(o => o.Name).ToList());
        });

        /// <summary>Administration, the service, the folder and the item, as links.</summary>
        private string BreadCrumb(Offering offering, string current)
        {
            var crumbs = Crumb(Url.Action("Index"), "Administration") + Crumb(Url.Action("Services"), "Services")
                + Crumb(Url.Action("ServiceDetails", new { id = offering.ServiceID }), offering.Service?.Name ?? "");
            // A folder crumb is added only when the parent is loaded and is not the offering
            // itself; a top-level offering gets Administration, Services, its service, then the
            // current item.
            if (offering.ItemParent != null && offering.ItemParentID != offering.ID)
            {
                crumbs += Crumb(Url.Action("OfferingFolder", new { id = offering.ItemParentID }), offering.ItemParent.Name);
            }
            // The current item is encoded but not linked.
            return $"<ol class=\"steps\">{crumbs}<li class=\"current\">{HttpUtility.HtmlEncode(current)}</li></ol>";
        }
    }
}
