// Stand-in for MR.EntityFrameworkCore.KeysetPagination and MR.AspNetCore.Pagination (not served here):
// the keyset builder, the pagination service that reads page.first/before/after/last/size from the
// request, and its registration. Pages really are cut by the keyset columns, in the database.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using MR.EntityFrameworkCore.KeysetPagination;

namespace MR.EntityFrameworkCore.KeysetPagination
{
    public class KeysetPaginationBuilder<T> where T : class
    {
        internal List<(LambdaExpression Column, bool Descending)> Columns { get; } = new();

        public KeysetPaginationBuilder<T> Ascending<TProp>(Expression<Func<T, TProp>> column) { Columns.Add((column, false)); return this; }

        public KeysetPaginationBuilder<T> Descending<TProp>(Expression<Func<T, TProp>> column) { Columns.Add((column, true)); return this; }

        // Orders the source by the columns; reversed serves pages read backwards.
        internal IQueryable<T> Order(IQueryable<T> source, bool reversed)
        {
            var expression = source.Expression;
            for (var i = 0; i < Columns.Count; i++)
            {
                var (column, descending) = Columns[i];
                var method = (i == 0 ? "OrderBy" : "ThenBy") + (descending != reversed ? "Descending" : "");
                expression = Expression.Call(typeof(Queryable), method, new[] { typeof(T), column.ReturnType }, expression, Expression.Quote(column));
            }
            return source.Provider.CreateQuery<T>(expression);
        }

        // Rows that come after (or before) the reference row in the keyset order:
        // c1 > r1 OR (c1 == r1 AND c2 > r2) OR ...
        internal Expression<Func<T, bool>> Beyond(T reference, bool before)
        {
            var row = Expression.Parameter(typeof(T), "row");
            Expression result = null, equalSoFar = null;
            foreach (var (column, descending) in Columns)
            {
                var left = new ReplaceParameter(column.Parameters[0], row).Visit(column.Body);
                var right = Expression.Constant(column.Compile().DynamicInvoke(reference), column.ReturnType);
                var later = Compare(left, right, descending != before);
                var term = equalSoFar == null ? later : Expression.AndAlso(equalSoFar, later);
                result = result == null ? term : Expression.OrElse(result, term);
                var equal = Expression.Equal(left, right);
                equalSoFar = equalSoFar == null ? equal : Expression.AndAlso(equalSoFar, equal);
            }
            return Expression.Lambda<Func<T, bool>>(result ?? Expression.Constant(true), row);
        }

        private static Expression Compare(Expression left, Expression right, bool lessThan)
        {
            var type = Nullable.GetUnderlyingType(left.Type) ?? left.Type;
            if (type == typeof(string))
            {
                var compare = Expression.Call(typeof(string).GetMethod(nameof(string.Compare), new[] { typeof(string), typeof(string) })!, left, right);
                left = compare;
                right = Expression.Constant(0);
            }
            else if (type == typeof(bool))
            {
                var target = left.Type == typeof(bool) ? typeof(int) : typeof(int?);
                left = Expression.Convert(left, target);
                right = Expression.Convert(right, target);
            }
            return lessThan ? Expression.LessThan(left, right) : Expression.GreaterThan(left, right);
        }

        private class ReplaceParameter : ExpressionVisitor
        {
            private readonly ParameterExpression _from, _to;
            public ReplaceParameter(ParameterExpression from, ParameterExpression to) { _from = from; _to = to; }
            protected override Expression VisitParameter(ParameterExpression node) => node == _from ? _to : node;
        }
    }
}

namespace MR.AspNetCore.Pagination
{
    public class PaginationOptions
    {
        public int DefaultSize { get; set; } = 20;
        public int MaxSize { get; set; } = 100;
        public bool CanChangeSizeFromQuery { get; set; }
        public string PageSizeQueryParameterName { get; set; } = "size";
        public string FirstQueryParameterName { get; set; } = "first";
        public string BeforeQueryParameterName { get; set; } = "before";
        public string AfterQueryParameterName { get; set; } = "after";
        public string LastQueryParameterName { get; set; } = "last";
    }

    public class KeysetPaginationResult<T>
    {
        public IReadOnlyList<T> Data { get; init; } = new List<T>();
        public int TotalCount { get; init; }
        public int PageSize { get; init; }
        public bool HasPrevious { get; init; }
        public bool HasNext { get; init; }
    }

    public interface IPaginationService
    {
        Task<KeysetPaginationResult<T>> KeysetPaginateAsync<T>(IQueryable<T> source, Action<KeysetPaginationBuilder<T>> builderAction,
            Func<string, Task<T>> getReferenceAsync, int? pageSize = null) where T : class;
    }

    public class PaginationService : IPaginationService
    {
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly PaginationOptions _options;

        public PaginationService(IHttpContextAccessor httpContextAccessor, PaginationOptions options)
        {
            _httpContextAccessor = httpContextAccessor;
            _options = options;
        }

        public async Task<KeysetPaginationResult<T>> KeysetPaginateAsync<T>(IQueryable<T> source, Action<KeysetPaginationBuilder<T>> builderAction,
            Func<string, Task<T>> getReferenceAsync, int? pageSize = null) where T : class
        {
            var query = _httpContextAccessor.HttpContext?.Request.Query;
            string Read(string name) => query != null && query.TryGetValue(name, out var v) && !string.IsNullOrEmpty(v) ? v.ToString() : null;

            var size = pageSize ?? _options.DefaultSize;
            if (_options.CanChangeSizeFromQuery && int.TryParse(Read(_options.PageSizeQueryParameterName), out var askedSize))
            {
                size = askedSize;
            }
            size = Math.Clamp(size, 1, _options.MaxSize);

            var builder = new KeysetPaginationBuilder<T>();
            builderAction(builder);

            var after = Read(_options.AfterQueryParameterName);
            var before = after == null ? Read(_options.BeforeQueryParameterName) : null;
            var last = after == null && before == null && bool.TryParse(Read(_options.LastQueryParameterName), out var l) && l;

            T reference = null;
            var anchor = after ?? before;
            if (anchor != null)
            {
                reference = await getReferenceAsync(anchor) ?? throw new KeyNotFoundException($"No item with id '{anchor}' to page from.");
            }

            var backwards = before != null || last;
            var page = source;
            if (reference != null)
            {
                page = page.Where(builder.Beyond(reference, backwards));
            }

            var rows = await builder.Order(page, backwards).Take(size + 1).ToListAsync();
            var more = rows.Count > size;
            rows = rows.Take(size).ToList();
            if (backwards)
            {
                rows.Reverse();
            }

            // A page cut from an anchor has at least the anchor on its other side.
            var other = reference != null;

            // HasPrevious and HasNext come only from the one extra row fetched and from whether an
            // anchor was given. The package instead queries the database for rows beyond each end
            // of the page.
            return new KeysetPaginationResult<T>
            {
                Data = rows,
                TotalCount = await source.CountAsync(),
                PageSize = size,
                HasPrevious = backwards ? more : other,
                HasNext = backwards ? other : more,
            };
        }
    }

    public static class PaginationServiceCollectionExtensions
    {
        public static IServiceCollection AddPagination(this IServiceCollection services, Action<PaginationOptions> configure = null)
        {
            var options = new PaginationOptions();
            configure?.Invoke(options);
            services.AddHttpContextAccessor();
            services.AddSingleton(options);
            services.AddScoped<IPaginationService, PaginationService>();
            return services;
        }
    }
}
