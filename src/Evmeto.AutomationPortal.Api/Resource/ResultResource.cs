/*
 * Generic response envelope for a single resource built on BaseResponseResource: constructors
 * either wrap a resource or pass error messages, stack trace and HTTP code to the base.
 */
using Evmeto.AutomationPortal.Api.Domain.Exception;
using System.Collections.Generic;

namespace Evmeto.AutomationPortal.Api.Resource
{
    public class ResultResource<T> : BaseResponseResource<T>
    {
        public ResultResource() : base()
        { }

        public ResultResource(T resource) : base(resource)
        { }

        public ResultResource(string errorMessage, string stackTrace) : base(errorMessage, stackTrace)
        {
        }
        public ResultResource(IEnumerable<string> errorMessages, string stackTrace) : base(errorMessages, stackTrace)
        {
        }

        public ResultResource(HttpException exception) : base(exception.Message, exception.StackTrace, exception.HttpErrorCode)
        {
        }

        /// <summary>
        /// Uses ErrorMessages rather than Message and marks the token as expired.
        /// </summary>
        public ResultResource(TokenExpiredException exception) : base(exception.ErrorMessages, exception.StackTrace, exception.HttpErrorCode)
        {
            TokenExpired = true;
        }
    }
}
