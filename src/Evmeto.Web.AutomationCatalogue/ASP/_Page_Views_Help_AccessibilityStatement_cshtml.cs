/*
 * Renders a fixed accessibility statement page as HTML. Execute sets ViewBag.Title, then writes
 * markup fragments to the output, one after another, through WriteLiteral. No model, request data
 * or other state is read, so every request gets the same body. ApplicationInstance only gives
 * typed access to the running application object.
 */
namespace ASP
{
    /// <summary>
    /// Strongly typed Razor View page class for ~/Views/Help/AccessibilityStatement.cshtml.
    /// </summary>
    public class _Page_Views_Help_AccessibilityStatement_cshtml : System.Web.Mvc.WebViewPage<object>
    {
        /// <summary>
        /// Does no setup; all output comes from Execute.
        /// </summary>
        public _Page_Views_Help_AccessibilityStatement_cshtml()
        {
        }

        /// <summary>
        /// Gets the application instance for the current HTTP request.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get
            {
                // The explicit cast throws InvalidCastException if the application object is of
                // another type; a null instance passes through as null.
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Fragments are written in source order, so their order decides the final markup. Opening
        /// and closing tags are often split across separate calls and must stay balanced across
        /// them.
        /// </summary>
        public override void Execute()
        {

// Line breaks are written as plain output; extra whitespace between tags does not change how the
// HTML is displayed.
WriteLiteral("\r\n");

WriteLiteral("\r\n");

WriteLiteral("\r\n\r\n");

              
  // The title goes into ViewBag, dynamic view data that MVC shares with the layout. It is set
  // before any page markup is written.
  ViewBag.Title = "Accessibility Statement";


WriteLiteral("\r\n\r\n");

// An ordered list with the "steps" class holds a single breadcrumb step, the current page.
WriteLiteral("\r\n\r\n<ol");

WriteLiteral(" class=\"steps\"");

WriteLiteral(">\r\n    <li");

WriteLiteral(" class=\"current\"");

// The anchor has no href, so it is neither a link nor a keyboard focus stop.
WriteLiteral("><a>Accessibility Statement</a></li>\r\n</ol>\r\n\r\n<div");

WriteLiteral(" class=\"panel panel-default\"");

WriteLiteral(">\r\n    <div");

WriteLiteral(" class=\"panel-heading clearfix\"");

WriteLiteral(">\r\n        <div");

WriteLiteral(" class=\"panel-title pull-left h4\"");

// The inline padding and the zero top margin on the h1 below line the large heading up inside the
// panel heading.
WriteLiteral(" style=\"padding-top: 7.5px;\"");

WriteLiteral(">\r\n            <h1");

WriteLiteral(" style=\"margin-top: 0px;\"");

WriteLiteral(">\r\n                <span");

WriteLiteral(" class=\"fas fa-universal-access\"");

// aria-hidden keeps the icon-only span out of the accessibility tree, so screen readers read the
// heading by its text alone.
WriteLiteral(" aria-hidden=\"true\"");

WriteLiteral(">\r\n                </span>\r\n                Accessibility Statement\r\n            </h1>\r\n" +
"        </div>\r\n    </div>\r\n    <div");

WriteLiteral(" class=\"panel-body\"");

// The statement body is one literal that starts in the panel body and runs up to the attribute of
// the first external link.
WriteLiteral(">\r\n        <p>This is an accessibility statement for the Evmeto Automation Portal" +
".</p>\r\n        <h2>Measures to support accessibility</h2>\r\n        <p>\r\n            Kel" +
"verion takes the following measures to ensure accessibility of the Automation P" +
"ortal:\r\n            <ul>\r\n                <li>Assign clear accessibility goals.</li>\r\n" +
"                <li>Use valid HTML and CSS.</li>\r\n                <li>Responsive layou" +
"t for different screen sizes.</li>\r\n                <li>Provide sufficient color" +
" contrast between background and foreground items.</li>\r\n                <li>Empl" +
"oy accessibility testing tools.</li>\r\n            </ul>\r\n        </p>\r\n        <h2>" +
"Conformance status</h2>\r\n        <p>\r\n            The <a");

// Points the guidelines name at their external reference page; the link text follows in the next
// literal.
WriteLiteral(" href=\"https://www.w3.org/WAI/standards-guidelines/wcag/\"");

WriteLiteral(">Web Content Accessibility Guidelines (WCAG)</a> defines requirements for des" +
"igners and developers to improve accessibility for people with disabilities. It" +
" defines three levels of conformance: Level A, Level AA, and Level AAA. The Aut" +
"omation Portal is partially conformant with WCAG 2.1 level AA.\r\n        </p>\r\n" +
"        <h2>Feedback</h2>\r\n        <p>\r\n            We welcome your feedback on th" +
"e accessibility of the Automation Portal. Please let us know if you encounter " +
"accessibility barriers using the Automation Portal:\r\n            <ul>\r\n          " +
"      <li>E-mail: <a");

// A mailto link opens the user's mail client addressed to the support mailbox. The visible text in
// the next literal repeats the address, so both must be changed together.
WriteLiteral(" href=\"mailto:support@portal-vendor.example\"");

// Writes the remaining sections and ends by closing the panel-body and panel div elements opened
// above, which keeps the page markup balanced.
WriteLiteral(">support@portal-vendor.example</a></li>\r\n            </ul>\r\n        </p>\r\n        <" +
"h2>Compatibility with browsers and assistive technology</h2>\r\n        <p>\r\n    " +
"        The Automation Portal is designed to be compatible with the following as" +
"sistive technologies:\r\n            <ul>\r\n                <li>Proper contrast ratio" +
" for visually impaired.</li>\r\n                <li>Navigate most of the website us" +
"ing just a keyboard.</li>\r\n                <li>Listen to most of the website using " +
"a screen reader.</li>\r\n            </ul>\r\n        </p>\r\n        <h2>Technical spec" +
"ifications</h2>\r\n        <p>\r\n            Accessibility of the Automation Portal re" +
"lies on the following technologies to work with the particular combination of w" +
"eb browser and any assistive technologies or plugins installed on your computer" +
":\r\n            <ul>\r\n                <li>HTML</li>\r\n                <li>WAI-ARIA</li>\r" +
"\n                <li>CSS</li>\r\n                <li>JavaScript</li>\r\n            </ul>\r\n    " +
"        These technologies are relied upon for conformance with the accessibilit" +
"y standards used.\r\n        </p>\r\n        <h2>Limitations</h2>\r\n        <p>\r\n      " +
"      Despite our best efforts to ensure accessibility of the Automation Portal, " +
"there may be some limitations. Below is a description of known limitations. Plea" +
"se contact us if you observe an issue not listed below.\r\n        </p>\r\n        <" +
"p>Known limitations for the Automation Portal:\r\n        <ul>\r\n            <li>Q" +
"uick search menu can be difficult to navigate by people who use screen readers" +
" or keyboard only.</li>\r\n            <li>Modal dialogs can be difficult to naviga" +
"te by people who use screen readers or keyboard only.</li>\r\n            <li>Bu" +
"ttons with states can be difficult to navigate by people who use screen readers" +
" or keyboard only.</li>\r\n            <li>Some limited use of color to convey info" +
"rmation.</li>\r\n        </ul>\r\n        </p>\r\n        <h2>Assessment approach</h2>\r\n  " +
"      <p>Evmeto assessed the accessibility of the Automation Portal by the fo" +
"llowing approaches:\r\n        <ul>\r\n            <li>Self-evaluation</li>\r\n        " +
"</ul>\r\n        </p>\r\n\r\n    </div>\r\n</div>");

        }
    }
}
