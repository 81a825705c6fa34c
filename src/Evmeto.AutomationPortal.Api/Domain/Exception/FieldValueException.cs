/*
 * Exception subclass with a message only; it is not an HttpException and has no status code.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class FieldValueException : System.Exception
    {
        public FieldValueException(string message)
            : base(message)
        {
        }
    }
}
