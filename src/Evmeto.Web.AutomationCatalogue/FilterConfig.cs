/*
 * Adds two global MVC filters that run for every action, HandleErrorAttribute for unhandled
 * exceptions and CustomHeadersAttribute, after rejecting a null collection.
 */
using System.Web;
using System.Web.Mvc;
using Evmeto.Web.AutomationCatalogue.Extensions;

namespace Evmeto.Web.AutomationCatalogue
{
    public static class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            if (filters == null)
            {
                throw new System.ArgumentNullException(nameof(filters));
            }

            filters.Add(new HandleErrorAttribute());
            filters.Add(new CustomHeadersAttribute());
        }
    }
}
