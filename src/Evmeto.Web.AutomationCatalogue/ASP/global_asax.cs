/*
 * Sets up the site's application class by deriving from MvcApplication, and adds a static one-time
 * flag and a typed Profile accessor.
 */
namespace ASP {
    using System.Web;
    using System.Web.Helpers;
    using System.Web.Mvc;
    using System.Web.Mvc.Ajax;
    using System.Web.Mvc.Html;
    using System.Web.Optimization;
    using System.Web.Profile;
    using System.Web.Routing;
    using System.Web.Security;
    using System.Web.SessionState;
    
    
    public class global_asax : Evmeto.Web.AutomationCatalogue.MvcApplication {
        
        /// <summary>
        /// Set to true by the first instance constructed, and it stays true for every later
        /// instance.
        /// </summary>
        private static bool @__initialized;

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public global_asax() {
            if ((@__initialized == false)) {
                @__initialized =  true;
            }
        }

/// <summary>
/// Casts the request's profile to DefaultProfile, which throws InvalidCastException if the profile
/// is of any other type.
/// </summary>
protected System.Web.Profile.DefaultProfile Profile {
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
    }
}
