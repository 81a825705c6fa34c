/*
 * Exception subclass with the standard empty, message and message-plus-inner constructors; it is
 * not an HttpException, so it carries no HTTP status code.
 */
using System;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class OrderByException : System.Exception
    {
        public OrderByException()
            : base()
        {
        }

        public OrderByException(string message)
            : base(message)
        {
        }

        public OrderByException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
