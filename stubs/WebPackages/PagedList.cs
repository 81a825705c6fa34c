// Stand-in for the PagedList and PagedList.Mvc packages (not served here): one page of a sequence with its
// paging numbers, and the pager that renders the page links.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;

namespace PagedList
{
    /// <summary>
    /// This stub's interface lacks FirstItemOnPage and LastItemOnPage, which the PagedList
    /// package's IPagedList also offers.
    /// </summary>
    public interface IPagedList
    {
        int PageCount { get; }
        int TotalItemCount { get; }
        int PageNumber { get; }
        int PageSize { get; }
        bool HasPreviousPage { get; }
        bool HasNextPage { get; }
        bool IsFirstPage { get; }
        bool IsLastPage { get; }
    }

    public interface IPagedList<out T> : IPagedList, IEnumerable<T>
    {
    }

    public class PagedList<T> : IPagedList<T>
    {
        private readonly List<T> _items;

        /// <summary>Page pageNumber (from 1) of pageSize items of source.</summary>
        public PagedList(IEnumerable<T> source, int pageNumber, int pageSize)
        {
            if (pageNumber < 1) throw new ArgumentOutOfRangeException(nameof(pageNumber), pageNumber, "PageNumber cannot be below 1.");
            if (pageSize < 1) throw new ArgumentOutOfRangeException(nameof(pageSize), pageSize, "PageSize cannot be less than 1.");
            var queryable = source as IQueryable<T> ?? (source ?? Enumerable.Empty<T>()).AsQueryable();
            TotalItemCount = queryable.Count();
            PageNumber = pageNumber;
            PageSize = pageSize;
            PageCount = TotalItemCount == 0 ? 0 : (int)Math.Ceiling(TotalItemCount / (double)pageSize);
            _items = TotalItemCount == 0 ? new List<T>() : queryable.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();
        }

        public int PageCount { get; }
        public int TotalItemCount { get; }
        public int PageNumber { get; }
        public int PageSize { get; }
        public bool HasPreviousPage => PageNumber > 1;
        public bool HasNextPage => PageNumber < PageCount;
        public bool IsFirstPage => PageNumber == 1;
        public bool IsLastPage => PageNumber >= PageCount;

        public T this[int index] => _items[index];

        public int Count => _items.Count;

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize) => new PagedList<T>(superset, pageNumber, pageSize);
    }
}

namespace PagedList.Mvc
{
    /// <summary>
    /// The stub's options carry only the page-number limit, and its pager draws only the previous,
    /// page-number and next links. The PagedList.Mvc options also control first and last page
    /// links, ellipses and other display settings.
    /// </summary>
    public class PagedListRenderOptions
    {
        public int? MaximumPageNumbersToDisplay { get; set; }

        /// <summary>Links to the previous and next page and to at most five page numbers around the current one.</summary>
        public static PagedListRenderOptions OnlyShowFivePagesAtATime => new PagedListRenderOptions { MaximumPageNumbersToDisplay = 5 };
    }

    public static class PagedListHtmlHelper
    {
        public static MvcHtmlString PagedListPager(this System.Web.Mvc.HtmlHelper html, IPagedList list, Func<int, string> generatePageUrl, PagedListRenderOptions options = null)
        {
            options = options ?? new PagedListRenderOptions();
            var html_ = new StringBuilder("<div class=\"pagination-container\"><ul class=\"pagination\">");
            void Item(int page, string text, string css)
            {
                var link = page < 1 || page > list.PageCount || page == list.PageNumber ? $"<a>{text}</a>" : $"<a href=\"{HttpUtility.HtmlAttributeEncode(generatePageUrl(page))}\">{text}</a>";
                html_.Append($"<li class=\"{css}\">{link}</li>");
            }
            if (list.PageCount > 1)
            {
                Item(list.PageNumber - 1, "&laquo;", list.HasPreviousPage ? "PagedList-skipToPrevious" : "disabled PagedList-skipToPrevious");
                var count = options.MaximumPageNumbersToDisplay ?? list.PageCount;
                var first = Math.Max(1, Math.Min(list.PageNumber - count / 2, list.PageCount - count + 1));
                for (var page = first; page < first + count && page <= list.PageCount; page++)
                {
                    Item(page, page.ToString(), page == list.PageNumber ? "active" : "");
                }
                Item(list.PageNumber + 1, "&raquo;", list.HasNextPage ? "PagedList-skipToNext" : "disabled PagedList-skipToNext");
            }
            html_.Append("</ul></div>");
            return MvcHtmlString.Create(html_.ToString());
        }
    }
}
