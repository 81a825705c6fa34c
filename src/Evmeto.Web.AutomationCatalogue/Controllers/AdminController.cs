/*
 * Admin pages for editing one field of an offering. The GET EditField action loads the field and
 * its offering and checks that they belong together. It asks the SQL Server catalog whether
 * SecureRequestData.Value is encrypted and fills ViewBag with offering, service and folder data
 * for the view. GetLists and the query-picker actions render child pickers, taking the current
 * selection from the parent view's Field model. The POST EditField action sets some flags, rejects
 * a second selection field on a query that has outputs, saves when the model state is valid and
 * otherwise shows the form again. Every action first requires admin or dev authorization and
 * redirects to the unauthorized page without it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Exceptions;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    public partial class AdminController : BaseController
    {
        public AdminController(IAuthorizationHelper authorizationHelper) : base(authorizationHelper)
        {
        }

        [HttpGet]
        public ActionResult EditField(int? offeringId, int? fieldId)
        {
            IUserClaim localUser = AuthorizationHelper.CreateClaims(User);

            if (!localUser.IsAdmin() && !localUser.IsDevAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(localUser, false);

            // Missing ids are only checked after authorization, so an unauthorized caller is
            // redirected even when the ids are missing.
            if (offeringId == null || fieldId == null)
            {
                throw ExceptionFactory.BadRequest();
            }

            using (var db = new ApplicationDbContext())
            {
                Field field = db.Fields.Find(fieldId);
                Offering offering = db.Offerings.Find(offeringId);
                // A field whose OfferingID differs from the requested offering is treated as not
                // found, the same as an unknown id.
                if (field == null || offering == null || field.OfferingID != offering.ID)
                {
                    throw ExceptionFactory.ResourceNotFound();
                }

                // Lists the names of the encrypted columns of the SecureRequestData table, joined
                // through their column encryption keys; the secure text box is enabled only when
                // one of those names is exactly "Value".
                List<string> columnsWithEncryption = db.Database.SqlQuery<string>("SELECT c.name AS ColumnName FROM sys.columns c INNER JOIN sys.column_encryption_keys k ON c.column_encryption_key_id = k.column_encryption_key_id INNER JOIN sys.tables t ON c.object_id = t.object_id " +
                                                                                  "WHERE encryption_type IS NOT NULL and t.name = 'SecureRequestData'").ToList();
                ViewBag.ActivateSecureTextBox = columnsWithEncryption.Contains("Value");

                SetPortalSettings(localUser);
                // The list or query of a field that requests already use can no longer be changed.
                ViewBag.RequestExistForOffering = db.Requests.Any(r => r.OfferingID == offering.ID);
                // The GET page never flags a query with outputs; only the POST conflict path sets
                // this to true.
                ViewBag.OutputExistsForQuery = false;
                ViewBag.OfferingId = offering.ID;
                ViewBag.OfferingIcon = offering.Icon;
                ViewBag.OfferingName = offering.Name;
                ViewBag.ServiceId = offering.ServiceID;
                // The service and parent folder are read inside the using block, while db is still
                // open.
                ViewBag.ServiceIcon = offering.Service.Icon;
                ViewBag.ServiceName = offering.Service.Name;
                // Folder entries are set only when the offering has a parent, so the view gets no
                // folder values for top-level offerings.
                if (offering.ItemParentID.HasValue)
                {
                    ViewBag.OfferingFolderName = offering.ItemParent.Name;
                    ViewBag.OfferingFolderId = offering.ItemParent.ID;
                }
                return View(field);
            }
        }

        /// <summary>
        /// The list picker of a list field: the live lists of the type asked for. The field partials name
        /// the type and the disabling flag in two ways (Type/DisableLists and fieldType/requestExistForOffering).
        /// </summary>
        public ActionResult GetLists(ListType? type, ListType? fieldType, bool? disableLists, bool? requestExistForOffering)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAdmin() && !claims.IsDevAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            // type takes precedence over fieldType; when both are null, lists of every type are
            // returned.
            var listType = type ?? fieldType;
            using (var db = new ApplicationDbContext())
            {
                // The first non-null flag wins, for example disableLists null and
                // requestExistForOffering true gives true; both null gives false.
                ViewBag.DisableLists = disableLists ?? requestExistForOffering ?? false;
                // This has a value only when the picker is rendered as a child action of a view
                // whose model is a Field; when called directly, SelectedId is null.
                ViewBag.SelectedId = (ControllerContext.ParentActionViewContext?.ViewData.Model as Field)?.ListID;
                // Deleted lists are left out and the rest are sorted by name.
                return PartialView("GetLists", db.Lists.Where(l => !l.Deleted && (listType == null || l.Type == listType)).OrderBy(l => l.Name).ToList());
            }
        }

        /// <summary>The query picker of a single-selection field.</summary>
        public ActionResult GetQueriesForSingleSelection(bool? requestExistForOffering, bool? disableSelect) =>
            QueryPicker(requestExistForOffering ?? disableSelect ?? false);

        /// <summary>The query picker of a multiple-selection field.</summary>
        public ActionResult GetQueriesForMultiSelection(bool? disableSelect, bool? requestExistForOffering) =>
            QueryPicker(disableSelect ?? requestExistForOffering ?? false);

        /// <summary>
        /// The two public pickers resolve their flags in opposite order: with disableSelect false
        /// and requestExistForOffering true, the single-selection picker is disabled and the
        /// multiple-selection picker is not.
        /// </summary>
        private ActionResult QueryPicker(bool disableSelect)
        {
            var claims = AuthorizationHelper.GetClaims(User);
            if (!claims.IsAdmin() && !claims.IsDevAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }
            using (var db = new ApplicationDbContext())
            {
                // The flag is stored under RequestExistForOffering, the key the _QueryPicker
                // partial is given.
                ViewBag.RequestExistForOffering = disableSelect;
                ViewBag.SelectedId = (ControllerContext.ParentActionViewContext?.ViewData.Model as Field)?.QueryID;
                return PartialView("_QueryPicker", db.Queries.Where(q => !q.Deleted).OrderBy(q => q.Name).ToList());
            }
        }

        /// <summary>
        /// Only the listed properties are bound from the form, and Created is among them.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditField([Bind(Include = "ID, Name, Created, Updated, HelpText, DefaultValue, Regex, RegexFlags, Type, Required, ReadOnly, Order, Deleted, OfferingID, ListID, QueryID, Value, IsQueryInput, Masked, ConfirmPassword")] Field field)
        {
            if (field == null)
            {
                throw new ArgumentNullException("field");
            }

            IUserClaim localUser = AuthorizationHelper.CreateClaims(User);

            // Check for permissions
            if (!localUser.IsAdmin() && !localUser.IsDevAuthorized())
            {
                return new RedirectResult("~/Error/UnauthorizedRequest");
            }

            // Check user quotas
            ValidateLicense(localUser, false);

            // The offering is looked up from the posted OfferingID, and the same id is used for
            // the redirect after a save.
            int offeringId = field.OfferingID;

            //if Checkbox or Radio button only allow true or false
            if (field.Type == FieldType.CheckBox || field.Type == FieldType.RadioButton)
            {
                field.Required = true;
            }

            using (var db = new ApplicationDbContext())
            {
                Offering offering = db.Offerings.Find(offeringId);
                if (offering == null)
                {
                    throw ExceptionFactory.ResourceNotFound();
                }

                // sys.columns SQL Server catalog view
                // which is used to return information about every column in a table, joined here to the column encryption keys
                // here we are checking wether any of the encrypted columns of 'SecureRequestData' is named as 'Value'
                List<string> columnsWithEncryption = db.Database.SqlQuery<string>("SELECT c.name AS ColumnName FROM sys.columns c INNER JOIN sys.column_encryption_keys k ON c.column_encryption_key_id = k.column_encryption_key_id INNER JOIN sys.tables t ON c.object_id = t.object_id " +
                                                                                  "WHERE encryption_type IS NOT NULL and t.name = 'SecureRequestData'").ToList();
                // if the column named as 'Value' is encrypted, display the secured text box which masks the user's input 
                ViewBag.ActivateSecureTextBox = columnsWithEncryption.Any() && columnsWithEncryption.Contains("Value");
                
                // Only the four table and list selection types are checked for a shared query.
                if (field.Type == FieldType.TableMultipleSelection || field.Type == FieldType.TableSingleSelection || field.Type == FieldType.ListSingleSelection || field.Type == FieldType.ListMultipleSection)
                {
                    // Finds other non-deleted fields of the same offering that use the same
                    // QueryID, leaving out the field being edited.
                    var fieldResults = db.Fields.Where(x => x.ID != field.ID && x.QueryID == field.QueryID && x.OfferingID == field.OfferingID && x.Deleted == false);
                    var outputResults = db.QueryOutputs.Where(x => x.Deleted == false && x.QueryID == field.QueryID);
                    // The edit is refused only when such a field exists and the query also has
                    // non-deleted outputs; the form is shown again and nothing is saved.
                    if (fieldResults.Any() && outputResults.Any())
                    {
                        SetPortalSettings(localUser);
                        //Cannot have more than one Table/List multiple or single selection field
                        ViewBag.RequestExistForOffering = false;
                        //Cannot have more than one Query
                        ViewBag.OutputExistsForQuery = true;
                        ViewBag.OfferingId = offering.ID;
                        ViewBag.OfferingIcon = offering.Icon;
                        ViewBag.OfferingName = offering.Name;
                        ViewBag.ServiceId = offering.ServiceID;
                        ViewBag.ServiceIcon = offering.Service.Icon;
                        ViewBag.ServiceName = offering.Service.Name;
                        // This path loads every list, deleted ones included.
                        ViewBag.Lists = db.Lists.ToList();
                        return View(field);
                    }
                }

                // set the new Updated value used for version refresh detection
                field.Updated = DateTime.Now.ToUniversalTime();

                // This runs after the conflict check, so a refused edit shows the posted Required
                // value, apart from check boxes and radio buttons, which were forced to required
                // above.
                if (field.IsQueryInput)
                {
                    field.Required = true;
                }

                if (ModelState.IsValid)
                {
                    // Marking the whole entity Modified writes every mapped column from the posted
                    // values, not only the ones that changed.
                    db.Entry(field).State = EntityState.Modified;
                    db.SaveChanges();
                    // After a save the browser is sent to the offering's details page.
                    return RedirectToAction("OfferingDetails", new { id = offeringId });
                }

                // Invalid model state brings the form back with the offering, service and folder
                // data filled in again.
                SetPortalSettings(localUser);
                ViewBag.RequestExistForOffering = false;
                ViewBag.OutputExistsForQuery = false;
                ViewBag.OfferingId = offering.ID;
                ViewBag.OfferingIcon = offering.Icon;
                ViewBag.OfferingName = offering.Name;
                ViewBag.ServiceId = offering.ServiceID;
                ViewBag.ServiceIcon = offering.Service.Icon;
                ViewBag.ServiceName = offering.Service.Name;
                ViewBag.Lists = db.Lists.ToList();
                if (offering.ItemParentID.HasValue)
                {
                    ViewBag.OfferingFolderName = offering.ItemParent.Name;
                    ViewBag.OfferingFolderId = offering.ItemParent.ID;
                }
            }
            // Reached only when the model state is invalid; the field is shown with the values set
            // above.
            return View(field);
        }
    }
}
