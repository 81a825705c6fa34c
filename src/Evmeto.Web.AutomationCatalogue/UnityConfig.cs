/*
 * Registers one shared IAuthorizationHelper instance and makes Unity the MVC dependency resolver.
 * Azure installs pass in a prebuilt helper, and on-premises installs build one from four group
 * settings. SetResolver then lets MVC create controllers and their dependencies from the
 * container.
 */
using System.Web.Mvc;
using Unity;
using Unity.Mvc5;
using Evmeto.Web.AutomationCatalogue.Utils;
using Evmeto.Web.AutomationCatalogue.Models;
using Evmeto.Web.AutomationCatalogue.Helpers;

namespace Evmeto.Web.AutomationCatalogue
{
    public static class UnityConfig
    {
        public static void RegisterAzureComponents(UnityContainer unityContainer, AzureAuthorizationHelper azureAuthorizationHelper)
        {
            unityContainer.RegisterInstance(typeof(IAuthorizationHelper), azureAuthorizationHelper);
            DependencyResolver.SetResolver(new UnityDependencyResolver(unityContainer));
        }

        public static void RegisterOnPremComponents(UnityContainer unityContainer)
        {
            // The context lives only long enough to read the group names; the helper keeps those
            // values, so group changes made later are not picked up until this runs again.
            using (var applicationDbContext = new ApplicationDbContext())
            {
                var settings = new Settings(applicationDbContext);

                unityContainer.RegisterInstance(typeof(IAuthorizationHelper), new OnPremAuthorizationHelper(
                                                                                    settings.UserGroup,
                                                                                    settings.AdminGroup,
                                                                                    settings.DashboardUserGroup,
                                                                                    settings.DevUserGroup));
            }

            DependencyResolver.SetResolver(new UnityDependencyResolver(unityContainer));
        }
    }
}
