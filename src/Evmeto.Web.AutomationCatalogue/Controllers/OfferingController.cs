/*
 * Shows an offering's request form. Index checks the user, the licence and visibility, then loads
 * the offering's live fields in Order and maps each one through Partial to a pair of partial-view
 * name and model, which the view renders in turn. Table fields take their column headings from
 * their query's live outputs ordered by ID, both in Partial and in TableHeadingsAction, which can
 * also be handed the headings directly.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;
using Evmeto.Web.AutomationCatalogue.ViewModels;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    /// <summary>An offering's request form: its fields, each shown by the partial its type calls for.</summary>
    [Authorize]
    public class OfferingController : BaseController
    {
        public OfferingController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        [HttpGet]
        public ActionResult Index(int? id)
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
                // Folders are excluded, since only type Offering opens here; a deleted or unknown
                // ID throws not-found, while an offering the user may not see redirects.
                var offering = db.Offerings.Include(o => o.Service).Include(o => o.Items)
                    .FirstOrDefault(o => o.ID == id && !o.Deleted && o.OfferingType == OfferingType.Offering);
                if (offering == null)
                {
                    throw Exceptions.ExceptionFactory.ResourceNotFound();
                }
                // Group visibility is checked in memory on the loaded offering.
                if (!CanSee(claims, offering))
                {
                    return new RedirectResult("~/Error/UnauthorizedRequest");
                }

                // List values and query outputs are included so that Partial can read them after
                // the query has run.
                var fields = db.Fields.Include(f => f.List.ListValues).Include(f => f.Query.QueryOutputs)
                    .Where(f => f.OfferingID == offering.ID && !f.Deleted).OrderBy(f => f.Order).ToList();
                ViewBag.Fields = fields.Select(Partial).ToList();
                ViewBag.RequiresExternalId = offering.RequiresExternalId;
                return View(offering);
            }
        }

        /// <summary>The column headings of a table field: the outputs of its query.</summary>
        public ActionResult TableHeadingsAction(int? fieldId, IList<string> headings)
        {
            using (var db = new ApplicationDbContext())
            {
                var queryId = db.Fields.Where(f => f.ID == fieldId).Select(f => f.QueryID).FirstOrDefault();
                // Headings passed in take precedence; otherwise the live outputs of the field's
                // query are used in ID order, the same order Partial uses.
                var columns = headings != null && headings.Count > 0
                    ? headings
                    : db.QueryOutputs.Where(o => o.QueryID == queryId && !o.Deleted).OrderBy(o => o.ID).Select(o => o.ColumnName).ToList();
                return PartialView("TableHeadingsAction", columns);
            }
        }

        /// <summary>The partial a field is shown by, with its model.</summary>
        private static KeyValuePair<string, object> Partial(Field field)
        {
            // A default value takes precedence over the field's stored value; Value is used only
            // when DefaultValue is null.
            var model = new FieldViewModel(field) { Value = field.DefaultValue ?? field.Value };
            if (field.List?.ListValues != null)
            {
                // Only live list values, in their Order.
                model.Values = field.List.ListValues.Where(v => !v.Deleted).OrderBy(v => v.Order).ToList();
            }
            switch (field.Type)
            {
                case FieldType.Date:
                    return new KeyValuePair<string, object>("_DatePickerView", model);
                case FieldType.Time:
                    return new KeyValuePair<string, object>("_TimePickerView", model);
                // All four list types share the _ListView partial.
                case FieldType.ListSingleSelection:
                case FieldType.ListMultipleSection:
                case FieldType.CheckBoxList:
                case FieldType.List:
                    return new KeyValuePair<string, object>("_ListView", model);
                // The five table types get a TableActionViewModel whose Values are the live output
                // column names of the field's query, or an empty list when there is no query or no
                // outputs.
                case FieldType.TableSingleSelection:
                case FieldType.TableMultipleSelection:
                case FieldType.TableDisplayOnly:
                case FieldType.QueryTable:
                case FieldType.QueryReadonlyTable:
                    return new KeyValuePair<string, object>("_TableActionView", new TableActionViewModel
                    {
                        Field = model,
                        QueryId = field.QueryID,
                        ShowTableHeadings = true,
                        Values = field.Query?.QueryOutputs?.Where(o => !o.Deleted).OrderBy(o => o.ID).Select(o => o.ColumnName).ToList() ?? new List<string>(),
                        Value = model.Value,
                    });
                // Any other type falls back to a text box.
                default:
                    return new KeyValuePair<string, object>("_TextBoxActionView", model);
            }
        }
    }
}
