using System.Collections.Generic;
using System.Web.Optimization;

namespace Evmeto.Web.AutomationCatalogue
{
    /// <summary>
    /// Keeps the files of a bundle in the order they were included
    /// </summary>
    internal class AsIsBundleOrderer : IBundleOrderer
    {
        /// <summary>
        /// Returning the files unchanged keeps the Include order. The default orderer can move
        /// files, which breaks scripts that depend on earlier ones.
        /// </summary>
        public IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files)
        {
            return files;
        }
    }
}
