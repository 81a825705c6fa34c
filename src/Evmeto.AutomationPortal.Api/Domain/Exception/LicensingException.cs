/*
 * Exception subclass with the standard empty, message and message-plus-inner constructors; it
 * derives from Exception, not HttpException, so it has no status code.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class LicensingException : System.Exception
    {
        public LicensingException()
            : base()
        {
        }

        public LicensingException(string message)
            : base(message)
        {
        }

        public LicensingException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
