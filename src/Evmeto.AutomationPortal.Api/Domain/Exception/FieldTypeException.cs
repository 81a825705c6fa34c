/*
 * Exception subclass with a message only; it is not an HttpException and has no status code.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class FieldTypeException : System.Exception
    {
        public FieldTypeException(string message)
            : base(message)
        {
        }
    }
}
