/*
 * Abstract base for exceptions that carry an HttpStatusCode. The base constructors leave
 * HttpErrorCode at its default, so each subclass sets it in every constructor.
 */
using System;
using System.Net;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public abstract class HttpException : System.Exception
    {
        public HttpStatusCode HttpErrorCode { get; set; }

        protected HttpException() : base()
        { }

        protected HttpException(string message) : base(message)
        { }

        protected HttpException(string message, System.Exception inner) : base(message, inner)
        { }
    }
}
