/*
 * Exception subclass with the usual three constructors (empty, message, message with inner); it
 * derives straight from Exception and carries no HTTP status code.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class PermissionException : System.Exception
    {
        public PermissionException()
            : base()
        {
        }

        public PermissionException(string message)
            : base(message)
        {
        }

        public PermissionException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
