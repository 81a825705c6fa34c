using System.Drawing;

namespace Evmeto.Web.AutomationCatalogue.Properties
{
    /// <summary>Resources embedded in the web assembly.</summary>
    internal static class Resources
    {
        /// <summary>The default portal logo, served when no logo has been uploaded.</summary>
        internal static Bitmap logo
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Evmeto.Web.AutomationCatalogue.Properties.logo.png"))
                {
                    return new Bitmap(stream);
                }
            }
        }
    }
}
