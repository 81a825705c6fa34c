/*
 * Exception subclass with a message only; it carries no HTTP status code.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class CustomQueryException : System.Exception
    {
        public CustomQueryException(string message) : base(message)
        {
        }
    }
}
