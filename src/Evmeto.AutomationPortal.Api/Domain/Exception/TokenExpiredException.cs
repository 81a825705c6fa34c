/*
 * Reports an expired token as HTTP 401, and each of the five constructors sets that code.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Evmeto.AutomationPortal.Api.Domain.Exception
{
    public class TokenExpiredException : HttpException
    {
        /// <summary>
        /// The single-message constructor adds its message here; the message-plus-inner constructor
        /// adds none, so this list can be empty.
        /// </summary>
        public List<string> ErrorMessages { get; set; } = new List<string>();

        public TokenExpiredException()
            : base()
        {
            HttpErrorCode = HttpStatusCode.Unauthorized;
        }

        public TokenExpiredException(string message)
            : base(message)
        {
            HttpErrorCode = HttpStatusCode.Unauthorized;
            ErrorMessages.Add(message);
        }

        public TokenExpiredException(string message, System.Exception inner)
            : base(message, inner)
        {
            HttpErrorCode = HttpStatusCode.Unauthorized;
        }

        /// <summary>
        /// The first message becomes Message and all messages are copied; an empty list leaves
        /// Message at the default Exception text.
        /// </summary>
        public TokenExpiredException(IList<string> errorMessages)
            : base(errorMessages.FirstOrDefault())
        {
            HttpErrorCode = HttpStatusCode.Unauthorized;
            ErrorMessages.AddRange(errorMessages);
        }

        public TokenExpiredException(IList<string> errorMessages, System.Exception inner)
            : base(errorMessages.FirstOrDefault(), inner)
        {
            HttpErrorCode = HttpStatusCode.Unauthorized;
            ErrorMessages.AddRange(errorMessages);
        }
    }
}
