/*
 * Renders the admin form section for a single-select field bound to a Field model, or to null for
 * a new field. It emits a Required checkbox, a List/Query source picker, a list panel and a query
 * panel filled by child actions, and an IsQueryInput checkbox. Server-side checks on the model
 * pick which checkbox is checked and which client scripts are written. The scripts then set the
 * selectpicker controls once the page is ready. ViewBag.RequestExistForOffering is read
 * throughout: it can disable the source picker, it is passed to both child actions, and it can add
 * hidden ID inputs.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using Evmeto.Web.AutomationCatalogue.Models;
using System.Web.Optimization;

namespace ASP {
public class _Page_Views_Admin__ViewForSingleSelect_cshtml : System.Web.Mvc.WebViewPage<Evmeto.Web.AutomationCatalogue.Models.Field> {
    public _Page_Views_Admin__ViewForSingleSelect_cshtml() {
    }

    /// <summary>
    /// Casts the current HTTP context's application object to global_asax, so it relies on the
    /// running application being of that type.
    /// </summary>
    protected global_asax ApplicationInstance {
        get {
            return ((global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Writes the whole fragment in document order, so the bundle scripts and markup appear before
    /// the inline scripts that refer to the selectpicker elements.
    /// </summary>
    public override void Execute() {
        this.WriteLiteral("\r\n");


        WriteLiteral("\r\n");


        WriteLiteral("\r\n\r\n");

WriteLiteral("\r\n");

        #line 2 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
// Emits the script tags for this bundle ahead of every inline script below.
Write(Scripts.Render("~/bundles/admin/viewforsingleselect"));

#line default
#line hidden
WriteLiteral("\r\n\r\n<div");

WriteLiteral(" id=\"div-required\"");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 7 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
Write(Html.LabelFor(model => model.Required, new { @class = "control-label col-sm-2 col-md-2" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 9 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
         // A null model means a new field, so Required starts checked; an existing field mirrors
         // Model.Required.
         if (Model == null)
        {
            
            #line default
            #line hidden
WriteLiteral("            <input");

WriteLiteral(" class=\"form-control input-sm check-box hidden\"");

WriteLiteral(" data-group-cls=\"btn-group-sm\"");

WriteLiteral(" id=\"input-required-check\"");

WriteLiteral(" name=\"Required\"");

WriteLiteral(" type=\"checkbox\"");

// An unchecked box posts nothing under this name, so "true" is only submitted when it is ticked.
WriteLiteral(" value=\"true\"");

WriteLiteral(" checked>\r\n");

            
            #line 12 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
        else if (Model.Required)
        {
            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" class=\"form-control input-sm check-box hidden\"");

WriteLiteral(" data-group-cls=\"btn-group-sm\"");

WriteLiteral(" id=\"input-required-check\"");

WriteLiteral(" name=\"Required\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" value=\"true\"");

WriteLiteral(" checked>\r\n");

            
            #line 15 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
        else
        {
            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" class=\"form-control input-sm check-box hidden\"");

WriteLiteral(" data-group-cls=\"btn-group-sm\"");

WriteLiteral(" id=\"input-required-check\"");

WriteLiteral(" name=\"Required\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" value=\"true\"");

// Same markup as the branches above except for the missing checked attribute, used when an
// existing field has Required false.
WriteLiteral(">\r\n");

            
            #line 18 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n</div>\r\n\r\n");

WriteLiteral("<div");

WriteLiteral(" id=\"options\"");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n    <label");

WriteLiteral(" class=\"control-label col-sm-2 col-md-2\"");

WriteLiteral(">Source</label>\r\n    <div");

WriteLiteral(" class=\"col-sm-6 col-md-2\"");

WriteLiteral(">\r\n        <select");

WriteLiteral(" id=\"input-list-source\"");

WriteLiteral(" \r\n                class=\"selectpicker\"");

WriteLiteral(" \r\n                name=\"Type\"");

WriteLiteral(" \r\n                aria-label=\"Source\"");

WriteLiteral("\r\n                data-width=\"auto\"");

// Razor conditional attribute: the numbers are offsets into the view text, and the final false
// marks the value as non-literal. When RequestExistForOffering is true the output is
// disabled="disabled". When it is false or null, the whole attribute is left out, so the picker
// stays enabled.
WriteAttribute("disabled", Tuple.Create(" \r\n                disabled=\"", 1700), Tuple.Create("\"", 1761)
            
            #line 28 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
, Tuple.Create(Tuple.Create("", 1729), Tuple.Create<System.Object, System.Int32>(ViewBag.RequestExistForOffering
            
            #line default
            #line hidden
, 1729), false)
);

WriteLiteral(">\r\n            <option");

WriteLiteral(" value=\"List\"");

WriteLiteral(">List</option>\r\n            <option");

WriteLiteral(" value=\"Query\"");

WriteLiteral(">Query</option>\r\n        </select>\r\n    </div>\r\n");

            
            #line 33 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
     // A new field writes no preselection script, and the picker shows its first option, List.
     if (Model != null)
    {
        if (Model.ListID.HasValue)
        {
            
            #line default
            #line hidden
WriteLiteral("            <script>\r\n                $(document)\r\n                    .ready(function() {\r\n                        $(\"#input-list-source\").selectpicker(\"val\", \"List\");\r\n                    });\r\n            </script>\r\n");

            
            #line 41 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
        // Not an else branch: if both IDs are set, both scripts are written. The Query handler is
        // registered second, so it runs last under jQuery's ready ordering and the picker ends on
        // Query.
        if (Model.QueryID.HasValue)
        {
            
            #line default
            #line hidden
WriteLiteral("            <script>\r\n                $(document)\r\n                    .ready(function() {\r\n                        $(\"#input-list-source\").selectpicker(\"val\", \"Query\");\r\n                    });\r\n            </script>\r\n");

            
            #line 48 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
    }

            
            #line default
            #line hidden
WriteLiteral("\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"list-options\"");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n");

            
            #line 53 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
// Runs the GetLists action of the Admin controller and writes its output inline. It passes
// ListType.Select and the offering flag, so the list dropdown comes from that action.
Html.RenderAction("GetLists", "Admin", new { fieldType = ListType.Select, requestExistForOffering = ViewBag.RequestExistForOffering });

            
            #line default
            #line hidden
// After the list selectpicker loads, each option's tooltip attribute is copied to the title of the
// rendered item at the same index. This relies on the options and the rendered items having the
// same count and order.
WriteLiteral("\r\n\r\n    <script>\r\n        $(document)\r\n            .ready(function () {\r\n                $(\"#input-list-select\").on(\'loaded.bs.select\',\r\n                    function (e) {\r\n                        var tips = [];\r\n                        $(\'#input-list-select option\').each(function () {\r\n                            tips.push($(this).attr(\'tooltip\'));\r\n                        });\r\n\r\n                        $(\'#input-list-select\').data(\'selectpicker\').$lis.each(function (i) {\r\n                            $(this).attr(\'title\', tips[i]);\r\n                        });\r\n                    });\r\n            });\r\n    </script>\r\n\r\n");

            
            #line 71 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
    // Null-conditional access covers both a null model and a null ListID. Either case falls to the
    // else branch, which only calls initializeListOption.
    if (Model?.ListID != null)
    {
        
            
            #line default
            #line hidden
WriteLiteral("        <script>\r\n            $(document)\r\n                .ready(function () {\r\n                    initializeListOption();\r\n\r\n                    $(\"#input-list-select\").selectpicker(\"val\", ");

            
            #line 76 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
                                                        // The ID is written as a bare JavaScript number. For
                                                        // example, ListID 42 produces selectpicker("val",
                                                        // 42).
                                                        Write(Model.ListID);

            
            #line default
            #line hidden
WriteLiteral(");\r\n                });\r\n        </script>\r\n");

        
            
            #line 79 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
       
        // Comparing the dynamic ViewBag value to true is false when the value is null or missing,
        // so the hidden input is only added when the flag is really true.
        if (ViewBag.RequestExistForOffering == true)
        {
            
            #line default
            #line hidden
            
            #line 81 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
           // Writes ListID as a hidden input named for model binding, so the posted form carries
           // the stored list ID in this case.
           Write(Html.HiddenFor(model => model.ListID));

            
            #line default
            #line hidden
            
            #line 82 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
    }
    else
    {
            
            #line default
            #line hidden
WriteLiteral("        <script>\r\n            $(document)\r\n                .ready(function () {\r\n                    initializeListOption();\r\n                });\r\n        </script>\r\n");

            
            #line 91 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n<div");

WriteLiteral(" id=\"query-options\"");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n");

            
            #line 95 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
// Fills the query panel from the GetQueriesForSingleSelection action, passing the offering flag
// and a fixed source type of "list".
Html.RenderAction("GetQueriesForSingleSelection", "Admin", new { requestExistForOffering = ViewBag.RequestExistForOffering, requestSourceType = "list" });

            
            #line default
            #line hidden
// Same tooltip copying as the list panel, applied to the query selectpicker.
WriteLiteral("\r\n    <script>\r\n        $(document)\r\n            .ready(function () {\r\n                $(\"#input-table-select\").on(\'loaded.bs.select\',\r\n                    function (e) {\r\n                        var tips = [];\r\n                        $(\'#input-table-select option\').each(function () {\r\n                            tips.push($(this).attr(\'tooltip\'));\r\n                        });\r\n\r\n                        $(\'#input-table-select\').data(\'selectpicker\').$lis.each(function (i) {\r\n                            $(this).attr(\'title\', tips[i]);\r\n                        });\r\n                    });\r\n            });\r\n    </script>\r\n\r\n");

            
            #line 112 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
    // Unlike the list panel, this has no else branch: initializeQueryOption is only called when
    // the model has a QueryID.
    if (Model?.QueryID != null)
    {
        
            
            #line default
            #line hidden
WriteLiteral("        <script>\r\n            $(document)\r\n                .ready(function () {\r\n                    initializeQueryOption();\r\n\r\n                    $(\"#input-table-select\").selectpicker(\"val\", ");

            
            #line 117 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
                                                         // Written unquoted like ListID. For example, QueryID
                                                         // 7 produces selectpicker("val", 7).
                                                         Write(Model.QueryID);

            
            #line default
            #line hidden
WriteLiteral(");\r\n                });\r\n        </script>\r\n");

        
            
            #line 120 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        // Same flag rule as for ListID: the hidden QueryID input is only written when
        // RequestExistForOffering is exactly true.
        if (ViewBag.RequestExistForOffering == true)
        {
                
            
            #line default
            #line hidden
            
            #line 122 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
       Write(Html.HiddenFor(model => model.QueryID));

            
            #line default
            #line hidden
            
            #line 123 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
    }

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n\r\n<div");

WriteLiteral(" id=\"div-isqueryinput\"");

WriteLiteral(" class=\"form-group\"");

WriteLiteral(">\r\n");

WriteLiteral("    ");

            
            #line 127 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
Write(Html.LabelFor(model => model.IsQueryInput, new { @class = "control-label col-sm-2 col-md-2" }));

            
            #line default
            #line hidden
WriteLiteral("\r\n    <div");

WriteLiteral(" class=\"col-sm-10 col-md-10\"");

WriteLiteral(">\r\n");

            
            #line 129 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
         // Unlike Required, a new field starts with IsQueryInput unchecked; an existing field
         // mirrors Model.IsQueryInput.
         if (Model == null)
        {
            
            #line default
            #line hidden
WriteLiteral("            <input");

WriteLiteral(" class=\"form-control input-sm check-box hidden\"");

WriteLiteral(" data-group-cls=\"btn-group-sm\"");

WriteLiteral(" id=\"input-isqueryinput-check\"");

WriteLiteral(" name=\"IsQueryInput\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" value=\"true\"");

WriteLiteral(">\r\n");

            
            #line 132 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
        else if (Model.IsQueryInput)
        {
            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" class=\"form-control input-sm check-box hidden\"");

WriteLiteral(" data-group-cls=\"btn-group-sm\"");

WriteLiteral(" id=\"input-isqueryinput-check\"");

WriteLiteral(" name=\"IsQueryInput\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(" value=\"true\"");

WriteLiteral(" checked>\r\n");

            
            #line 135 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }
        else
        {
            
            #line default
            #line hidden
WriteLiteral("                <input");

WriteLiteral(" class=\"form-control input-sm check-box hidden\"");

WriteLiteral(" data-group-cls=\"btn-group-sm\"");

WriteLiteral(" id=\"input-isqueryinput-check\"");

WriteLiteral(" name=\"IsQueryInput\"");

// The attributes appear in a different order here than in the other branches, which has no effect
// on the resulting checkbox.
WriteLiteral(" value=\"true\"");

WriteLiteral(" type=\"checkbox\"");

WriteLiteral(">\r\n");

            
            #line 138 "..\..\Areas\Admin\Views\Forms\_ViewForSingleSelect.cshtml"
        }

            
            #line default
            #line hidden
WriteLiteral("    </div>\r\n</div>\r\n\r\n");

    }
}
}
