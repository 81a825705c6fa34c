/*
 * Shared string keys. The dotted page.* names, filter, limit, sort and service look like
 * query-string parameter names. The short operator words such as eq, gte, contains and isNull name
 * filter comparisons. Keeping them as constants lets parsing code and callers agree on the exact
 * spelling.
 */
namespace Evmeto.AutomationPortal.Api.Domain;

public static class Strings
{
    /// <summary>
    /// The paging keys share the page. prefix: size sets the count, and first, before, after and
    /// last name the cursor positions.
    /// </summary>
    public const string PageSize = "page.size";
    public const string PageFirst = "page.first";
    public const string PageBefore = "page.before";
    public const string PageAfter = "page.after";
    public const string PageLast = "page.last";
    public const string Filter = "filter";
    public const string Limit = "limit";
    public const string Service = "service";

    /// <summary>
    /// Operator names are case-sensitive strings in camelCase, such as notContains and isNotNull,
    /// and must match exactly wherever they are compared.
    /// </summary>
    public const string Eq = "eq";
    public const string Ne = "ne";
    public const string Gt = "gt";
    public const string Lt = "lt";
    public const string Gte = "gte";
    public const string Lte = "lte";
    public const string Contains = "contains";
    public const string NotContains = "notContains";
    public const string StartsWith = "startsWith";
    public const string EndsWith = "endsWith";
    public const string IsNull = "isNull";
    public const string IsNotNull = "isNotNull";
    public const string Sort = "sort";
    public const string Descending = "descending";
    /// <summary>
    /// This is a full dotted key, not an operator; it includes the filter. prefix itself.
    /// </summary>
    public const string MobileActive = "filter.mobile.active";
    public const string SecureData = "secureData";
}
