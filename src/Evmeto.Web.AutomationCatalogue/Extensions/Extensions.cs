using System;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Evmeto.Web.AutomationCatalogue.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The name an enum member's display-name attribute (FieldTypeDisplayName, ListTypeDisplayName,
        /// SqlCommandTypeName, ...) gives it, else the member's own name.
        /// </summary>
        public static string ToDisplayName(this Enum value)
        {
            var member = value?.GetType().GetField(value.ToString());
            var attribute = member?.GetCustomAttributes(false).FirstOrDefault(a => a.GetType().GetProperty("Name")?.PropertyType == typeof(string));
            return attribute?.GetType().GetProperty("Name").GetValue(attribute) as string ?? value?.ToString();
        }
    }

    public static class StringExtensions
    {
        /// <summary>Dates are kept as yyyy-MM-dd, as request data stores them.</summary>
        public const string DateFormat = "yyyy-MM-dd";

        /// <summary>Times are kept as h:mm tt, as request data stores them.</summary>
        public const string TimeFormat = "h:mm tt";

        public static string HtmlEncode(this string value) => HttpUtility.HtmlEncode(value);

        public static bool IsValidDate(this string value) =>
            DateTime.TryParseExact(value, DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);

        public static bool IsValidTime(this string value) =>
            DateTime.TryParseExact(value, TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
    }

    /// <summary>
    /// Adds the portal's own headers to every response: no framing by other sites and no content sniffing.
    /// </summary>
    public sealed class CustomHeadersAttribute : ActionFilterAttribute
    {
        public override void OnResultExecuted(ResultExecutedContext filterContext)
        {
            var headers = filterContext?.HttpContext.Response.Headers;
            if (headers == null)
            {
                return;
            }
            headers["X-Frame-Options"] = "SAMEORIGIN";
            headers["X-Content-Type-Options"] = "nosniff";
            base.OnResultExecuted(filterContext);
        }
    }
}
