/*
 * HttpException for a forbidden resource. Each of the three constructors sets HttpErrorCode to 403
 * Forbidden after the base call, so the code is the same whichever constructor builds it.
 */
using System;
using System.Net;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class ResourceForbiddenException : HttpException
    {
        public ResourceForbiddenException()
            : base()
        {
            HttpErrorCode = HttpStatusCode.Forbidden;
        }

        public ResourceForbiddenException(string message)
            : base(message)
        {
            HttpErrorCode = HttpStatusCode.Forbidden;
        }

        public ResourceForbiddenException(string message, System.Exception inner)
            : base(message, inner)
        {
            HttpErrorCode = HttpStatusCode.Forbidden;
        }
    }
}
