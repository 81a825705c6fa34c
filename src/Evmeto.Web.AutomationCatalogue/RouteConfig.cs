/*
 * Maps URLs to controllers. Routes are tried in the order they are registered, so the three fixed
 * URLs must stay above the generic Default route.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Evmeto.Web.AutomationCatalogue
{
    public static class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Keeps requests for .axd handlers out of MVC routing.
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            routes.MapRoute(
                name: "Favorites",
                url: "Favorites",
                defaults: new { controller = "Favourites", action = "Index", id = UrlParameter.Optional }
            );

                        routes.MapRoute(
                name: "Accessibility",
                url: "Help/Accessibility",
                defaults: new { controller = "Help", action = "AccessibilityStatement", id = UrlParameter.Optional }
            );

            routes.MapRoute(
                name: "Mobile",
                url: "Help/Mobile",
                defaults: new { controller = "Help", action = "Mobile", id = UrlParameter.Optional }
            );

            // Without the fixed routes above it, Help/Accessibility would reach an action named
            // Accessibility, and Favorites would look for a FavoritesController.
            routes.MapRoute(
                name: "Default",
                url: "{controller}/{action}/{id}",
                defaults: new { controller = "Service", action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
