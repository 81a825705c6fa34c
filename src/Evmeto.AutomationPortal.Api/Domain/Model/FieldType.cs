/*
 * Kinds of input field. Each member has an explicit number, so reordering members never shifts
 * stored values.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Model;

public enum FieldType
{
    TextBox = 0,
    DateTime = 1,
    CheckBox = 2,
    ListSingleSelection = 3,
    ListMultipleSelection = 4,
    RadioButton = 5,
    Date = 6,
    Time = 7,
    TextArea = 8,
    TableSingleSelection = 9,
    TableMultipleSelection = 10,
    Hidden = 11,
    FileAttachment = 12,
    TableDisplayOnly = 13,

    SecureTextBox = 14
}
