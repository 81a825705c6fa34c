/*
 * Response envelopes for list results built on BaseResponse: one for paged item lists with next
 * and previous markers and boundary ids, one for tabular rows with total, count and offset. Each
 * has an empty constructor and constructors that pass error messages, stack trace and HTTP code to
 * the base, with token expiry also setting TokenExpired.
 */
using System.Collections.Generic;
using Evmeto.AutomationPortal.Api.Domain.Exception;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class QueryResultResource<T> : BaseResponse
    {
        /// <summary>
        /// Initialized empty so an unfilled result serializes items as an empty list, not null.
        /// </summary>
        public IReadOnlyList<T> Items { get; set; } = new List<T>();
        public int ItemCount { get; set; }
        public int PageSize { get; set; }
        public bool HasPrevious { get; set; }
        public bool HasNext { get; set; }
        public int? FirstId { get; set; }
        public int? LastId { get; set; }
        public QueryResultResource()
        { }
        public QueryResultResource(string errorMessage, string stackTrace) : base(errorMessage, stackTrace)
        {
        }

        public QueryResultResource(IEnumerable<string> errorMessages, string stackTrace):base(errorMessages, stackTrace)
        {
        }   

        public QueryResultResource(HttpException exception) : base(exception.Message, exception.StackTrace, exception.HttpErrorCode)
        {
        }

        /// <summary>
        /// Takes the exception's ErrorMessages collection, not its Message, then flags the token as
        /// expired.
        /// </summary>
        public QueryResultResource(TokenExpiredException exception) : base(exception.ErrorMessages, exception.StackTrace, exception.HttpErrorCode)
        {
            TokenExpired = true;
        }

    }
    public class CustomQueryResultResource<T> : BaseResponse
    {
        public int TotalCount { get; set; }
        public int Count { get; set; }
        public int Offset { get; set; }
        /// <summary>
        /// Each inner list is one row of values.
        /// </summary>
        public IList<IList<T>> Rows { get; set; } = new List<IList<T>>();
        public CustomQueryResultResource()
        { }
        public CustomQueryResultResource(string errorMessage, string stackTrace) : base(errorMessage, stackTrace)
        {
        }

        public CustomQueryResultResource(IEnumerable<string> errorMessages, string stackTrace) :base(errorMessages, stackTrace)
        {
        }

        public CustomQueryResultResource(HttpException exception) : base(exception.Message, exception.StackTrace, exception.HttpErrorCode)
        {
        }

        public CustomQueryResultResource(TokenExpiredException exception) : base(exception.ErrorMessages, exception.StackTrace, exception.HttpErrorCode)
        {
            TokenExpired = true;
        }
    }
}
