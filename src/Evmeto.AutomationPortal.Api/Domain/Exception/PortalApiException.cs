/*
 * Exception subclass with empty, message and message-plus-inner constructors; since it is not an
 * HttpException, it has no HttpErrorCode to report.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class PortalApiException : System.Exception
    {
        public PortalApiException()
            : base()
        {
        }

        public PortalApiException(string message)
            : base(message)
        {
        }

        public PortalApiException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
