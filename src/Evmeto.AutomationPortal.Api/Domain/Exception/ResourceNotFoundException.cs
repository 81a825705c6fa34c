/*
 * HttpException for a missing resource. All three constructors set HttpErrorCode to 404 NotFound
 * after the base call, so every instance reports the same status.
 */
using System;
using System.Net;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class ResourceNotFoundException : HttpException
    {
        public ResourceNotFoundException()
            : base()
        {
            HttpErrorCode = HttpStatusCode.NotFound;
        }

        public ResourceNotFoundException(string message)
            : base(message)
        {
            HttpErrorCode = HttpStatusCode.NotFound;
        }

        public ResourceNotFoundException(string message, System.Exception inner)
            : base(message, inner)
        {
            HttpErrorCode = HttpStatusCode.NotFound;
        }
    }
}
