namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// Field types as stored in Field.Type; the numbers the Portal API stores (its FieldType) are kept,
    /// and the kinds only this web catalogue offers follow them.
    /// </summary>
    public enum FieldType
    {
        [FieldTypeDisplayName("Text Box")] TextBox = 0,
        [FieldTypeDisplayName("Date Time")] DateTime = 1,
        [FieldTypeDisplayName("Check Box")] CheckBox = 2,
        [FieldTypeDisplayName("List (Single Selection)")] ListSingleSelection = 3,
        [FieldTypeDisplayName("List (Multiple Selection)")] ListMultipleSection = 4,
        [FieldTypeDisplayName("Radio Button")] RadioButton = 5,
        [FieldTypeDisplayName("Date")] Date = 6,
        [FieldTypeDisplayName("Time")] Time = 7,
        [FieldTypeDisplayName("Text Area")] TextArea = 8,
        [FieldTypeDisplayName("Table (Single Selection)")] TableSingleSelection = 9,
        [FieldTypeDisplayName("Table (Multiple Selection)")] TableMultipleSelection = 10,
        [FieldTypeDisplayName("Hidden")] Hidden = 11,
        [FieldTypeDisplayName("File")] File = 12,
        [FieldTypeDisplayName("Table (Display Only)")] TableDisplayOnly = 13,
        [FieldTypeDisplayName("Secure Text Box")] SecureTextBox = 14,
        [FieldTypeDisplayName("Check Box List")] CheckBoxList = 15,
        [FieldTypeDisplayName("List")] List = 16,
        [FieldTypeDisplayName("Table")] Table = 17,
        [FieldTypeDisplayName("Table (Multi Select)")] TableMultiSelect = 18,
        [FieldTypeDisplayName("Table (Single Select)")] TableSingleSelect = 19,
        [FieldTypeDisplayName("Query Table")] QueryTable = 20,
        [FieldTypeDisplayName("Query Table (Read Only)")] QueryReadonlyTable = 21,
        [FieldTypeDisplayName("Commissioning Comment")] CommissioningComment = 22,
    }

    /// <summary>List types as stored in List.Type, with the Portal API's numbers.</summary>
    public enum ListType
    {
        [ListTypeDisplayName("Radio")] Radio = 0,
        [ListTypeDisplayName("Select")] Select = 1,
        [ListTypeDisplayName("String")] String = 2,
    }

    /// <summary>One entity serves offerings and folders, with the Portal API's numbers.</summary>
    public enum OfferingType
    {
        Offering = 0,
        Folder = 1,
    }

    /// <summary>Client values a query can receive, with the Portal API's flag numbers.</summary>
    [System.Flags]
    public enum ClientVariables
    {
        User = 1,
        ClientHostName = 2,
    }

    public enum WikiItemType
    {
        [WikiItemTypeDisplayName("Document")] Document = 0,
        [WikiItemTypeDisplayName("Folder")] Folder = 1,
    }

    public enum FileType
    {
        Logo = 0,
    }
}
