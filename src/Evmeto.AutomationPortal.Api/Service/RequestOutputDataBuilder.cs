/*
 * Rebuilds API field values from stored request data, matching each stored field to the configured
 * fields by Id only. Fields no longer configured and display-only tables are dropped. Secure text
 * boxes are dropped when no secure list is supplied and are otherwise filled from that list.
 * Checkbox text is parsed back to a bool, table XML is parsed back into rows of name/value pairs,
 * and every other value is returned as its stored text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Evmeto.AutomationPortal.Api.Resource;

namespace Evmeto.AutomationPortal.Api.Service;

/// <summary>
/// Builder for request data
/// </summary>
public class RequestOutputDataBuilder
{
    private readonly IList<Field> _fields;

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="fields"></param>
    public RequestOutputDataBuilder(IList<Field> fields)
    {
        _fields = fields;
    }

    /// <summary>
    /// Build request data
    /// </summary>
    /// <param name="requestData"></param>
    /// <param name="secureRequestData"></param>
    /// <returns></returns>
    public IList<FieldValueResource> BuildFieldData(RequestData requestData, List<SecureRequestData>? secureRequestData)
    {
        // A null input returns null rather than an empty list.
        if (requestData == null)
        {
            return null;
        }
        var fields = new List<FieldValueResource>();
        
        foreach (var requestField in requestData.RequestFields)
        {
            // There is no fallback by name here, unlike the input side; a stored field whose Id is
            // no longer configured is silently skipped.
            var field = _fields.FirstOrDefault(f => f.Id == requestField.Id);
            if (field == null) continue;

            var fieldType = (FieldType)field.Type;
            if (fieldType == FieldType.TableDisplayOnly) continue;
            // Without a secure list the field is omitted altogether. With a list but no entry for
            // this field, its Value comes back null.
            if (fieldType == FieldType.SecureTextBox && secureRequestData == null) continue;

            var newField = new FieldValueResource
            {
                Id = field.Id,
                Value = GetFieldValue(field, requestField, secureRequestData),
                Name = field.Name,
                TimezoneOffset = requestField.TimezoneOffset,
                Type = fieldType.ToString()
            };
            fields.Add(newField);
        }

        return fields;
    }

    /// <summary>
    /// Get field value
    /// </summary>
    /// <param name="field"></param>
    /// <param name="requestField"></param>
    /// <param name="secureRequestData"></param>
    /// <returns></returns>
    private static object? GetFieldValue(Field field, RequestDataField requestField, List<SecureRequestData>? secureRequestData)
    {
        var fieldType = (FieldType)field.Type;
        var value = requestField.Value;

        // Checked before the null and blank tests, because the main data holds only empty text for
        // secure fields.
        if(fieldType == FieldType.SecureTextBox)
        {
            return GetSecureTextBoxValue(requestField, secureRequestData);
        }
            
        if (value == null)
        {
            return null;
        }

        if (string.IsNullOrWhiteSpace(value))
        {
            return string.Empty;
        }

        if (fieldType == FieldType.CheckBox)
        {
            // bool.Parse throws FormatException on any text other than true or false; the input
            // side stores "True" or "False".
            return bool.Parse(value);
        }

        if (fieldType == FieldType.TableSingleSelection)
        {
            return  GetTableSingleSelectValue(value);
        }

        if (fieldType == FieldType.TableMultipleSelection)
        {
            return GetTableMultiSelectValue(value);
        }

        return  value;
    }

    private static object? GetSecureTextBoxValue(RequestDataField requestField, IEnumerable<SecureRequestData>? secureRequestData)
    {
        var secureRequestDataValue = secureRequestData?.FirstOrDefault(sd => sd.FieldId == requestField.Id);
        return secureRequestDataValue?.Value;
    }

    /// <summary>
    /// Get single select table value
    /// </summary>
    /// <param name="xmlValue"></param>
    /// <returns></returns>
    private static object? GetTableSingleSelectValue(string xmlValue)
    {
        var xmlTable = GetXmlTable(xmlValue);
        if (xmlTable == null)
        {
            return null;
        }

        if (xmlTable.ChildNodes.Count == 0)
        {
            return null;
        }

        // Only the first row is returned; any further rows are ignored.
        var xmlRow = xmlTable.ChildNodes[0];
        return CreateRow(xmlRow);
    }

    /// <summary>
    /// Get multiselect table value
    /// </summary>
    /// <param name="xmlValue"></param>
    /// <returns></returns>
    private static object? GetTableMultiSelectValue(string xmlValue)
    {
        var xmlTable = GetXmlTable(xmlValue);
        if (xmlTable == null)
        {
            return null;
        }

        if (xmlTable.ChildNodes.Count == 0)
        {
            return null;
        }

        // Result shape: one list of column pairs per row, in document order.
        var rows = new List<List<TableFieldValue>>();

        foreach (XmlNode xmlRow in xmlTable.ChildNodes)
        {
            rows.Add(CreateRow(xmlRow));
        }
        
        return rows;
    }

    /// <summary>
    /// Convert xml string to xmlElement
    /// </summary>
    /// <param name="xmlValue"></param>
    /// <returns></returns>
    private static XmlElement? GetXmlTable(string? xmlValue)
    {
        if (string.IsNullOrEmpty(xmlValue))
        {
            return null;
        }
            
        var xmlDoc = new XmlDocument();
        // LoadXml throws XmlException on malformed text. DocumentElement is the root table element
        // whose children are the rows.
        xmlDoc.LoadXml(xmlValue);
        return xmlDoc.DocumentElement;
    }

    /// <summary>
    /// Create row from row xml element
    /// </summary>
    /// <param name="xmlRow"></param>
    /// <returns></returns>
    private static List<TableFieldValue> CreateRow(XmlNode xmlRow)
    {
        var row = new List<TableFieldValue>();

        // Every child of a row is cast to XmlElement. The element name becomes the column Name and
        // its inner text the Value, e.g. <Col>x</Col> gives Name "Col" and Value "x".
        foreach (XmlElement column in xmlRow.ChildNodes)
        {
            var fieldValue = new TableFieldValue
            {
                Name = column.Name,
                Value = column.InnerText
            };
            row.Add(fieldValue);
        }

        return row;
    }

    /// <summary>
    /// Table Field value object
    /// </summary>
    public class TableFieldValue
    {
        /// <summary>
        /// Field name
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// Field value
        /// </summary>
        public string? Value { get; set; }
    }
}
