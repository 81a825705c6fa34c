/*
 * Serves a dashboard page and a set of GET actions that return JSON chart data about service
 * requests. Every JSON action first checks the caller's dashboard claim and then turns its three
 * query parameters into a cutoff from GetPeriodDateTimeOffset or an inclusive day range. It
 * filters requests on Updated with the same expression in each action. Counts or sums are gathered
 * per state, service, offering or requester, often with one database query per item, and the
 * ranking charts keep only the 14 largest non-zero values. Results are shaped as a datasets/labels
 * object with parallel lists. Each action opens and disposes its own ApplicationDbContext, and the
 * only shared state is the locked Random used for requester colours.
 */
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>
    /// The attribute only requires an authenticated user; the dashboard permission is checked
    /// separately inside every action, and failing it gives a redirect for the page and a Forbidden
    /// error for the JSON actions.
    /// </summary>
    [Authorize]
    public class DashboardController : BaseController
    {
        /// <summary>
        /// One instance shared by every request and thread, so all use of it goes through the lock
        /// in GetRandomColour.
        /// </summary>
        private static readonly Random ColourRandom = new Random();

        public DashboardController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        /// <summary>
        /// Returns the page view with no model and computes no statistics. The steps run in order:
        /// build claims, check the dashboard permission, validate the licence, then load portal
        /// settings from the same claims before the view is returned.
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            //retrieve claims
            IUserClaim claims = AuthorizationHelper.CreateClaims(User);

            if (!claims.IsDashboardAuthorized())
            {
                // An unauthorised page request is sent to the error page instead of getting a
                // status code, unlike the JSON actions below.
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            //Check that the portal is licensed
            this.ValidateLicense(claims, false);
            SetPortalSettings(claims);

            return View();
        }

        /// <summary>
        /// Counts the requests updated in the chosen period in each of eight fixed states and
        /// returns them as one dataset whose data, colour and label lists line up index by index.
        /// Unlike the ranking actions, zero counts are kept, so the chart always has eight entries.
        /// Like the other JSON actions, it takes the UtcDateTime of the cutoff before comparing it
        /// with Updated.
        /// </summary>
        [HttpGet]
        public JsonResult GetRequestsByState(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                // Returns an error result named after this action instead of chart data, before
                // any date parsing or database work.
                return GetError(HttpStatusCode.Forbidden, nameof(GetRequestsByState));
            }

            //create date period vaariables
            //for relative periods: servie requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            // Both range bounds are always parsed, even for relative periods, so a missing or
            // malformed periodStartDate or periodEndDate throws here whatever the period is. The
            // date is taken as given, whatever its offset.
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            // The lists handed to Json are already materialised by Count and ToList, so building
            // the result after the context is disposed does not touch the database.
            using (var dbContext = new ApplicationDbContext())
            {
                // Each of the eight counts is a separate round trip filtered on an exact State
                // string. For any period other than "Range", Updated must be strictly later than
                // the cutoff. For "Range", TruncateTime drops the time of Updated, so the date
                // must lie between startDate and endDate inclusive; a range whose start and end
                // are the same day counts that whole day.
                int pendingCount = dbContext.Requests.Where(request => request.State == "Pending Approval" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                int approvedCount = dbContext.Requests.Where(request => request.State == "Approved" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                int closedCount = dbContext.Requests.Where(request => request.State == "Closed" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                int completeCount = dbContext.Requests.Where(request => request.State == "Complete" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                int failedCount = dbContext.Requests.Where(request => request.State == "Failed" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                int inProgressCount = dbContext.Requests.Where(request => request.State == "In Progress" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                int newCount = dbContext.Requests.Where(request => request.State == "New" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();
                // A request whose State matches none of the eight strings is never counted in any
                // slice.
                int rejectedCount = dbContext.Requests.Where(request => request.State == "Rejected" && ((period != "Range" && request.Updated > timePeriod) || (period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))).Count();

                // This order must match the colours and labels below: index 0 is Pending Approval
                // and index 7 is Rejected, so reordering one list means reordering all three.
                List<int> dataset = new List<int> { pendingCount, approvedCount, closedCount, completeCount, failedCount, inProgressCount, newCount, rejectedCount };
                // Fixed named colours, one per state position, so each state keeps its colour
                // between calls.
                List<string> backgroundColor = new List<string> { "darkviolet", "green", "orange", "yellow", "red", "cyan", "blue", "violet" };

                var dataGraph = new
                {
                    datasets = new List<object> { new
                        {
                            data = dataset,
                            backgroundColor = backgroundColor
                        }
                    },
                    labels = new List<string> { "Pending Approval", "Approved", "Closed", "Complete", "Failed", "In Progress", "New", "Rejected" }
                };
                // errorMessage is always empty on the success path.
                var response = new { dataGraph = dataGraph, errorMessage = "" };
                // AllowGet is needed because MVC refuses by default to return a JsonResult to a
                // GET request, and every action here is HttpGet.
                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Ranks services by the number of their requests updated in the period, returning at most
        /// 14 services with non-zero counts, largest first, with each service's stored colour.
        /// </summary>
        [HttpGet]
        public JsonResult GetRequestsPerService(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve user claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                return GetError(HttpStatusCode.Forbidden, nameof(GetRequestsPerService));
            }

            //create date period variables
            //for relative periods: service requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            using (var dbContext = new ApplicationDbContext())
            {
                //query data
                var distinctServices = from request in dbContext.Requests
                                       select new
                                       {
                                           // One row per request, with the service's name and
                                           // colour looked up by correlated subqueries;
                                           // FirstOrDefault yields null for both when no service
                                           // has that ID, giving a null label.
                                           ServiceId = request.ServiceID,
                                           ServiceName = dbContext.Services.Where(s => s.ID == request.ServiceID).Select(s => s.Name).FirstOrDefault(),
                                           Color = dbContext.Services.Where(s => s.ID == request.ServiceID).Select(s => s.Color).FirstOrDefault()
                                       };

                // Distinct collapses identical id/name/colour rows in SQL, and ToList finishes
                // reading them before a separate Count query runs on the same context for each
                // service. Services with no request in the period get 0 and are dropped by the
                // Where: counts 9, 0, 4 become 9, 4. The stable sort keeps ties in database order
                // before Take(14) cuts the list.
                IEnumerable<Tuple<string, int, string>> requests = (from distinctService in distinctServices.Distinct().ToList()
                                                                    select
                                                                    new
                                                                    {
                                                                        distinctService,
                                                                        requestCount = dbContext.Requests.Count(request =>
                                                                        request.ServiceID == distinctService.ServiceId &&
                                                                        (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))
                                                                    })
                                                .Select(a => new Tuple<string, int, string>(a.distinctService.ServiceName, a.requestCount, a.distinctService.Color))
                                                .Where(d => d.Item2 > 0).ToList().OrderByDescending(item => item.Item2).Take(14);

                // requests is a deferred sort over an in-memory list, so each of these three
                // enumerations yields the same order without a new query and the value, colour and
                // name of an item share one index.
                List<int> datasetValues = requests.Select(data => data.Item2).ToList();
                List<string> backgroundColorValues = requests.Select(data => data.Item3).ToList();
                List<string> labelValues = requests.Select(data => data.Item1).ToList();

                //construct graph format
                var dataGraph = new
                {
                    datasets = new List<object> { new
                    {
                        data = datasetValues,
                        backgroundColor = backgroundColorValues
                    }},
                    labels = labelValues
                };
                var response = new { dataGraph = dataGraph, errorMessage = "" };
                // Serialised as dataGraph.datasets[0].data, dataGraph.datasets[0].backgroundColor
                // and dataGraph.labels.
                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Same ranking as GetRequestsPerService but grouped by offering, using each offering's
        /// name and stored colour.
        /// </summary>
        [HttpGet]
        public JsonResult GetTopRequestsByOffering(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve user claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                return GetError(HttpStatusCode.Forbidden, nameof(GetTopRequestsByOffering));
            }
            //create date period variables
            //for relative periods: service requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            using (var dbContext = new ApplicationDbContext())
            {
                //query data
                var distinctOfferings = from request in dbContext.Requests
                                        select new
                                        {
                                            // Candidate offerings come from requests of any date;
                                            // the period filter is applied only in the
                                            // per-offering count below.
                                            OfferingId = request.OfferingID,
                                            OfferingName = dbContext.Offerings.Where(a => a.ID == request.OfferingID).Select(a => a.Name).FirstOrDefault(),
                                            Color = dbContext.Offerings.Where(s => s.ID == request.OfferingID).Select(s => s.Color).FirstOrDefault()
                                        };
                // One Count query per distinct offering; an OfferingID with no Offerings row gives
                // a null label and colour but is still counted.
                IEnumerable<Tuple<string, int, string>> requests = (from distinctOffering in distinctOfferings.Distinct().ToList()
                                                                    select new
                                                                    {
                                                                        distinctOffering,
                                                                        requestCount = dbContext.Requests.Count(request =>
                                                                        request.OfferingID == distinctOffering.OfferingId &&
                                                                        (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))
                                                                    })
                                .Select(a => new Tuple<string, int, string>(a.distinctOffering.OfferingName, a.requestCount, a.distinctOffering.Color))
                                .Where(d => d.Item2 > 0).ToList().OrderByDescending(item => item.Item2).Take(14);

                // Parallel lists read from the same ordered sequence, so index i describes one
                // offering in all three.
                List<int> datasetValues = requests.Select(data => data.Item2).ToList();
                List<string> backgroundColorValues = requests.Select(data => data.Item3).ToList();
                List<string> labelValues = requests.Select(data => data.Item1).ToList();

                //construct graph format
                var dataGraph = new
                {
                    datasets = new List<object> { new
                    {
                        data = datasetValues,
                        backgroundColor = backgroundColorValues
                    }
                    }
                    ,
                    labels = labelValues
                };
                var response = new { dataGraph = dataGraph, errorMessage = "" };
                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Ranks requesters by the number of requests updated in the period, returning at most 14
        /// users with non-zero counts, each with a random colour.
        /// </summary>
        [HttpGet]
        public JsonResult GetTopUsers(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve user claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                return GetError(HttpStatusCode.Forbidden, nameof(GetTopUsers));
            }
            //create date period variables
            //for relative periods: service requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            using (var dbContext = new ApplicationDbContext())
            {
                // Distinct RequestedBy values are read across all dates and materialised, then one
                // Count query runs per user. A colour is drawn for every user, including those
                // later dropped for a zero count. The ToList after the Where fixes the tuples, so
                // the three lists below share the same colours; a new call draws new colours, so a
                // user's colour can change between refreshes.
                var requests = dbContext.Requests.Select(request => request.RequestedBy).Distinct().ToList().Select(distinctUser =>
                                new
                                {
                                    distinctUser = distinctUser,
                                    requestCount = dbContext.Requests.Where(request =>
                                    request.RequestedBy == distinctUser &&
                                    (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate)).Count()
                                }).Select(a => new Tuple<string, int, string>(a.distinctUser, a.requestCount, GetRandomColour()))
                                .Where(d => d.Item2 > 0).ToList().OrderByDescending(item => item.Item2)
                                .Take(14);

                // These three lists come from one materialised, sorted list, so user, count and
                // colour stay aligned.
                List<int> datasetValues = requests.Select(data => data.Item2).ToList();
                List<string> backgroundColorValues = requests.Select(data => data.Item3).ToList();
                List<string> labelValues = requests.Select(data => data.Item1).ToList();

                //construct graph format
                var dataGraph = new
                {
                    datasets = new List<object> { new
                    {    data = datasetValues,
                        backgroundColor = backgroundColorValues
                    }},
                    labels = labelValues
                };
                var response = new { dataGraph = dataGraph, errorMessage = "" };

                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Ranks offerings by the total CostSaved of Closed or Complete requests updated in the
        /// period, returning at most 14 offerings with a positive total; the response also carries
        /// the portal currency symbol.
        /// </summary>
        [HttpGet]
        public JsonResult GetTopOfferingsByCostSaved(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve user claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                return GetError(HttpStatusCode.Forbidden, nameof(GetTopOfferingsByCostSaved));
            }
            //create date period variables
            //for relative periods: service requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            using (var dbContext = new ApplicationDbContext())
            {
                //retrieve closed/complete requests
                var closedRequests = dbContext.Requests.Where(request => request.State == "Closed" || request.State == "Complete");

                //query data
                var distinctOfferings = from request in closedRequests
                                        select new
                                        {
                                            // Only offerings that have at least one Closed or
                                            // Complete request, of any date, become candidates.
                                            OfferingId = request.OfferingID,
                                            OfferingName = dbContext.Offerings.Where(a => a.ID == request.OfferingID).Select(a => a.Name).FirstOrDefault(),
                                            Color = dbContext.Offerings.Where(s => s.ID == request.OfferingID).Select(s => s.Color).FirstOrDefault()
                                        };
                // The per-offering sum reapplies the state test together with the period test.
                // DefaultIfEmpty(0) makes an offering with no matching rows sum to 0 instead of
                // failing on a SQL SUM over no rows, and the Where then drops it. Three matching
                // requests with CostSaved 10.50, 0 and 4.25 give 14.75.
                IEnumerable<Tuple<string, decimal, string>> requests = (from distinctOffering in distinctOfferings.Distinct().ToList()
                                                                        select new
                                                                        {
                                                                            distinctOffering,
                                                                            costSaved = dbContext.Requests.Where(request =>
                                                                                                                request.OfferingID == distinctOffering.OfferingId &&
                                                                                                                (request.State == "Closed" || request.State == "Complete") &&
                                                                                                                (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))
                                                                                                            .Select(request => request.CostSaved)
                                                                                                            .DefaultIfEmpty(0).Sum()
                                                                        }).ToList()
                                .Select(a => new Tuple<string, decimal, string>(a.distinctOffering.OfferingName, a.costSaved, a.distinctOffering.Color)).ToList()
                                .Where(d => d.Item2 > 0).OrderByDescending(item => item.Item2).Take(14);

                // Values stay decimal, so the chart data keeps the amounts exactly as summed.
                List<decimal> datasetValues = requests.Select(data => data.Item2).ToList();
                List<string> backgroundColorValues = requests.Select(data => data.Item3).ToList();
                List<string> labelValues = requests.Select(data => data.Item1).ToList();

                //construct graph format
                var dataGraph = new
                {
                    datasets = new List<object> { new
                    {
                        data = datasetValues,
                        backgroundColor = backgroundColorValues
                    }},
                    labels = labelValues
                };
                // The symbol travels beside the numbers in currencySymbol instead of inside each
                // value.
                var response = new { dataGraph = dataGraph, currencySymbol = PortalSettings.CurrencySymbol, errorMessage = "" };
                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Same ranking as GetTopOfferingsByCostSaved but summing the integer TimeSaved of Closed
        /// or Complete requests; GetDashboardStats reads such sums as minutes.
        /// </summary>
        [HttpGet]
        public JsonResult GetTopOfferingsByTimeSaved(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve user claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                return GetError(HttpStatusCode.Forbidden, nameof(GetTopOfferingsByTimeSaved));
            }
            //create date period variables
            //for relative periods: service requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            using (var dbContext = new ApplicationDbContext())
            {
                //retrieve closed/complete requests
                var closedRequests = dbContext.Requests.Where(request => request.State == "Closed" || request.State == "Complete");

                //query data
                var distinctOfferings = from request in closedRequests
                                        select new
                                        {
                                            OfferingId = request.OfferingID,
                                            OfferingName = dbContext.Offerings.Where(a => a.ID == request.OfferingID).Select(a => a.Name).FirstOrDefault(),
                                            Color = dbContext.Offerings.Where(s => s.ID == request.OfferingID).Select(s => s.Color).FirstOrDefault()
                                        };
                // DefaultIfEmpty(0) gives 0 for an offering with no Closed or Complete request in
                // the period, which the Where then drops; the rest are ordered by total and cut to
                // 14.
                IEnumerable<Tuple<string, int, string>> requests = (from distinctOffering in distinctOfferings.Distinct().ToList()
                                                                    select new
                                                                    {
                                                                        distinctOffering,
                                                                        timeSaved = dbContext.Requests.Where(request =>
                                                   request.OfferingID == distinctOffering.OfferingId &&
                                                   (request.State == "Closed" || request.State == "Complete") &&
                                                   (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))
                                               .Select(request => request.TimeSaved)
                                               .DefaultIfEmpty(0).Sum()
                                                                    }).ToList()
                                .Select(a => new Tuple<string, int, string>(a.distinctOffering.OfferingName, a.timeSaved, a.distinctOffering.Color)).ToList()
                                .Where(d => d.Item2 > 0).OrderByDescending(item => item.Item2).Take(14);

                // Index i of each list describes the same offering.
                List<int> datasetValues = requests.Select(data => data.Item2).ToList();
                List<string> backgroundColorValues = requests.Select(data => data.Item3).ToList();
                List<string> labelValues = requests.Select(data => data.Item1).ToList();

                //construct graph format
                var dataGraph = new
                {
                    datasets = new List<object> { new
                    {
                        data = datasetValues,
                        backgroundColor = backgroundColorValues
                    }},
                    labels = labelValues
                };
                // Unlike the cost chart, no currency symbol is sent.
                var response = new { dataGraph = dataGraph, errorMessage = "" };

                return Json(response, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Returns the headline figures for the period: the number of requests in any state, total
        /// time saved split into hours and minutes, total cost saved as text with the currency
        /// symbol in front, and the dashboard refresh interval from portal settings.
        /// </summary>
        [HttpGet]
        public JsonResult GetDashboardStats(string period, string periodStartDate, string periodEndDate)
        {
            //retrieve user claims
            if (!(AuthorizationHelper.GetClaims(User).IsDashboardAuthorized()))
            {
                return GetError(HttpStatusCode.Forbidden, nameof(GetDashboardStats));
            }
            //create date period variables
            //for relative periods: service requests will be compared to "now"
            //for range period: service requests will be compared the specified date range
            DateTime timePeriod = GetPeriodDateTimeOffset(period).UtcDateTime;
            DateTime startDate = DateTimeOffset.Parse(periodStartDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;
            DateTime endDate = DateTimeOffset.Parse(periodEndDate, System.Globalization.CultureInfo.InvariantCulture).DateTime.Date;

            using (var dbContext = new ApplicationDbContext())
            {
                // Counts every request updated in the period whatever its state, unlike the two
                // sums below, which take only Closed or Complete.
                int numberOfRequests = dbContext.Requests.Where(request => (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate)).Count();
                // DefaultIfEmpty(0) keeps the total at 0 when no Closed or Complete request
                // matches instead of failing on an empty SUM.
                int totalTimeSaved = dbContext.Requests.Where(request =>
                    (request.State == "Closed" || request.State == "Complete") && (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))
                    .Select(request => request.TimeSaved)
                    .DefaultIfEmpty(0).Sum();
                // Integer division and remainder split the minute total: 135 gives 2 hours and 15
                // minutes, 59 gives 0 hours and 59 minutes.
                int hours = totalTimeSaved / 60;
                int minutes = totalTimeSaved % 60;
                // Same state and period filter as the time total, summed as decimal.
                decimal totalCostSaved = dbContext.Requests.Where(request =>
                    (request.State == "Closed" || request.State == "Complete") && (period != "Range" && request.Updated > timePeriod || period == "Range" && DbFunctions.TruncateTime(request.Updated) >= startDate && DbFunctions.TruncateTime(request.Updated) <= endDate))
                    .Select(request => request.CostSaved)
                    .DefaultIfEmpty(0).Sum();

                // costSaved is text, not a number: the symbol followed by the decimal's default
                // string in the current culture, with no grouping separators and as many decimal
                // places as the summed value carries.
                var data = new
                {
                    numberOfrequests = numberOfRequests,
                    costSaved = $"{PortalSettings.CurrencySymbol}{totalCostSaved}",
                    hours = hours,
                    minutes = minutes,
                    refreshInterval = PortalSettings.DashboardRefreshInterval,
                    errorMessage = ""
                };
                return Json(data, JsonRequestBehavior.AllowGet);
            }
        }

        /// <summary>
        /// Returns a colour string "#RRGGBB" drawn from the shared generator.
        /// </summary>
        private static string GetRandomColour()
        {
            // Random is not thread-safe and this instance is shared across concurrent requests, so
            // each draw is serialised.
            lock (ColourRandom)
            {
                // Next(0x1000000) returns 0 through 0xFFFFFF, and X6 pads to six uppercase hex
                // digits: 255 becomes "#0000FF".
                return string.Format("#{0:X6}", ColourRandom.Next(0x1000000));
            }
        }

        /// <summary>
        /// Maps a period label to the moment that far before now. Labels must match exactly, case
        /// included; any other value, including "Range" and null, falls to the default. For "Range"
        /// the cutoff is still computed, but the query filters ignore it.
        /// </summary>
        private static DateTimeOffset GetPeriodDateTimeOffset(string period)
        {
            switch (period)
            {
                case "48 Hours":
                    return DateTimeOffset.Now.AddHours(-48);
                case "7 Days":
                    return DateTimeOffset.Now.AddDays(-7);
                case "30 Days":
                    return DateTimeOffset.Now.AddDays(-30);
                case "3 Months":
                    // AddMonths keeps the day of month and moves it back to the last day when the
                    // target month is shorter, so month windows follow the calendar rather than a
                    // fixed number of days.
                    return DateTimeOffset.Now.AddMonths(-3);
                case "6 Months":
                    return DateTimeOffset.Now.AddMonths(-6);
                case "9 Months":
                    return DateTimeOffset.Now.AddMonths(-9);
                case "12 Months":
                    return DateTimeOffset.Now.AddMonths(-12);
                default:
                    // The 24-hour window is what any unrecognised or missing label gets.
                    return DateTimeOffset.Now.AddHours(-24);
            }
        }
    }
}
