/*
 * Renders HTML fragments for an admin page that manages the fields of an offering: a per-field
 * action menu, a field-type select, a list select, a check box default-value select, help text,
 * labels, and small attribute or class snippets. Each helper returns a HelperResult that wraps a
 * lambda, and the lambda writes to the writer it is handed only when the result is rendered, not
 * when the helper is called. The ShouldHide* helpers write the word "hide" or nothing, so a caller
 * can drop them into a class attribute. ControlTypeButtonDisabled and SetSelectType write
 * attribute text that lands inside an opening select tag. ControlTypeButton and AddListButton both
 * call ControlTypeButtonDisabled for this. ActionButton decides which move items to offer by
 * comparing the field's ID with the first and last field IDs the caller passes, and it copies the
 * paging values into data attributes.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.WebPages;
    using System.Web.WebPages.Html;
    using PagedList;
using Evmeto.Web;
    using Evmeto.Web.AutomationCatalogue.Extensions;
    using Evmeto.Web.AutomationCatalogue.Models;
    using Evmeto.Web.AutomationCatalogue.Utils;
    using Evmeto.Web.AutomationCatalogue.ViewModels;
    
    /// <summary>
    /// Every helper here is static and writes through the inherited WriteLiteralTo, WriteTo and
    /// WriteAttributeTo methods, so no instance state is shared between calls.
    /// </summary>
    public class FieldHelpers : System.Web.WebPages.HelperPage
    {
/// <summary>
/// Builds a Bootstrap dropdown whose Edit, Delete and Export items are always present. firstFieldId
/// and lastFieldId are the IDs at the two ends of the caller's ordering, and only they decide which
/// move items appear. pageNumber and pageSize are never used for logic here; they are only copied
/// into data attributes on each move item.
/// </summary>
public static System.Web.WebPages.HelperResult ActionButton(int offeringId, Evmeto.Web.AutomationCatalogue.Models.Field field, int firstFieldId, int lastFieldId, int pageNumber, int pageSize, bool showMoveOptions){
// The lambda runs when the returned HelperResult is written out, so a null field causes a
// NullReferenceException at render time rather than at the call.
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {
// Each opening tag is written in pieces, one literal per attribute, and the pieces join into a
// single tag in the output.
WriteLiteralTo(__razor_helper_writer, "    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <button");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default btn-xs dropdown-toggle\"");

WriteLiteralTo(__razor_helper_writer, " type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " data-toggle=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, " aria-haspopup=\"true\"");

WriteLiteralTo(__razor_helper_writer, " aria-expanded=\"false\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"Actions\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-toolbox\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n        </button>\r\n        <ul");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown-menu pull-right\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <li>\r\n                <a");

// The edit URL joins an app-relative path resolved by Href, the offering ID, the literal
// "&fieldId=" and the field ID. The final flag is true only for the fixed query text, so it is
// written as is, while the two IDs go through the value path and are encoded.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 940), Tuple.Create("\"", 1006),
    Tuple.Create(Tuple.Create("", 947), Tuple.Create<object, int>(Href("~/Admin/EditField/?offeringId="), 947), false),
    Tuple.Create(Tuple.Create("", 977), Tuple.Create<object, int>(offeringId, 977), false),
    Tuple.Create(Tuple.Create("", 988), Tuple.Create("&fieldId=", 988), true),
    Tuple.Create(Tuple.Create("", 997), Tuple.Create<object, int>(field.ID, 997), false));

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-edit pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Edit</a>\r\n            </li>\r\n            <li>\r\n                <a");

// Delete does not navigate. Its href names the modal fragment, and the field and offering IDs are
// carried in data attributes on the anchor.
WriteLiteralTo(__razor_helper_writer, " href=\"#deleteModal\"");

WriteLiteralTo(__razor_helper_writer, " data-toggle=\"modal\"");

WriteLiteralTo(__razor_helper_writer, " data-field-id=\"");

WriteTo(__razor_helper_writer, field.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-offering-id=\"");

WriteTo(__razor_helper_writer, offeringId);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw  fa-trash pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Delete</a>\r\n            </li>\r\n            <li><a");

// The export anchor has no href, only a class and the field ID as a data attribute.
WriteLiteralTo(__razor_helper_writer, " class=\"export-field\"");

WriteLiteralTo(__razor_helper_writer, " data-field-id=\"");

WriteTo(__razor_helper_writer, field.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-file-export pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Export</a></li>\r\n\r\n");


#line 92 "..\..\Admin\Fields\Fields.cshtml"
                 // With showMoveOptions false, none of the move items or the separator are
                 // written, and the menu ends after Export.
                 if (showMoveOptions)
                {
                    

#line default
#line hidden

#line 94 "..\..\Admin\Fields\Fields.cshtml"
                     // Equal first and last IDs mean the ordering has a single end point. In that
                     // case the separator and Move To Top are left out.
                     if (firstFieldId != lastFieldId)
                    {
                        

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "                    <li");

WriteLiteralTo(__razor_helper_writer, " role=\"separator\"");

WriteLiteralTo(__razor_helper_writer, " class=\"divider\"");

WriteLiteralTo(__razor_helper_writer, "></li>\r\n");


#line 96 "..\..\Admin\Fields\Fields.cshtml"
                         // Nested inside the first-differs-from-last test, so Move To Top needs at
                         // least two distinct end IDs and also needs the field not to be the first
                         // one.
                         if (firstFieldId != field.ID)
                        {

#line default
#line hidden

// Each move item carries the field ID and the caller's page number and size, so the receiving side
// knows which page to come back to.
WriteLiteralTo(__razor_helper_writer, "                        <li>\r\n                            <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-field-to-top\"");

WriteLiteralTo(__razor_helper_writer, " data-field-id=\"");

WriteTo(__razor_helper_writer, field.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move To Top</a>\r\n                        </li>\r\n");


#line 100 "..\..\Admin\Fields\Fields.cshtml"
                        }
                    }

#line default
#line hidden

#line 103 "..\..\Admin\Fields\Fields.cshtml"
                     // Move Up sits outside the end-point test and depends only on the field not
                     // being first. With first=3 and last=9, field 3 gets no Move Up, while fields
                     // 6 and 9 get it.
                     if (firstFieldId != field.ID)
                    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "                    <li>\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-field-up\"");

WriteLiteralTo(__razor_helper_writer, " data-field-id=\"");

WriteTo(__razor_helper_writer, field.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move Up</a>\r\n                    </li>\r\n");


#line 107 "..\..\Admin\Fields\Fields.cshtml"
                    }

#line default
#line hidden

#line 109 "..\..\Admin\Fields\Fields.cshtml"
                     // Move Down is the mirror of Move Up. With first=3 and last=9, only field 9
                     // lacks it.
                     if (lastFieldId != field.ID)
                    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "                    <li>\r\n                        <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-field-down\"");

WriteLiteralTo(__razor_helper_writer, " data-field-id=\"");

WriteTo(__razor_helper_writer, field.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move Down</a>\r\n                    </li>\r\n");


#line 113 "..\..\Admin\Fields\Fields.cshtml"
                    }

#line default
#line hidden

#line 115 "..\..\Admin\Fields\Fields.cshtml"
                     // This repeats the first-differs-from-last test because Move To Bottom is
                     // outside the earlier block. With first=3 and last=9, field 6 gets all four
                     // move items, field 3 gets Down and Bottom, and field 9 gets Top and Up.
                     if (firstFieldId != lastFieldId && lastFieldId != field.ID)
                    {
                        

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "                        <li>\r\n                            <a");

WriteLiteralTo(__razor_helper_writer, " class=\"move-field-to-bottom\"");

WriteLiteralTo(__razor_helper_writer, " data-field-id=\"");

WriteTo(__razor_helper_writer, field.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-number=\"");

WriteTo(__razor_helper_writer, pageNumber);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, " data-page-size=\"");

WriteTo(__razor_helper_writer, pageSize);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, ">Move To Bottom</a>\r\n                        </li>\r\n");


#line 119 "..\..\Admin\Fields\Fields.cshtml"
                    }

#line default
#line hidden

#line 120 "..\..\Admin\Fields\Fields.cshtml"
                }

#line default
#line hidden

// The list and wrapper are closed whether or not any move items were written.
WriteLiteralTo(__razor_helper_writer, "        </ul>\r\n    </div>\r\n");

});

}

/// <summary>
/// Writes "hide" (padded with leading spaces and a trailing line break) only for a non-null
/// read-only field. A null field writes nothing, so the regex container stays visible.
/// </summary>
public static System.Web.WebPages.HelperResult ShouldHideRegexDiv(Evmeto.Web.AutomationCatalogue.Models.Field field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 122 "..\..\Admin\Fields\Fields.cshtml"
 
    // The null check comes first, so ReadOnly is never read on a null field.
    if (field != null && field.ReadOnly)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "hide");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 125 "..\..\Admin\Fields\Fields.cshtml"
    }

#line default
#line hidden
});

}

/// <summary>
/// Hides the required container when the field is read-only or is a query input. A null field
/// leaves it visible.
/// </summary>
public static System.Web.WebPages.HelperResult ShouldHideRequiredDiv(Evmeto.Web.AutomationCatalogue.Models.Field field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 127 "..\..\Admin\Fields\Fields.cshtml"
 
    // The outer if has no braces and governs only the inner if, so the null check guards both
    // property reads.
    if (field != null)
        if (field.ReadOnly || field.IsQueryInput)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "hide");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 130 "..\..\Admin\Fields\Fields.cshtml"
    }

#line default
#line hidden
});

}

/// <summary>
/// Hides the read-only container only for query-input fields. A read-only field that is not a query
/// input still shows it.
/// </summary>
public static System.Web.WebPages.HelperResult ShouldHideReadOnlyDiv(Evmeto.Web.AutomationCatalogue.Models.Field field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 132 "..\..\Admin\Fields\Fields.cshtml"
 

    if (field != null && field.IsQueryInput)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "hide");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 135 "..\..\Admin\Fields\Fields.cshtml"
    }

#line default
#line hidden
});

}

/// <summary>
/// Hides the confirm container when the field is not masked, so confirmation stays visible only for
/// masked fields. A null field also leaves it visible, because nothing is written.
/// </summary>
public static System.Web.WebPages.HelperResult ShouldHideConfirmDiv(Evmeto.Web.AutomationCatalogue.Models.Field field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 137 "..\..\Admin\Fields\Fields.cshtml"
 

    if(field != null && !field.Masked)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "hide");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 140 "..\..\Admin\Fields\Fields.cshtml"
    }

#line default
#line hidden
});

}

/// <summary>
/// Writes the select posted as "Type". Each option's value is the integer value of a FieldType
/// member, and no option is marked selected in this markup.
/// </summary>
public static System.Web.WebPages.HelperResult ControlTypeButton(bool disabled, bool inAzure, bool activateSecureTextBox){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {
WriteLiteralTo(__razor_helper_writer, "    <select");

WriteLiteralTo(__razor_helper_writer, " id=\"input-type-select\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            class=\"selectpicker\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            name=\"Type\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            aria-label=\"Field Type\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            data-width=\"auto\"");

// This space separates the last attribute from whatever ControlTypeButtonDisabled writes, so the
// two do not run together.
WriteLiteralTo(__razor_helper_writer, " ");


#line 145 "..\..\Admin\Fields\Fields.cshtml"
// The disabled text is written inside the still-open select tag, before the closing ">" that
// follows, so it becomes an attribute of the select.
WriteTo(__razor_helper_writer, ControlTypeButtonDisabled(disabled));

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, ">\r\n        <option");

// The enum is cast to int so the option value is numeric. The visible labels do not always follow
// member names: CheckBoxList is shown as "List (Multiple Selection)" and File as "File
// Attachment".
WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4162), Tuple.Create("\"", 4196),
    Tuple.Create(Tuple.Create("", 4170), Tuple.Create<object, int>((int)FieldType.CheckBox, 4170), false));

WriteLiteralTo(__razor_helper_writer, ">Check Box</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4233), Tuple.Create("\"", 4263),
    Tuple.Create(Tuple.Create("", 4241), Tuple.Create<object, int>((int)FieldType.Date, 4241), false));

WriteLiteralTo(__razor_helper_writer, ">Date</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4295), Tuple.Create("\"", 4335),
    Tuple.Create(Tuple.Create("", 4303), Tuple.Create<object, int>((int)FieldType.File, 4303), false));

WriteLiteralTo(__razor_helper_writer, ">File Attachment</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4378), Tuple.Create("\"", 4410),
    Tuple.Create(Tuple.Create("", 4386), Tuple.Create<object, int>((int)FieldType.Hidden, 4386), false));

WriteLiteralTo(__razor_helper_writer, ">Hidden</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4444), Tuple.Create("\"", 4489),
    Tuple.Create(Tuple.Create("", 4452), Tuple.Create<object, int>((int)FieldType.CheckBoxList, 4452), false));

WriteLiteralTo(__razor_helper_writer, ">List (Multiple Selection)</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4542), Tuple.Create("\"", 4587),
    Tuple.Create(Tuple.Create("", 4550), Tuple.Create<object, int>((int)FieldType.List, 4550), false));

WriteLiteralTo(__razor_helper_writer, ">List (Single Selection)</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4638), Tuple.Create("\"", 4675),
    Tuple.Create(Tuple.Create("", 4646), Tuple.Create<object, int>((int)FieldType.RadioButton, 4646), false));

WriteLiteralTo(__razor_helper_writer, ">Radio Button</option>\r\n        \r\n");


#line 149 "..\..\Admin\Fields\Fields.cshtml"
         // The Secure Text Box option is written only when activateSecureTextBox is true. It then
         // appears between Radio Button and the table options.
         if (activateSecureTextBox)
        {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4777), Tuple.Create("\"", 4816),
    Tuple.Create(Tuple.Create("", 4785), Tuple.Create<object, int>((int)FieldType.SecureTextBox, 4785), false));

WriteLiteralTo(__razor_helper_writer, ">Secure Text Box</option>\r\n");


#line 150 "..\..\Admin\Fields\Fields.cshtml"
        }

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4872), Tuple.Create("\"", 4914),
    Tuple.Create(Tuple.Create("", 4880), Tuple.Create<object, int>((int)FieldType.Table, 4880), false));

WriteLiteralTo(__razor_helper_writer, ">Table (Display Only)</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 4962), Tuple.Create("\"", 5010),
    Tuple.Create(Tuple.Create("", 4970), Tuple.Create<object, int>((int)FieldType.TableMultiSelect, 4970), false));

WriteLiteralTo(__razor_helper_writer, ">Table (Multiple Selection)</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 5064), Tuple.Create("\"", 5110),
    Tuple.Create(Tuple.Create("", 5072), Tuple.Create<object, int>((int)FieldType.TableSingleSelect, 5072), false));

WriteLiteralTo(__razor_helper_writer, ">Table (Single Selection)</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 5162), Tuple.Create("\"", 5196),
    Tuple.Create(Tuple.Create("", 5170), Tuple.Create<object, int>((int)FieldType.TextArea, 5170), false));

WriteLiteralTo(__razor_helper_writer, ">Text Area</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 5233), Tuple.Create("\"", 5266),
    Tuple.Create(Tuple.Create("", 5241), Tuple.Create<object, int>((int)FieldType.TextBox, 5241), false));

WriteLiteralTo(__razor_helper_writer, ">Text Box</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 5302), Tuple.Create("\"", 5332),
    Tuple.Create(Tuple.Create("", 5310), Tuple.Create<object, int>((int)FieldType.Time, 5310), false));

WriteLiteralTo(__razor_helper_writer, ">Time</option>\r\n    </select>\r\n");

});

}

/// <summary>
/// Writes the attribute text disabled="true" (with padding and a line break) when disabled is true,
/// and nothing otherwise. The surrounding whitespace falls between attributes of the enclosing tag,
/// where HTML ignores it.
/// </summary>
public static System.Web.WebPages.HelperResult ControlTypeButtonDisabled(bool disabled){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 152 "..\..\Admin\Fields\Fields.cshtml"
 
    if (disabled)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "        ");

WriteLiteralTo(__razor_helper_writer, "disabled=\"true\"");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 155 "..\..\Admin\Fields\Fields.cshtml"
    }

#line default
#line hidden
});

}

/// <summary>
/// Writes the select posted as "ListID", with one option per list in enumeration order. An empty
/// sequence gives a select with no options. A null sequence throws when the result is rendered,
/// because foreach dereferences it.
/// </summary>
public static System.Web.WebPages.HelperResult AddListButton(System.Collections.Generic.IEnumerable<Evmeto.Web.AutomationCatalogue.Models.List> lists, bool disabled){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {
WriteLiteralTo(__razor_helper_writer, "    <select");

WriteLiteralTo(__razor_helper_writer, " id=\"input-list-select\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            class=\"selectpicker\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            name=\"ListID\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            aria-label=\"Lists\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            data-width=\"auto\"");

WriteLiteralTo(__razor_helper_writer, " ");


#line 164 "..\..\Admin\Fields\Fields.cshtml"
// Shares the disabled logic with the field-type select. Disabled form controls are not submitted
// with the form, so no ListID is posted while this is set.
WriteTo(__razor_helper_writer, ControlTypeButtonDisabled(disabled));

#line default
#line hidden

// The title attribute follows the disabled text, and this literal closes the opening select tag.
WriteLiteralTo(__razor_helper_writer, "\r\n            title=\"Select a List\">\r\n");


#line 166 "..\..\Admin\Fields\Fields.cshtml"
         foreach (var x in lists)
        {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            <option");

// Each option's id is the list name and its value is the list ID. Both go through the encoded
// value path, so the posted value is the ID, not the name.
WriteAttributeTo(__razor_helper_writer, "id", Tuple.Create(" id=\"", 5902), Tuple.Create("\"", 5917),
    Tuple.Create(Tuple.Create("", 5907), Tuple.Create<object, int>(x.Name, 5907), false));

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 5918), Tuple.Create("\"", 5934),
    Tuple.Create(Tuple.Create("", 5926), Tuple.Create<object, int>(x.ID, 5926), false));

WriteAttributeTo(__razor_helper_writer, "tooltip", Tuple.Create(" tooltip=\"", 5935), Tuple.Create("\"", 5962),
    Tuple.Create(Tuple.Create("", 5945), Tuple.Create<object, int>(x.Description, 5945), false));

WriteLiteralTo(__razor_helper_writer, ">");

// The name shown as option text is written through WriteTo, which HTML-encodes plain strings.
WriteTo(__razor_helper_writer, x.Name);

WriteLiteralTo(__razor_helper_writer, "</option>\r\n");


#line 168 "..\..\Admin\Fields\Fields.cshtml"
        }

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "    </select>\r\n");

});

}

            /// <summary>
            /// A fixed select posted as "DefaultValue". The options have no value attribute, so the
            /// browser posts their text, "False" or "True". With no option marked selected, the
            /// first one, False, is shown initially.
            /// </summary>
            public static System.Web.WebPages.HelperResult CheckBoxDefaultValues() => new System.Web.WebPages.HelperResult(__razor_helper_writer => {
WriteLiteralTo(__razor_helper_writer, "    <select");

WriteLiteralTo(__razor_helper_writer, " id=\"input-checkboxdefaultvalue-select\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            class=\"selectpicker\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            name=\"DefaultValue\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            data-width=\"auto\"");

WriteLiteralTo(__razor_helper_writer, "\r\n            aria-label=\"Default Value\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <option>False</option>\r\n        <option>True</option>\r\n    " +
 "</select>\r\n");

});

/// <summary>
/// Always writes the help-block span. The emphasised text goes inside only when HelpText is neither
/// null nor empty, so a field without help text still renders an empty span. The field itself is
/// not null-checked.
/// </summary>
public static System.Web.WebPages.HelperResult HelpText(Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {
WriteLiteralTo(__razor_helper_writer, "    <span");

WriteLiteralTo(__razor_helper_writer, " class=\"help-block\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n");


#line 172 "..\..\Admin\Fields\Fields.cshtml"
         if (!string.IsNullOrEmpty(field.HelpText))
        {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            <em>");

// Help text is written through WriteTo, which HTML-encodes plain strings.
WriteTo(__razor_helper_writer, field.HelpText);

WriteLiteralTo(__razor_helper_writer, "</em>\r\n");


#line 174 "..\..\Admin\Fields\Fields.cshtml"
        }

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "    </span>\r\n");

});

}

/// <summary>
/// For a non-null field, writes the field name inside a strong element. A null field writes nothing
/// at all.
/// </summary>
public static System.Web.WebPages.HelperResult FieldRequired(Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 314 "..\..\Admin\Fields\Fields.cshtml"
     
    if (field != null)
    {
    if (field.Required)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "<strong>");

#line 315 "..\..\Admin\Fields\Fields.cshtml"
WriteTo(__razor_helper_writer, field.Name);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "</strong>");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 316 "..\..\Admin\Fields\Fields.cshtml"
    }
    else
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "<strong>");

#line 318 "..\..\Admin\Fields\Fields.cshtml"
WriteTo(__razor_helper_writer, field.Name);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "</strong>");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 319 "..\..\Admin\Fields\Fields.cshtml"
    }
    }

#line default
#line hidden
});

}

/// <summary>
/// Like FieldRequired, but the label is prefixed with "Confirm ". A null field writes nothing.
/// </summary>
public static System.Web.WebPages.HelperResult FieldConfirmRequired(Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 339 "..\..\Admin\Fields\Fields.cshtml"
      
    if (field != null)
    {
    if (field.Required)
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "<strong>Confirm ");

#line 341 "..\..\Admin\Fields\Fields.cshtml"
WriteTo(__razor_helper_writer, field.Name);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "</strong>");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 342 "..\..\Admin\Fields\Fields.cshtml"
    }
    else
    {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "<strong>Confirm ");

#line 344 "..\..\Admin\Fields\Fields.cshtml"
WriteTo(__razor_helper_writer, field.Name);

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "</strong>");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 345 "..\..\Admin\Fields\Fields.cshtml"
    }
    }

#line default
#line hidden
});

}

/// <summary>
/// Writes attribute text for an opening select tag. A List field gets the title "Select item" and a
/// single-choice select. Any other type, including CheckBoxList and the table types, gets "Select
/// items" plus the multiple attribute.
/// </summary>
public static System.Web.WebPages.HelperResult SetSelectType(Evmeto.Web.AutomationCatalogue.ViewModels.FieldViewModel field){
return new System.Web.WebPages.HelperResult(__razor_helper_writer=> {

#line 363 "..\..\Admin\Fields\Fields.cshtml"
     
    // A null field writes nothing, which leaves the select single-choice with no title from this
    // helper.
    if(field != null)
    {
        if (field.Type == FieldType.List)
        {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "title =\"Select item\"");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 366 "..\..\Admin\Fields\Fields.cshtml"
        }
        else
        {

#line default
#line hidden

WriteLiteralTo(__razor_helper_writer, "            ");

WriteLiteralTo(__razor_helper_writer, "title=\"Select items\" multiple");

WriteLiteralTo(__razor_helper_writer, "\r\n");


#line 369 "..\..\Admin\Fields\Fields.cshtml"
        }
    }

#line default
#line hidden
});

}

        /// <summary>
        /// Exposes the current request's HttpApplication through the static Context, so it has a
        /// value only while a request is being processed.
        /// </summary>
        protected static System.Web.HttpApplication ApplicationInstance
        {
            get
            {
                return Context.ApplicationInstance;
            }
        }
    }
}
