/*
 * Converts submitted field values into stored request data. Each value is matched to a configured
 * Field, by Id first and then by exact name, and its text is then normalised according to that
 * field's type. BuildRequestData and BuildSecureRequestData walk the same input and share
 * GetField, so an unknown or ambiguous field throws in either one. Secure text boxes are stored as
 * empty text in the main data, and their raw text goes only to the secure list. Table selections
 * arrive as JSON arrays of name/value objects and are rebuilt as a table/row XML document before
 * RequestDataSerializer turns them into a string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Xml;
using Evmeto.AutomationPortal.Api.Domain.Exception;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Service;

/// <summary>
/// Builder for request data
/// </summary>
public class RequestInputDataBuilder
{
    /// <summary>
    /// Dates are re-emitted year first with invariant digits, so the stored text no longer depends
    /// on how the date was typed.
    /// </summary>
    private const string DateFormat = "yyyy-MM-dd";
    /// <summary>
    /// 12-hour clock with no leading zero, e.g. an input of 14:05 becomes "2:05 PM" under the
    /// invariant culture.
    /// </summary>
    private const string TimeFormat = "h:mm tt";
    /// <summary>
    /// The first two constants are XML element names for the table root and each row. The last two
    /// are the JSON property names read from each column object.
    /// </summary>
    private const string Table = "table";
    private const string Row = "row";
    private const string Name = "name";
    private const string Value = "value";

    /// <summary>
    /// Configured field definitions. Every lookup scans this list linearly.
    /// </summary>
    private readonly IList<Field> _fields;
    /// <summary>
    /// Copied as text onto Time fields only. It is never applied to the parsed time itself.
    /// </summary>
    private readonly int _timeZoneOffset;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fields"></param>
    /// <param name="timeZoneOffset"></param>
    public RequestInputDataBuilder(IList<Field> fields, int timeZoneOffset = 0)
    {
        _fields = fields;
        _timeZoneOffset = timeZoneOffset;
    }

    /// <summary>
    /// Build request data
    /// </summary>
    /// <param name="fieldValues"></param>
    /// <returns></returns>
    public RequestData BuildRequestData(IEnumerable<NewFieldValueResource> fieldValues)
    {
        var requestData = new List<RequestDataField>();
        foreach (var fieldValue in fieldValues)
        {
            // GetField throws for an unmatched or ambiguous value, so one bad entry aborts the
            // whole build and no partial RequestData is returned.
            var field = GetField(fieldValue);

            var fieldType = (FieldType)field.Type;
            // Display-only tables carry nothing to submit, so they are left out of the request
            // data entirely.
            if (fieldType == FieldType.TableDisplayOnly) continue;

            var requestDataField = new RequestDataField
            {
                Id = field.Id,
                Name = field.Name,
                Type = fieldType.ToString(),
                Value = GetFieldValue(field, fieldValue)
            };

            // The offset travels beside the time text, which stays unshifted, so a reader can
            // interpret it later.
            if (fieldType == FieldType.Time)
            {
                requestDataField.TimezoneOffset = _timeZoneOffset.ToString();
            }

            requestData.Add(requestDataField);
        }

        return new RequestData
        {
            RequestFields = requestData
        };
    }

    /// <summary>
    /// Build secure request data
    /// </summary>
    /// <param name="fieldValues"></param>
    /// <param name="requestId"></param>
    /// <returns></returns>
    public List<SecureRequestData> BuildSecureRequestData(IEnumerable<NewFieldValueResource> fieldValues, int requestId)
    {
        var requestData = new List<SecureRequestData>();
        foreach (var fieldValue in fieldValues)
        {
            // Every value is still resolved here, so unknown fields throw even though non-secure
            // ones are then skipped.
            var field = GetField(fieldValue);
            var fieldType = (FieldType)field.Type;

            if (fieldType != FieldType.SecureTextBox) continue;
            var secureRequestData = new SecureRequestData
            {
                RequestId = requestId,
                FieldId   = field.Id,
                Value     = fieldValue.Value?.ToString() ?? string.Empty
            };
            requestData.Add(secureRequestData);
        }

        return requestData;
    }

    /// <summary>
    /// Get field
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private Field GetField(NewFieldValueResource fieldValue)
    {
        // At least one identifier is required; a value with neither one cannot be matched.
        if (fieldValue.Id == null && fieldValue.Name == null)
        {
            throw new FieldValueException(Resources.MissingFiledNameAndId);
        }

        // Id wins. The name is tried only when no field has a matching Id, which includes an Id
        // that is given but unknown.
        var field = _fields.FirstOrDefault(f => f.Id == fieldValue.Id);
        if (field != null)
        {
            return field;
        }

        // The name comparison is case-sensitive. A null name matches nothing, so it falls through
        // to the InvalidField error. Two configured fields sharing a name make the name lookup
        // ambiguous and raise DuplicateField.
        var fields = _fields.Where(f => f.Name.Equals(fieldValue.Name, StringComparison.InvariantCulture)).ToList();
        if (fields.Count > 1)
        {
            throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.DuplicateField, fieldValue.Name));
        }

        field = fields.FirstOrDefault();

        if (field == null)
        {
           // The message shows the name when one is present and otherwise the Id, together with
           // the submitted value.
           throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidField, string.IsNullOrEmpty(fieldValue.Name) ? (object?)fieldValue.Id : fieldValue.Name, fieldValue.Value));
        }

        return field;
    }

    /// <summary>
    /// Get field value
    /// </summary>
    /// <param name="field"></param>
    /// <param name="newFieldValueResource"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string? GetFieldValue(Field field, NewFieldValueResource newFieldValueResource)
    {
        var fieldType = (FieldType)field.Type;
        var fieldValue = newFieldValueResource.Value;

        // Hidden fields ignore whatever was submitted and always take the field's configured
        // value.
        if (fieldType == FieldType.Hidden)
        {
            return  field.Value;
        }

        // Null and whitespace-only input become empty before any type check runs, so a blank date
        // or checkbox is accepted rather than failing to parse.
        if (fieldValue == null)
        {
            return string.Empty;
        }

        // When the value is a JsonElement, this is its text for a string and raw JSON for anything
        // else. An empty array therefore gives "[]", which is not blank and reaches the table
        // handlers.
        var requestValue = fieldValue.ToString();
        if (string.IsNullOrWhiteSpace(requestValue))
        {
            return string.Empty;
        }
        if (fieldType == FieldType.CheckBox)
        {
            return GetBoolValue(fieldValue, field);
        }

        if (fieldType == FieldType.Date)
        {
            return GetDateValue(fieldValue, field);
        }

        if (fieldType == FieldType.Time)
        {
            return GetTimeValue(fieldValue, field);
        }

        if (fieldType == FieldType.ListMultipleSelection)
        {
            return GetListMultiSelectValue(fieldValue, field);
        }

        if (fieldType == FieldType.TableDisplayOnly)
        {
            return string.Empty;
        }

        if (fieldType == FieldType.TableSingleSelection)
        {
            return GetTableSingleSelectValue(fieldValue, field);
        }

        if (fieldType == FieldType.TableMultipleSelection)
        {
            return GetTableMultiSelectValue(fieldValue, field);
        }

        // The secure text never enters the main request data; BuildSecureRequestData stores it
        // separately. Every remaining type passes through as its text.
        return fieldType == FieldType.SecureTextBox ? string.Empty : requestValue;
    }

    /// <summary>
    /// Get Bool
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string GetBoolValue(object fieldValue, Field field)
    {
        // Accepts "true"/"false" in any letter case and normalises the output, e.g. "TRUE" becomes
        // "True", while "1" or "yes" throws.
        if (bool.TryParse(fieldValue.ToString(), out var bValue))
        {
            return bValue.ToString();
        }

        throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidFieldValue, fieldValue, field.Name));
    }

    /// <summary>
    /// Get date
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string GetDateValue(object fieldValue, Field field)
    {
        // Parsing uses the current culture and the time part is dropped.
        if (DateTime.TryParse(fieldValue.ToString(), out var date))
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidFieldValue, fieldValue, field.Name));
    }

    /// <summary>
    /// Get time
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string GetTimeValue(object fieldValue, Field field)
    {
        // Any text DateTime can parse is accepted, and the date part is dropped, keeping only the
        // formatted clock time.
        if (DateTime.TryParse(fieldValue.ToString(), out var time))
        {
            return time.ToString(TimeFormat, CultureInfo.InvariantCulture);
        }

        throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidFieldValue,fieldValue, field.Name));
    }

    /// <summary>
    /// Get list multiselect value
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string GetListMultiSelectValue(object fieldValue, Field field)
    {
        // fieldValue may be a string
        if (fieldValue is JsonElement stringElement && stringElement.ValueKind == JsonValueKind.String)
        {
            // A comma-separated string is re-split and trimmed, e.g. "a , b,c" becomes "a,b,c".
            return FormatMultiSelectValue(stringElement.ToString()!);
        }

        // It may also be a string array, which we join into a multiselect string
        if (fieldValue is JsonElement arrayElement && arrayElement.ValueKind == JsonValueKind.Array)
        {
            var array = arrayElement.EnumerateArray();
            // Array items are joined as they are, without trimming. A string item gives its text
            // and any other item its raw JSON, e.g. ["a","b"] becomes "a,b". Any other JSON kind,
            // or a value that is not a JsonElement, falls through to the exception.
            return FormatMultiSelectValue(array.Select(item => item.ToString()!));
        }

        throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidFieldValue, fieldValue, field.Name));
    }

    /// <summary>
    /// Formats multi select string
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string FormatMultiSelectValue(string value)
    {
        // format multiselect response text strings
        var formattedValues = value.Split(',').ToList();
        // Only surrounding whitespace is removed. Empty entries such as those from "a,,b" stay in
        // place.
        formattedValues = formattedValues.Select(s => s.Trim()).ToList();
        return FormatMultiSelectValue(formattedValues);
    }

    private static string FormatMultiSelectValue(IEnumerable<string> enumerable)
    {
        return string.Join(',', enumerable);
    }

    /// <summary>
    /// Get table single select value
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string GetTableSingleSelectValue(object fieldValue, Field field)
    {
        // A single selection is one row: an array of column objects. For example,
        // [{"name":"Col","value":"x"}] becomes <table><row><Col>x</Col></row></table> before
        // serialisation.
        if (fieldValue is JsonElement jsonRow && jsonRow.ValueKind == JsonValueKind.Array)
        {
            var xmlDoc = BuildTableSingleSelectXmlDoc(jsonRow);
            return RequestDataSerializer.Serialize(xmlDoc);
        }

        throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidFieldValue, fieldValue, field.Name));
    }

    /// <summary>
    /// Build table single select xml doc
    /// </summary>
    /// <param name="jsonRow"></param>
    /// <returns></returns>
    private static XmlDocument BuildTableSingleSelectXmlDoc(JsonElement jsonRow)
    {
        // The table element is appended as the document root so that AddRow can attach rows
        // beneath it.
        var xmlDoc = new XmlDocument();

        var xmlTable = xmlDoc.CreateElement(Table);
        xmlDoc.AppendChild(xmlTable);

        AddRow(jsonRow, xmlTable, xmlDoc);

        return xmlDoc;
    }

    /// <summary>
    /// Get Table multiselect value
    /// </summary>
    /// <param name="fieldValue"></param>
    /// <param name="field"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static string GetTableMultiSelectValue(object fieldValue, Field field)
    {
        // A multiple selection is an array of rows, each row itself an array of column objects.
        if (fieldValue is JsonElement jsonRows && jsonRows.ValueKind == JsonValueKind.Array)
        {
            var xmlDoc = BuildTableMultiSelectXmlDoc(jsonRows);
            return RequestDataSerializer.Serialize(xmlDoc);
        }

        throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidFieldValue, fieldValue, field.Name));
    }

    /// <summary>
    /// Build table multiselect xml doc
    /// </summary>
    /// <param name="jsonRows"></param>
    /// <returns></returns>
    private static XmlDocument BuildTableMultiSelectXmlDoc(JsonElement jsonRows)
    {
        var xmlDoc = new XmlDocument();

        var xmlTable = xmlDoc.CreateElement(Table);
        xmlDoc.AppendChild(xmlTable);

        // Each element must itself be an array, because AddRow enumerates it as one; rows are kept
        // in input order.
        foreach (var jsonRow in jsonRows.EnumerateArray())
        {
            AddRow(jsonRow, xmlTable, xmlDoc);
        }

        return xmlDoc;
    }

    /// <summary>
    /// Add table row to xml doc
    /// </summary>
    /// <param name="jsonRow"></param>
    /// <param name="xmlTable"></param>
    /// <param name="xmlDoc"></param>
    private static void AddRow(JsonElement jsonRow, XmlNode xmlTable, XmlDocument xmlDoc)
    {
        // An empty column array still produces an empty row element.
        var xmlRow = xmlDoc.CreateElement(Row);
        xmlTable.AppendChild(xmlRow);

        foreach (var element in jsonRow.EnumerateArray())
        {
            // The JSON "name" becomes an XML element name, so it must be a valid XML name or
            // CreateElement throws. The value's text becomes the element content.
            var name = GetProperty(element, Name).ToString();
            var value = GetProperty(element, Value).ToString();
            var xmlColumn = xmlDoc.CreateElement(name);
            xmlColumn.InnerText = value;
            xmlRow.AppendChild(xmlColumn);
        }
    }

    /// <summary>
    /// Helper to return the property info for a given property and throw FieldValueException if the property is not found.
    /// </summary>
    /// <param name="jsonElement"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    /// <exception cref="FieldValueException"></exception>
    private static JsonElement GetProperty(JsonElement jsonElement, string name)
    {
        try
        {
            // JsonElement.GetProperty throws KeyNotFoundException for a missing property. That is
            // turned into FieldValueException so callers see one error type for bad input.
            return jsonElement.GetProperty(name);
        }
        catch (KeyNotFoundException)
        {
            throw new FieldValueException(string.Format(CultureInfo.InvariantCulture, Resources.InvalidJsonProperty, name));
        }
    }
}
