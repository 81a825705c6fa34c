// Stand-in for RazorGenerator.Mvc (its precompiled view engine; the package is not served here): serves the
// compiled Razor views of 002 (ASP._Page_Views_* classes) by their [PageVirtualPath].
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using System.Web.WebPages;

namespace Evmeto.Web.AutomationCatalogue
{
    /// <summary>
    /// Finds views and partial views among the compiled Razor pages of an assembly (the ASP._Page_Views_*
    /// classes) by their [PageVirtualPath], in MVC's usual locations; paths with no compiled page are left
    /// to the other engines.
    /// </summary>
    public class CompiledViewEngine : VirtualPathProviderViewEngine, IVirtualPathFactory
    {
        private readonly Dictionary<string, Type> _pages;

        public CompiledViewEngine(Assembly assembly)
        {
            _pages = assembly.GetTypes()
                .Where(t => typeof(WebPageRenderingBase).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => new { Type = t, Path = t.GetCustomAttribute<PageVirtualPathAttribute>()?.VirtualPath ?? PathOf(t.Name) })
                .Where(p => p.Path != null)
                .GroupBy(p => p.Path, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First().Type, StringComparer.OrdinalIgnoreCase);

            AreaViewLocationFormats = AreaMasterLocationFormats = AreaPartialViewLocationFormats = new[]
            {
                "~/Areas/{2}/Views/{1}/{0}.cshtml", "~/Areas/{2}/Views/Shared/{0}.cshtml",
            };
            ViewLocationFormats = MasterLocationFormats = PartialViewLocationFormats = new[]
            {
                "~/Views/{1}/{0}.cshtml", "~/Views/Shared/{0}.cshtml",
            };
            FileExtensions = new[] { "cshtml" };
            // Layouts and partial pages that views name by path come from here too.
            VirtualPathFactoryManager.RegisterVirtualPathFactory(this);
        }

        /// <summary>
        /// The virtual path a compiled page's class name stands for, for pages compiled without the
        /// attribute: _Page_Views_Offering__TimePickerView_cshtml is ~/Views/Offering/_TimePickerView.cshtml.
        /// </summary>
        private static string PathOf(string className) =>
            className.StartsWith("_Page_", StringComparison.Ordinal) && className.EndsWith("_cshtml", StringComparison.Ordinal)
                ? "~/" + className.Substring(6, className.Length - 13).Replace("__", "/\u0001").Replace('_', '/').Replace("\u0001", "_") + ".cshtml"
                : null;

        protected override bool FileExists(ControllerContext controllerContext, string virtualPath) => Exists(virtualPath);

        public bool Exists(string virtualPath) => _pages.ContainsKey(virtualPath);

        public object CreateInstance(string virtualPath)
        {
            var page = (WebPageRenderingBase)Activator.CreateInstance(_pages[virtualPath]);
            page.VirtualPath = virtualPath;
            return page;
        }

        protected override IView CreatePartialView(ControllerContext controllerContext, string partialPath) =>
            new CompiledView(this, partialPath, null, runViewStartPages: false);

        protected override IView CreateView(ControllerContext controllerContext, string viewPath, string masterPath) =>
            new CompiledView(this, viewPath, masterPath, runViewStartPages: true);

        private class CompiledView : IView
        {
            private readonly CompiledViewEngine _engine;
            private readonly string _path;
            private readonly string _layout;
            private readonly bool _runViewStartPages;

            public CompiledView(CompiledViewEngine engine, string path, string layout, bool runViewStartPages)
            {
                _engine = engine;
                _path = path;
                _layout = layout;
                _runViewStartPages = runViewStartPages;
            }

            public void Render(ViewContext viewContext, System.IO.TextWriter writer)
            {
                var page = (WebViewPage)_engine.CreateInstance(_path);
                page.ViewContext = viewContext;
                page.ViewData = viewContext.ViewData;
                page.InitHelpers();
                if (!string.IsNullOrEmpty(_layout))
                {
                    page.Layout = _layout;
                }
                var startPage = _runViewStartPages
                    ? StartPage.GetStartPage(page, "_ViewStart", new[] { "cshtml" })
                    : null;
                page.ExecutePageHierarchy(new WebPageContext(viewContext.HttpContext, null, null), writer, startPage);
            }
        }
    }
}
