#pragma warning disable 1591

namespace ASP
{
    #line hidden
    using System;
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Routing;
    using System.Web.Script.Serialization;
    using System.Web.WebPages;
    
    [System.Web.WebPages.PageVirtualPathAttribute("~/Views/Search/Index.cshtml")]
    public partial class _Page_Views_Search_Index_cshtml : System.Web.Mvc.WebViewPage<dynamic>
    {
        public _Page_Views_Search_Index_cshtml()
        {
        }
        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        /// <summary>
        /// Renders the search toolbar and three tabbed result panes, whose active state comes from
        /// ViewBag flags set by the controller.
        /// </summary>
        public override void Execute()
        {
WriteLiteral("\r\n");


WriteLiteral("\r\n");


WriteLiteral("\r\n\r\n");


            
            #line 6 "..\..\Views\Search\Index.cshtml"
// The bundle is emitted ahead of the markup it works on. Its code must wait for the page to load
// before it looks up elements such as search-input.
Write(Scripts.Render("~/bundles/search/index"));

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


            
            #line 8 "..\..\Views\Search\Index.cshtml"
 // Any layout renders after this view body, so the title set here is visible to it.
 ViewBag.Title = "Search";

            
            #line default
            #line hidden
WriteLiteral("\r\n\r\n");


WriteLiteral("\r\n\r\n<ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li");

WriteLiteral(" class=\"current\"");

WriteLiteral("><a");

WriteLiteral(" role=\"heading\"");

WriteLiteral(" aria-level=\"1\"");

WriteLiteral(">Search</a></li>\r\n</ol>\r\n\r\n<div");

WriteLiteral(" class=\"panel panel-default tool-bar-panel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"btn-group pull-left pull-left\"");

WriteLiteral(" role=\"group\"");

WriteLiteral(" aria-label=\"...\"");

WriteLiteral(">\r\n            <input");

WriteLiteral(" type=\"search\"");

WriteLiteral(" id=\"search-input\"");

WriteLiteral(" class=\"form-control input-sm\"");

WriteLiteral(" placeholder=\"Search services, offerings and docs\"");

WriteLiteral(" style=\"width: 250px;\"");

// Razor HTML-encodes the query before writing it. When ViewBag.Query is null, the value attribute
// is left out entirely, so the box starts empty.
WriteAttribute("value", Tuple.Create(" value=\"", 921), Tuple.Create("\"", 943)

            
            #line 23 "..\..\Views\Search\Index.cshtml"
             , Tuple.Create(Tuple.Create("", 929), Tuple.Create<System.Object, System.Int32>(ViewBag.Query
            
            #line default
            #line hidden
, 929), false)
);

WriteLiteral(" autocomplete=\"off\"");

WriteLiteral(">\r\n            <span");

WriteLiteral(" id=\"search-clear\"");

WriteLiteral(" class=\"fas fa-times-circle\"");

WriteLiteral("></span>\r\n        </div>\r\n\r\n        <div");

WriteLiteral(" class=\"btn-group pull-right\"");

WriteLiteral(" role=\"group\"");

WriteLiteral(" aria-label=\"...\"");

WriteLiteral(">\r\n            <button");

WriteLiteral(" id=\"refresh-button\"");

WriteLiteral(" type=\"button\"");

WriteLiteral(" class=\"btn btn-sm btn-default\"");

WriteLiteral(" aria-pressed=\"true\"");

WriteLiteral(" title=\"Refresh\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fas fa-sync-alt\"");

WriteLiteral("></span>\r\n            </button>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n<div");

WriteLiteral(" id=\"search-tabbed-panel\"");

WriteLiteral(" class=\"panel with-nav-tabs panel-default tabbed-panel\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" id=\"search-tabbed-pannel-heading\"");

WriteLiteral(" class=\"panel-heading tabbed-pannel-heading\"");

WriteLiteral(">\r\n        <ul");

WriteLiteral(" class=\"nav nav-tabs\"");

WriteLiteral(">\r\n            ");


WriteLiteral("\r\n            <li");

// The cast throws at render time if the controller leaves ServicesActive unset, because a null
// dynamic value cannot be converted to bool. The same holds for OfferingsActive and DocsActive
// below, so all three flags must be set before this view runs.
WriteAttribute("class", Tuple.Create(" class=\"", 2166), Tuple.Create("\"", 2226)
, Tuple.Create(Tuple.Create("", 2174), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.ServicesActive)
, 2174), false)
);

WriteLiteral("><a");

// Bootstrap's tab toggle finds its pane by this href, so it must match the pane id "services-tab"
// exactly. The offering and docs links pair with their pane ids the same way.
WriteLiteral(" href=\"#services-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" aria-label=\"Services found\"");

WriteLiteral(">Services</a></li>\r\n            <li");

WriteAttribute("class", Tuple.Create(" class=\"", 2332), Tuple.Create("\"", 2393)
, Tuple.Create(Tuple.Create("", 2340), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.OfferingsActive)
, 2340), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#offering-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" aria-label=\"Offerings found\"");

WriteLiteral(">Offerings</a></li>\r\n            <li");

WriteAttribute("class", Tuple.Create(" class=\"", 2501), Tuple.Create("\"", 2557)
, Tuple.Create(Tuple.Create("", 2509), Tuple.Create<System.Object, System.Int32>(ViewHelpers.TabActive((bool)ViewBag.DocsActive)
, 2509), false)
);

WriteLiteral("><a");

WriteLiteral(" href=\"#docs-tab\"");

WriteLiteral(" data-toggle=\"tab\"");

WriteLiteral(" aria-label=\"Docs found\"");

WriteLiteral(">Docs</a></li>\r\n        </ul>\r\n    </div>\r\n\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"tab-content\"");

WriteLiteral(">\r\n            <div");

// This pane reads the same flag as the Services tab header. Keeping the two in step stops a
// highlighted tab from sitting over a different visible pane.
WriteAttribute("class", Tuple.Create(" class=\"", 2746), Tuple.Create("\"", 2822)
, Tuple.Create(Tuple.Create("", 2754), Tuple.Create("tab-pane", 2754), true)
, Tuple.Create(Tuple.Create(" ", 2762), Tuple.Create("fade", 2763), true)
, Tuple.Create(Tuple.Create(" ", 2767), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.ServicesActive)
, 2768), false)
);

