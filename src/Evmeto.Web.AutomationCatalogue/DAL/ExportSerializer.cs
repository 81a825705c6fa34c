/*
 * Writes catalogue entities as indented JSON export documents and reads those documents back. Most
 * serializers create an ExportData per call and walk the given entities to collect the lists, list
 * values, queries, query parameters, field parameters and query outputs they refer to. These are
 * keyed by ID, so each shared item is stored only once. Each export is stamped with the local time
 * and the executing assembly's file version. The collecting helpers recurse: AddFields goes down
 * through offering Items, and AddQueryParameter follows parameters to the queries that produce
 * their outputs. The serializers change the objects passed in, trimming collections and clearing
 * query passwords.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Evmeto.Web.AutomationCatalogue.Models;
using Newtonsoft.Json;

namespace Evmeto.Web.AutomationCatalogue.DAL
{
    public static class ExportSerializer
    {
        /// <summary>
        /// Keeps only each service's non-deleted top-level offerings, those with no ItemParentID.
        /// The filtered list replaces service.Offerings on the caller's objects, so the trimmed
        /// collection persists after the call.
        /// </summary>
        public static void SerializeServices(StreamWriter streamWriter, List<Service> services)
        {
            if (services == null)
            {
                throw new ArgumentNullException("services");
            }

            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };
            var exportData = new ExportData();

            foreach (var service in services)
            {
                // Offerings with an ItemParentID are removed from this top-level list, but
                // AddFields still reaches offerings through each offering's Items.
                service.Offerings = service.Offerings
                    .Where(x => !x.Deleted && !x.ItemParentID.HasValue)
                    .ToList();

                // Collection runs after filtering, so only lists and queries used by the kept
                // offerings are gathered. The same ExportData is shared across all services, so a
                // list used by two services is exported once.
                AddFields(service.Offerings, exportData);
            }

            // Disposing the JsonTextWriter also closes the passed StreamWriter, because
            // CloseOutput defaults to true in Newtonsoft.Json. The caller cannot write to that
            // stream afterwards.
            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                // Lists and queries are collected without checking their own Deleted flag, so the
                // Where filters here drop any that are marked deleted. For example, a field that
                // points at a deleted list pulls the list into exportData, but the list is not
                // written.
                var serviceExport = new ServiceExport
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    Services = services,
                    Lists = exportData.Lists.Values.Where(x => !x.Deleted).ToList(),
                    ListValues = exportData.ListValues.Values.Where(x => !x.Deleted).ToList(),
                    Queries = exportData.Queries.Values.Where(x => !x.Deleted).ToList(),
                    QueryParameters = exportData.QueryParameters.Values.Where(x => !x.Deleted).ToList(),
                    FieldParameters = exportData.FieldParameters.Values.Where(x => !x.Deleted).ToList(),
                    QueryOutputs = exportData.QueryOutputs.Values.Where(x => !x.Deleted).ToList(),
                };

                jsonSerializer.Serialize(jsonWriter, serviceExport);
            }
        }

        /// <summary>
        /// Unlike SerializeServices, the offerings passed in are not filtered by Deleted or
        /// ItemParentID. AddFields still removes deleted fields from each offering and from its
        /// Items.
        /// </summary>
        public static void SerializeOfferings(StreamWriter streamWriter, List<Offering> offerings)
        {
            if (offerings == null)
            {
                throw new ArgumentNullException("offerings");
            }

            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };
            var exportData = new ExportData();

            AddFields(offerings, exportData);

            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                var offeringExport = new OfferingExport
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    Offerings = offerings,
                    Lists = exportData.Lists.Values.Where(x => !x.Deleted).ToList(),
                    ListValues = exportData.ListValues.Values.Where(x => !x.Deleted).ToList(),
                    Queries = exportData.Queries.Values.Where(x => !x.Deleted).ToList(),
                    QueryParameters = exportData.QueryParameters.Values.Where(x => !x.Deleted).ToList(),
                    FieldParameters = exportData.FieldParameters.Values.Where(x => !x.Deleted).ToList(),
                    QueryOutputs = exportData.QueryOutputs.Values.Where(x => !x.Deleted).ToList(),
                };

                jsonSerializer.Serialize(jsonWriter, offeringExport);
            }
        }

        /// <summary>
        /// Fields are written exactly as passed, including deleted ones. Only the lists and queries
        /// they reference go through the shared collection and the Deleted filters.
        /// </summary>
        public static void SerializeFields(StreamWriter streamWriter, List<Field> fields)
        {
            if (fields == null)
            {
                throw new ArgumentNullException("fields");
            }

            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };
            var exportData = new ExportData();

            AddListAndQuery(fields, exportData);

            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                var fieldExport = new FieldExport
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    Fields = fields,
                    Lists = exportData.Lists.Values.Where(x => !x.Deleted).ToList(),
                    ListValues = exportData.ListValues.Values.Where(x => !x.Deleted).ToList(),
                    Queries = exportData.Queries.Values.Where(x => !x.Deleted).ToList(),
                    QueryParameters = exportData.QueryParameters.Values.Where(x => !x.Deleted).ToList(),
                    FieldParameters = exportData.FieldParameters.Values.Where(x => !x.Deleted).ToList(),
                    QueryOutputs = exportData.QueryOutputs.Values.Where(x => !x.Deleted).ToList(),
                };

                jsonSerializer.Serialize(jsonWriter, fieldExport);
            }
        }

        /// <summary>
        /// The exported Queries come from exportData, not from the input list. As a result, each
        /// query's Password is blanked, duplicate input IDs collapse to one entry, and queries
        /// reached through parameter outputs are added. Queries marked deleted are left out.
        /// </summary>
        public static void SerializeQueries(StreamWriter streamWriter, List<Query> queries)
        {
            if (queries == null)
            {
                throw new ArgumentNullException("queries");
            }

            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };
            var exportData = new ExportData();

            // Each call shares exportData, so a query that was already pulled in as a dependency
            // of an earlier query is skipped.
            foreach (var query in queries)
            {
                AddQueryParameter(query, exportData);
            }

            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                var queryExport = new QueryExport()
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    Queries = exportData.Queries.Values.Where(x => !x.Deleted).ToList(),
                    QueryParameters = exportData.QueryParameters.Values.Where(x => !x.Deleted).ToList(),
                    FieldParameters = exportData.FieldParameters.Values.Where(x => !x.Deleted).ToList(),
                    QueryOutputs = exportData.QueryOutputs.Values.Where(x => !x.Deleted).ToList(),
                };

                jsonSerializer.Serialize(jsonWriter, queryExport);
            }
        }

        /// <summary>
        /// Lists are written as passed, including deleted ones. Only their non-deleted values are
        /// collected, and a value that appears in two lists is kept once by its ID.
        /// </summary>
        public static void SerializeLists(StreamWriter streamWriter, List<List> lists)
        {
            if (lists == null)
            {
                throw new ArgumentNullException("lists");
            }

            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };
            var exportData = new ExportData();

            foreach (var list in lists)
            {
                foreach (var listValue in list.ListValues.Where(x => !x.Deleted))
                {
                    if (!exportData.ListValues.ContainsKey(listValue.ID))
                    {
                        exportData.ListValues.Add(listValue.ID, listValue);
                    }
                }
            }

            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                var listExport = new ListExport()
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    Lists = lists,
                    ListValues = exportData.ListValues.Values.ToList(),
                };

                jsonSerializer.Serialize(jsonWriter, listExport);
            }
        }

        /// <summary>
        /// The values are written unfiltered and without a null check. A null argument produces an
        /// export whose ListValues is null.
        /// </summary>
        public static void SerializeListValues(StreamWriter streamWriter, List<ListValue> listValues)
        {
            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };

            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                var listExport = new ListValueExport()
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    ListValues = listValues,
                };

                jsonSerializer.Serialize(jsonWriter, listExport);
            }
        }

        /// <summary>
        /// Wiki items pass straight into the export with no filtering and no collection of related
        /// data.
        /// </summary>
        public static void SerializeWikiItems(StreamWriter streamWriter, List<WikiItem> wikiItems)
        {
            var jsonSerializer = new JsonSerializer() { Formatting = Formatting.Indented };

            using (JsonWriter jsonWriter = new JsonTextWriter(streamWriter))
            {
                var wikiItemExport = new WikiItemExport()
                {
                    Exported = DateTime.Now,
                    BuildVersion = GetAssemblyVersion(),
                    WikiItems = wikiItems,
                };

                jsonSerializer.Serialize(jsonWriter, wikiItemExport);
            }
        }

        /// <summary>
        /// Logs are written as a bare JSON array, with no Exported or BuildVersion envelope. Unlike
        /// the other serializers, this method neither flushes nor closes the StreamWriter.
        /// </summary>
        public static void SerializeLogs(StreamWriter streamWriter, List<Log> logs)
        {
            if (logs == null)
            {
                throw new ArgumentNullException("logs");
            }

            string json = JsonConvert.SerializeObject(logs, Formatting.Indented);

            streamWriter.Write(json);
        }

        /// <summary>
        /// Every exception raised while reading, such as malformed JSON or a type mismatch, is
        /// swallowed and null is returned. Callers must check for null and cannot see the cause.
        /// The other Deserialize methods follow the same pattern.
        /// </summary>
        public static ServiceExport DeserializeServices(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<ServiceExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static OfferingExport DeserializeOfferings(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<OfferingExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static FieldExport DeserializeFields(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<FieldExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ListExport DeserializeLists(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<ListExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ListValueExport DeserializeListValues(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<ListValueExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static QueryExport DeserializeQueries(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<QueryExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static WikiItemExport DeserializeWikiItems(JsonTextReader reader)
        {
            try
            {
                return new JsonSerializer().Deserialize<WikiItemExport>(reader);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Each offering's Fields is replaced with its non-deleted fields, and their lists and
        /// queries are collected. The method then calls itself on the offering's Items, and it does
        /// not filter those Items by Deleted.
        /// </summary>
        private static void AddFields(ICollection<Offering> offerings, ExportData exportData)
        {
            foreach (var serviceOffering in offerings)
            {
                serviceOffering.Fields = serviceOffering.Fields
                    .Where(x => !x.Deleted)
                    .ToList();

                AddListAndQuery(serviceOffering.Fields, exportData);

                AddFields(serviceOffering.Items, exportData);
            }
        }

        /// <summary>
        /// Each field adds its list first and then its query. Both go into the shared dictionaries,
        /// so repeated references are stored once.
        /// </summary>
        private static void AddListAndQuery(ICollection<Field> fields, ExportData exportData)
        {
            foreach (var serviceOfferingField in fields)
            {
                AddList(serviceOfferingField, exportData);
                AddQuery(serviceOfferingField, exportData);
            }
        }

        /// <summary>
        /// The ContainsKey test is repeated inside AddQueryParameter, and either check alone is
        /// enough to skip a query that has already been gathered.
        /// </summary>
        private static void AddQuery(Field serviceOfferingField, ExportData exportData)
        {
            if (serviceOfferingField.Query != null && !exportData.Queries.ContainsKey(serviceOfferingField.Query.ID))
            {
                AddQueryParameter(serviceOfferingField.Query, exportData);
            }
        }

        /// <summary>
        /// The list itself is added whatever its Deleted flag, and only its values are filtered.
        /// The output filters in the callers remove deleted lists afterwards.
        /// </summary>
        private static void AddList(Field serviceOfferingField, ExportData exportData)
        {
            if (serviceOfferingField.List != null && !exportData.Lists.ContainsKey(serviceOfferingField.List.ID))
            {
                exportData.Lists.Add(serviceOfferingField.List.ID, serviceOfferingField.List);

                // The value dictionary is shared across lists, so the ContainsKey check stops a
                // duplicate-key exception when two lists hold the same value ID.
                foreach (var listValue in serviceOfferingField.List.ListValues.Where(x => !x.Deleted))
                {
                    if (!exportData.ListValues.ContainsKey(listValue.ID))
                    {
                        exportData.ListValues.Add(listValue.ID, listValue);
                    }
                }
            }
        }

        /// <summary>
        /// Only outputs whose QueryID matches this query and that are not deleted are kept. Outputs
        /// already added through another query's parameter are skipped by ID.
        /// </summary>
        private static void AddQueryOutput(Query query, ExportData exportData)
        {
            var queryOutputs = query.QueryOutputs
                .Where(x => x.QueryID == query.ID && !x.Deleted);

            foreach (var queryOutput in queryOutputs)
            {
                if (!exportData.QueryOutputs.ContainsKey(queryOutput.ID))
                {
                    exportData.QueryOutputs.Add(queryOutput.ID, queryOutput);
                }
            }
        }

        /// <summary>
        /// The query is registered before its parameters are walked. So when a parameter's output
        /// leads back to a query that is already being processed, including this one, the
        /// ContainsKey checks end the recursion.
        /// </summary>
        private static void AddQueryParameter(Query query, ExportData exportData)
        {
            if (!exportData.Queries.ContainsKey(query.ID))
            {
                // The password is cleared on the caller's Query object before it is stored, so the
                // export never contains it.
                query.Password = "";

                exportData.Queries.Add(query.ID, query);

                // Parameters are filtered to those owned by this query and not deleted.
                var queryParameters = query.QueryParameters
                    .Where(x => x.QueryID == query.ID && !x.Deleted);

                foreach (var queryParameter in queryParameters)
                {
                    if (!exportData.QueryParameters.ContainsKey(queryParameter.ID))
                    {
                        exportData.QueryParameters.Add(queryParameter.ID, queryParameter);

                        // Each parameter's source output is exported together with the query that
                        // produces it. For example, if query A has parameter P whose output O
                        // belongs to query B, then O is added and B is processed recursively. B's
                        // own parameters, field parameters and outputs follow, so an import of A's
                        // export also supplies B.
                        if (!exportData.QueryOutputs.ContainsKey(queryParameter.QueryOutputID))
                        {
                            exportData.QueryOutputs.Add(queryParameter.QueryOutput.ID, queryParameter.QueryOutput);

                            if (!exportData.Queries.ContainsKey(queryParameter.QueryOutput.QueryID))
                            {
                                AddQueryParameter(queryParameter.QueryOutput.Query, exportData);
                            }
                        }
                    }
                }

                // Field parameters are filtered the same way and deduplicated by ID across all
                // queries in this export.
                var fieldParameters = query.FieldParameters
                    .Where(x => x.QueryID == query.ID && !x.Deleted);

                foreach (var fieldParameter in fieldParameters)
                {
                    if (!exportData.FieldParameters.ContainsKey(fieldParameter.ID))
                    {
                        exportData.FieldParameters.Add(fieldParameter.ID, fieldParameter);
                    }
                }

                // Outputs are added last. Any output already added as a parameter's source is
                // skipped by its ID.
                AddQueryOutput(query, exportData);
            }
        }

        /// <summary>
        /// The version comes from the file version resource of the executing assembly's file.
        /// FileVersion is null when the file has no version resource, and the exports then carry a
        /// null BuildVersion.
        /// </summary>
        private static string GetAssemblyVersion()
        {
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            return fileVersionInfo.FileVersion;
        }
    }
}
