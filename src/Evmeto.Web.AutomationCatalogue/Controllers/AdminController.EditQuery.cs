/*
 * Edits a stored query and its three child lists: query parameters, text (field) parameters and
 * outputs. The GET action loads the query's rows that are not marked deleted and writes each list
 * as a JSON array string for the view. The POST action reads those arrays back, updates rows by id
 * or adds rows whose id is 0, and marks the rows named in the deleted-id lists as deleted. Both
 * actions first require an admin or dev-authorized user. The JSON property names written by GET
 * are the names POST reads, so a change to one side must be made on both.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Evmeto.Web.AutomationCatalogue.Exceptions;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Utils;
using System.Security.Principal;
using System.Data;
using Evmeto.Web.AutomationCatalogue.ViewModels;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Evmeto.Web.AutomationCatalogue.Controllers
{
    public partial class AdminController : BaseController
    {
        /// <summary>
        /// Shows the edit form for one query, with its child rows as JSON array strings.
        /// </summary>
        [HttpGet]
        public ActionResult EditQuery(int? id) 
        {
            // Only allowed for Admins and DevAdmins
            var claims = AuthorizationHelper.CreateClaims(User);

            // A user who fails the role check is redirected, not sent an exception, and no license
            // or portal work is done for them.
            if (!claims.IsAdmin() && !claims.IsDevAuthorized())
            {
                return Redirect("~/Error/UnauthorizedRequest");
            }

            ValidateLicense(claims, false);
            SetPortalSettings(claims);

            // A missing id is rejected before any database work.
            if (id == null)
            {
                throw ExceptionFactory.BadRequest();
            }

            using (var db = new ApplicationDbContext())
            {
                // Find looks up the primary key; an unknown id ends in a not-found exception
                // rather than an empty form.
                Query query = db.Queries.Find(id);
                if (query == null)
                {
                    throw ExceptionFactory.ResourceNotFound();
                }

                // Rows flagged Deleted are left out, so the form only ever lists live rows and
                // their ids.
                List<QueryParameter> queryParameters = db.QueryParameters.Where(x => x.QueryID == query.ID && x.Deleted == false).ToList();
                List<FieldParameter> fieldParameters = db.FieldParameters.Where(x => x.QueryID == query.ID && x.Deleted == false).ToList();
                List<QueryOutput> queryOutputs = db.QueryOutputs.Where(x => x.QueryID == query.ID && x.Deleted == false).ToList();
 
                using (var writer = new JTokenWriter())
                {
                    writer.WriteStartArray();
                    foreach (var queryParameter in queryParameters)
                    {
                        // Each parameter costs two more lookups: the output it takes its value
                        // from, then the query owning that output. For example, a parameter with
                        // QueryOutputID 7 finds output 7, and if that output has QueryID 3, query
                        // 3's name is shown as the source.
                        var sourceOutput = db.QueryOutputs
                            .Where(x => x.ID == queryParameter.QueryOutputID)
                            .FirstOrDefault();
                        // With no matching output there is no source query either, so both stay
                        // null.
                        var sourceQuery = sourceOutput == null ? null : db.Queries.Where(x => x.ID == sourceOutput.QueryID).FirstOrDefault();
                        writer.WriteStartObject();
 
                        writer.WritePropertyName("ParameterId");
                        writer.WriteValue(queryParameter.ID);
 
                        writer.WritePropertyName("ParameterName");
                        writer.WriteValue(queryParameter.ParameterName);
 
                        // When there is no source, ids are written as 0 and names as empty
                        // strings, so every object carries all six properties. POST later stores
                        // SourceQueryOutputId 0 back as the QueryOutputID.
                        writer.WritePropertyName("SourceQueryId");
                        if (sourceQuery != null)
                        {
                            writer.WriteValue(sourceQuery.ID);
                        }
                        else
                        {
                            writer.WriteValue(0);
                        }
                        
                        writer.WritePropertyName("SourceQuery");
                        if (sourceQuery != null)
                        {
                            writer.WriteValue(sourceQuery.Name);
                        }
                        else
                        {
                            writer.WriteValue("");
                        }

                        writer.WritePropertyName("SourceQueryOutputId");
                        if (sourceOutput != null)
                        {
                            writer.WriteValue(sourceOutput.ID);
                        }
                        else
                        {
                            writer.WriteValue(0);
                        }

                        writer.WritePropertyName("SourceQueryOutput");
                        if (sourceOutput != null)
                        {
                            writer.WriteValue(sourceOutput.ColumnName);
                        }
                        else
                        {
                            writer.WriteValue("");
                        }

                        writer.WriteEndObject();
                    }

                    writer.WriteEndArray();
                    // Once the outer array is closed, the writer's Token is that root array, so
                    // the cast holds because the writer began with WriteStartArray.
                    JArray queryParameterArray = (JArray)writer.Token;

                    // Each list gets its own writer. The nesting keeps all three inside the
                    // database scope until the view model is built.
                    using (var textWriter = new JTokenWriter())
                    {
                        textWriter.WriteStartArray();
                        foreach (var fieldParameter in fieldParameters)
                        {
                            textWriter.WriteStartObject();

                            textWriter.WritePropertyName("ParameterId");
                            textWriter.WriteValue(fieldParameter.ID);

                            textWriter.WritePropertyName("ParameterName");
                            textWriter.WriteValue(fieldParameter.ParameterName);

                            // FieldName is sent under the key TextFieldName, and POST reads it
                            // from the same key.
                            textWriter.WritePropertyName("TextFieldName");
                            textWriter.WriteValue(fieldParameter.FieldName);

                            textWriter.WriteEndObject();
                        }

                        textWriter.WriteEndArray();
                        JArray textParameterArray = (JArray)textWriter.Token;

                        using (var outputWriter = new JTokenWriter())
                        {
                            outputWriter.WriteStartArray();
                            foreach (var queryOutput in queryOutputs)
                            {
                                outputWriter.WriteStartObject();

                                outputWriter.WritePropertyName("OutputId");
                                outputWriter.WriteValue(queryOutput.ID);

                                outputWriter.WritePropertyName("OutputName");
                                outputWriter.WriteValue(queryOutput.ColumnName);

                                outputWriter.WriteEndObject();
                            }
                            outputWriter.WriteEndArray();
                            JArray queryOutputArray = (JArray)outputWriter.Token;

                            // The view gets the arrays as JSON text, and the posted form sends
                            // that text back in the same properties.
                            return View(new QueryRequest
                            {
                                Query = query,
                                QueryParameters = queryParameterArray.ToString(),
                                TextParameters = textParameterArray.ToString(),
                                QueryOutputs = queryOutputArray.ToString()
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the query of the form with its query parameters, text parameters and outputs (new ones
        /// have id 0), marks the ones removed on the form deleted, and returns to the query list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EditQuery(QueryRequest queryRequest, bool userVariable = false, bool computerVariable = false)
        {
            // Same role check as GET; the anti-forgery attribute has already run by this point.
            var claims = AuthorizationHelper.CreateClaims(User);
            if (!claims.IsAdmin() && !claims.IsDevAuthorized())
            {
                return Redirect("~/Error/UnauthorizedRequest");
            }
            ValidateLicense(claims, false);
            // A body without a Query cannot name the row to update, so it is rejected as a bad
            // request.
            if (queryRequest?.Query == null)
            {
                throw ExceptionFactory.BadRequest();
            }
            // An invalid model re-renders the posted form unchanged, with no database work.
            if (!ModelState.IsValid)
            {
                SetPortalSettings(claims);
                return View(queryRequest);
            }
            using (var db = new ApplicationDbContext())
            {
                // The posted Query is not saved directly. Its fields are copied onto the tracked
                // row loaded here, so any property not copied below keeps its stored value.
                Query query = db.Queries.Find(queryRequest.Query.ID);
                if (query == null)
                {
                    throw ExceptionFactory.ResourceNotFound();
                }
                var posted = queryRequest.Query;
                query.Name = posted.Name;
                query.Description = posted.Description;
                query.DataSource = posted.DataSource;
                query.InitialCatalog = posted.InitialCatalog;
                query.AuthenticationType = posted.AuthenticationType;
                query.Login = posted.Login;
                // An empty password box keeps the stored password.
                if (!string.IsNullOrEmpty(posted.Password))
                {
                    query.Password = posted.Password;
                }
                query.SqlQuery = posted.SqlQuery;
                query.CommandType = posted.CommandType;
                // The two checkboxes become flags: both ticked gives User | ClientHostName, only
                // the second gives ClientHostName, neither gives 0.
                query.ClientVariables = (userVariable ? ClientVariables.User : 0) | (computerVariable ? ClientVariables.ClientHostName : 0);
                // The update time is stored in UTC.
                query.Updated = System.DateTime.UtcNow;

                // A null array string counts as an empty list. Malformed JSON, or an element that
                // is not an object, throws before SaveChanges, so nothing is stored.
                foreach (JObject row in JArray.Parse(queryRequest.QueryParameters ?? "[]"))
                {
                    // Rows are looked up within this query, as the delete loops do; an id of another query's row is passed over.
                    var rowId = (int)row["ParameterId"];
                    // Id 0 adds a new parameter tied to this query; Add returns that entity so the
                    // fields below fill it in. Any other id must belong to this query, or the row
                    // is skipped.
                    var parameter = rowId == 0 ? db.QueryParameters.Add(new QueryParameter { QueryID = query.ID }) : db.QueryParameters.FirstOrDefault(x => x.ID == rowId && x.QueryID == query.ID);
                    if (parameter == null)
                    {
                        continue;
                    }
                    parameter.ParameterName = (string)row["ParameterName"];
                    // SourceQueryOutputId is stored as sent, including 0 when GET found no source.
                    parameter.QueryOutputID = (int)row["SourceQueryOutputId"];
                }
                foreach (JObject row in JArray.Parse(queryRequest.TextParameters ?? "[]"))
                {
                    var rowId = (int)row["ParameterId"];
                    // Same add-or-find rule as the query parameters, for text parameters.
                    var parameter = rowId == 0 ? db.FieldParameters.Add(new FieldParameter { QueryID = query.ID }) : db.FieldParameters.FirstOrDefault(x => x.ID == rowId && x.QueryID == query.ID);
                    if (parameter == null)
                    {
                        continue;
                    }
                    parameter.ParameterName = (string)row["ParameterName"];
                    parameter.FieldName = (string)row["TextFieldName"];
                }
                foreach (JObject row in JArray.Parse(queryRequest.QueryOutputs ?? "[]"))
                {
                    var rowId = (int)row["OutputId"];
                    // Outputs follow the same rule, keyed by OutputId.
                    var output = rowId == 0 ? db.QueryOutputs.Add(new QueryOutput { QueryID = query.ID }) : db.QueryOutputs.FirstOrDefault(x => x.ID == rowId && x.QueryID == query.ID);
                    if (output == null)
                    {
                        continue;
                    }
                    output.ColumnName = (string)row["OutputName"];
                }
                // Deletions run after the updates, so a row that is both posted and listed as
                // deleted ends up Deleted. Rows added with id 0 have no id yet and cannot be
                // listed here. Ids accepts "[3,\"5\"]" or "3,5", giving 3 and 5 either way; null
                // or "[]" gives none, and a non-numeric entry makes int.Parse throw.
                foreach (var id in Ids(queryRequest.DeletedQueryParameters))
                {
                    // Rows are flagged, not removed, and an id that belongs to another query
                    // matches nothing.
                    db.QueryParameters.Where(x => x.ID == id && x.QueryID == query.ID).ToList().ForEach(x => x.Deleted = true);
                }
                foreach (var id in Ids(queryRequest.DeletedTextParameters))
                {
                    db.FieldParameters.Where(x => x.ID == id && x.QueryID == query.ID).ToList().ForEach(x => x.Deleted = true);
                }
                foreach (var id in Ids(queryRequest.DeletedQueryOutputs))
                {
                    db.QueryOutputs.Where(x => x.ID == id && x.QueryID == query.ID).ToList().ForEach(x => x.Deleted = true);
                }
                // One SaveChanges writes the query fields, the new and edited rows and the
                // deletion flags together. An exception earlier leaves the database unchanged.
                db.SaveChanges();
            }
            // After a successful save the user returns to the query list, not the edit form.
            return RedirectToAction("Queries");
        }

        /// <summary>The ids of a JSON array or a comma-separated list.</summary>
        private static IEnumerable<int> Ids(string ids) =>
            (ids ?? "").Trim('[', ']', ' ').Split(',').Select(id => id.Trim(' ', '"')).Where(id => id.Length > 0).Select(int.Parse).ToList();
    }
}