WriteLiteral(" id=\"services-tab\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"ServiceContent\"");

WriteLiteral(">");

            
            #line 78 "..\..\Views\Search\Index.cshtml"
                                                // Each child action runs during this render and
                                                // writes its table straight into the page. A failure
                                                // in any one of them fails the whole search page.
                                                Write(Html.Action("ServiceTable"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 2957), Tuple.Create("\"", 3034)
, Tuple.Create(Tuple.Create("", 2965), Tuple.Create("tab-pane", 2965), true)
, Tuple.Create(Tuple.Create(" ", 2973), Tuple.Create("fade", 2974), true)
, Tuple.Create(Tuple.Create(" ", 2978), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.OfferingsActive)
, 2979), false)
);

WriteLiteral(" id=\"offering-tab\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"OfferingContent\"");

WriteLiteral(">");

            
            #line 81 "..\..\Views\Search\Index.cshtml"
                                                  Write(Html.Action("OfferingTable"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n            <div");

WriteAttribute("class", Tuple.Create(" class=\"", 3171), Tuple.Create("\"", 3243)
, Tuple.Create(Tuple.Create("", 3179), Tuple.Create("tab-pane", 3179), true)
, Tuple.Create(Tuple.Create(" ", 3187), Tuple.Create("fade", 3188), true)
, Tuple.Create(Tuple.Create(" ", 3192), Tuple.Create<System.Object, System.Int32>(ViewHelpers.PanelActive((bool)ViewBag.DocsActive)
, 3193), false)
);

WriteLiteral(" id=\"docs-tab\"");

WriteLiteral(">\r\n                <div");

WriteLiteral(" id=\"WikiContent\"");

WriteLiteral(">");

            
            #line 84 "..\..\Views\Search\Index.cshtml"
                                               Write(Html.Action("WikiTable"));

            
            #line default
            #line hidden
WriteLiteral("</div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n\r\n");


        }
        
        #pragma warning restore 1591
    }
}
#pragma warning restore 1591
