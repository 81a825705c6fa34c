/*
 * Renders two Bootstrap pieces for list pages: a selectpicker drop-down that submits a list type
 * under the form field name Type, and a per-list actions menu. The menu helper reads only the ID
 * of the list view model. It places that ID into app-relative edit and new-value links, and into
 * data-list-id attributes that script uses for the delete modal and for export. Both helpers
 * return deferred HelperResult objects, so their markup is written only when the result is
 * rendered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.WebPages;

namespace ASP {
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    
    
    public class ListHelpers : System.Web.WebPages.HelperPage {

/// <summary>
/// Writes a select with two options, each with a fixed integer value: the Type field submits 1 for
/// Select List and 0 for Radio Button. No option is marked selected, so by HTML rules the browser
/// starts on the first one, Select List.
/// </summary>
public static System.Web.WebPages.HelperResult ListTypeButton() {
  return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
	WriteLiteralTo(__razor_helper_writer, "    <select");

WriteLiteralTo(__razor_helper_writer, " id=\"list-type-picker\"");

WriteLiteralTo(__razor_helper_writer, " class=\"selectpicker\"");

WriteLiteralTo(__razor_helper_writer, " name=\"Type\"");

WriteLiteralTo(__razor_helper_writer, " data-width=\"auto\"");

WriteLiteralTo(__razor_helper_writer, " aria-label=\"List Type\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <option");

// The tuples give the attribute prefix, the suffix and each value part with a flag. False sends
// that part through encoding rather than writing it literally.
WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 616), Tuple.Create("\"", 648)
, Tuple.Create(Tuple.Create("", 624), Tuple.Create<System.Object, System.Int32>(1
, 624), false)
);

WriteLiteralTo(__razor_helper_writer, ">Select List</option>\r\n        <option");

WriteAttributeTo(__razor_helper_writer, "value", Tuple.Create(" value=\"", 687), Tuple.Create("\"", 718)
, Tuple.Create(Tuple.Create("", 695), Tuple.Create<System.Object, System.Int32>(0
, 695), false)
);

WriteLiteralTo(__razor_helper_writer, ">Radio Button</option>\r\n    </select>\r\n");

});

}
/// <summary>
/// Uses list.ID in four places. Because the lambda runs only when the result is rendered, a null
/// list throws NullReferenceException at render time, not when this method is called.
/// </summary>
public static System.Web.WebPages.HelperResult ActionButton(Evmeto.Web.AutomationCatalogue.ViewModels.ListViewModel list) {
  return new System.Web.WebPages.HelperResult(__razor_helper_writer => {
	WriteLiteralTo(__razor_helper_writer, @"    <div");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n        <button");

WriteLiteralTo(__razor_helper_writer, " class=\"btn btn-default btn-xs dropdown-toggle\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                type=\"button\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                data-toggle=\"dropdown\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                aria-haspopup=\"true\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                aria-expanded=\"false\"");

WriteLiteralTo(__razor_helper_writer, " \r\n                aria-label=\"Actions\"");

WriteLiteralTo(__razor_helper_writer, "\r\n                title=\"Actions\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <span");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-toolbox\"");

WriteLiteralTo(__razor_helper_writer, "></span>\r\n        </button>\r\n        <ul");

WriteLiteralTo(__razor_helper_writer, " class=\"dropdown-menu pull-right\"");

WriteLiteralTo(__razor_helper_writer, ">\r\n            <li><a");

// Href resolves the ~ path against the application root and the ID follows it. For ID 42 in an
// application at the site root, the link becomes /Admin/EditList/?id=42.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 1259), Tuple.Create("\"", 1295)
, Tuple.Create(Tuple.Create("", 1266), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/EditList/?id=")
, 1266), false)
, Tuple.Create(Tuple.Create("", 1287), Tuple.Create<System.Object, System.Int32>(list.ID
, 1287), false)
);

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-edit pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Edit</a></li>\r\n            <li><a");

// Same pattern as the edit link, but the ID goes into a listId query parameter for adding a value
// to this list.
WriteAttributeTo(__razor_helper_writer, "href", Tuple.Create(" href=\"", 1374), Tuple.Create("\"", 1418)
, Tuple.Create(Tuple.Create("", 1381), Tuple.Create<System.Object, System.Int32>(Href("~/Admin/NewListValue/?listId=")
, 1381), false)
, Tuple.Create(Tuple.Create("", 1410), Tuple.Create<System.Object, System.Int32>(list.ID
, 1410), false)
);

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-plus pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>New List Value</a></li>\r\n            <li><a");

// Delete is not a page link: data-toggle and data-target open the element with id deleteModal, and
// data-list-id carries which list the modal refers to.
WriteLiteralTo(__razor_helper_writer, " data-target=\"#deleteModal\"");

WriteLiteralTo(__razor_helper_writer, " data-toggle=\"modal\"");

WriteLiteralTo(__razor_helper_writer, " data-list-id=\"");

WriteTo(__razor_helper_writer, list.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-trash pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Delete</a></li>\r\n            <li><a");

// Export has no href and is found only by its export-list class and data-list-id, so it does
// nothing unless script is bound to that class.
WriteLiteralTo(__razor_helper_writer, " class=\"export-list\"");

WriteLiteralTo(__razor_helper_writer, " data-list-id=\"");

WriteTo(__razor_helper_writer, list.ID);

WriteLiteralTo(__razor_helper_writer, "\"");

WriteLiteralTo(__razor_helper_writer, "><i");

WriteLiteralTo(__razor_helper_writer, " class=\"fas fa-fw fa-file-export pull-right\"");

WriteLiteralTo(__razor_helper_writer, "></i>Export</a></li>\r\n        </ul>\r\n    </div>\r\n");

});

}
/// <summary>
/// Returns the current request's HttpApplication through the static Context property.
/// </summary>
protected static System.Web.HttpApplication ApplicationInstance {
            get {
                return Context.ApplicationInstance;
            }
        }
    }
}
