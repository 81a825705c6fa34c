// Stand-in for Microsoft.AspNet.Web.Optimization (not served here): bundles of script and style files that
// render one tag per file of the bundle that exists in the site, in the bundle's order.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Hosting;

namespace System.Web.Optimization
{
    public class BundleFile
    {
        public BundleFile(string includedVirtualPath) { IncludedVirtualPath = includedVirtualPath; }

        public string IncludedVirtualPath { get; }
    }

    public class BundleContext
    {
        public BundleContext(Bundle bundle) { Bundle = bundle; }

        public Bundle Bundle { get; }
    }

    public interface IBundleOrderer
    {
        IEnumerable<BundleFile> OrderFiles(BundleContext context, IEnumerable<BundleFile> files);
    }

    public class Bundle
    {
        private readonly List<BundleFile> _files = new List<BundleFile>();

        public Bundle(string virtualPath, string tagFormat)
        {
            Path = virtualPath;
            TagFormat = tagFormat;
        }

        public string Path { get; }

        internal string TagFormat { get; }

        public IBundleOrderer Orderer { get; set; }

        public Bundle Include(params string[] virtualPaths)
        {
            _files.AddRange(virtualPaths.Select(p => new BundleFile(p)));
            return this;
        }

        /// <summary>The bundle's files that exist, in the orderer's order (as included when there is none).</summary>
        public IEnumerable<BundleFile> EnumerateFiles()
        {
            // Missing files are dropped without an error, and each path is checked as a literal
            // file name, so wildcard or {version} patterns that the real Include expands match no
            // file here.
            var existing = _files.Where(f => HostingEnvironment.VirtualPathProvider == null || HostingEnvironment.VirtualPathProvider.FileExists(f.IncludedVirtualPath));
            return Orderer == null ? existing : Orderer.OrderFiles(new BundleContext(this), existing);
        }
    }

    public class ScriptBundle : Bundle
    {
        public ScriptBundle(string virtualPath) : base(virtualPath, "<script src=\"{0}\"></script>") { }
    }

    public class StyleBundle : Bundle
    {
        public StyleBundle(string virtualPath) : base(virtualPath, "<link href=\"{0}\" rel=\"stylesheet\"/>") { }
    }

    public class BundleCollection : List<Bundle>
    {
        public Bundle GetBundleFor(string virtualPath) => this.FirstOrDefault(b => string.Equals(b.Path, virtualPath, StringComparison.OrdinalIgnoreCase));
    }

    public static class BundleTable
    {
        public static BundleCollection Bundles { get; } = new BundleCollection();

        /// <summary>
        /// EnableOptimizations is only stored in this stub: Render always writes one tag per file,
        /// whereas the real library writes a single tag for the whole bundle when optimizations are
        /// on.
        /// </summary>
        public static bool EnableOptimizations { get; set; }
    }

    internal static class BundleRenderer
    {
        /// <summary>One tag per file: a bundle path renders its files, any other path renders itself.</summary>
        internal static IHtmlString Render(string defaultFormat, string[] paths)
        {
            var html = new StringBuilder();
            foreach (var path in paths)
            {
                var bundle = BundleTable.Bundles.GetBundleFor(path);
                var files = bundle == null ? new[] { path } : bundle.EnumerateFiles().Select(f => f.IncludedVirtualPath);
                foreach (var file in files)
                {
                    var url = file.StartsWith("~/", StringComparison.Ordinal) ? VirtualPathUtility.ToAbsolute(file) : file;
                    html.AppendLine(string.Format(bundle?.TagFormat ?? defaultFormat, HttpUtility.HtmlAttributeEncode(url)));
                }
            }
            return new HtmlString(html.ToString());
        }
    }

    public static class Scripts
    {
        public static IHtmlString Render(params string[] paths) => BundleRenderer.Render("<script src=\"{0}\"></script>", paths);
    }

    public static class Styles
    {
        public static IHtmlString Render(params string[] paths) => BundleRenderer.Render("<link href=\"{0}\" rel=\"stylesheet\"/>", paths);
    }
}
