/*
 * Response envelopes for the API. BaseResponse carries error messages, an HTTP status and a
 * token-expiry flag; its generic subclass adds one resource, and ErrorResource is a body of
 * messages alone. Success is computed from the message list rather than stored, so adding any
 * message turns an answer into a failure. The stack trace and the status code are left out of the
 * serialized JSON.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.Json.Serialization;

namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// Envelope of every answer: Success is false as soon as an error message is set.
    /// </summary>
    public class BaseResponse
    {
        /// <summary>
        /// Computed on each read; an empty list, as after the parameterless constructor, gives
        /// true.
        /// </summary>
        public bool Success => !ErrorMessages.Any();
        public List<string> ErrorMessages { get; set; } = new List<string>();
        [JsonIgnore]
        public string StackTrace { get; set; }
        [JsonIgnore]
        public HttpStatusCode HttpErrorCode { get; set; }
        public bool TokenExpired { get; set; }

        public BaseResponse()
        { }

        /// <summary>
        /// Wraps the single message in a one-element array so both error constructors share one
        /// path; even a null message counts as an error.
        /// </summary>
        public BaseResponse(string errorMessage, string stackTrace, HttpStatusCode httpErrorCode = HttpStatusCode.BadRequest)
            : this(new[] { errorMessage }, stackTrace, httpErrorCode)
        {
        }

        public BaseResponse(IEnumerable<string> errorMessages, string stackTrace, HttpStatusCode httpErrorCode = HttpStatusCode.BadRequest)
        {
            ErrorMessages.AddRange(errorMessages);
            StackTrace = stackTrace;
            HttpErrorCode = httpErrorCode;
        }
    }

    /// <summary>
    /// Envelope holding one resource.
    /// </summary>
    public class BaseResponseResource<T> : BaseResponse
    {
        public T Resource { get; set; }

        public BaseResponseResource()
        { }

        public BaseResponseResource(T resource)
        {
            Resource = resource;
        }

        public BaseResponseResource(string errorMessage, string stackTrace, HttpStatusCode httpErrorCode = HttpStatusCode.BadRequest)
            : base(errorMessage, stackTrace, httpErrorCode)
        {
        }

        public BaseResponseResource(IEnumerable<string> errorMessages, string stackTrace, HttpStatusCode httpErrorCode = HttpStatusCode.BadRequest)
            : base(errorMessages, stackTrace, httpErrorCode)
        {
        }
    }

    /// <summary>
    /// Body of a failed answer: its error messages only.
    /// </summary>
    public class ErrorResource
    {
        public List<string> Messages { get; set; }

        public ErrorResource(List<string> messages)
        {
            // A null list becomes an empty one, so Messages is not null right after construction.
            Messages = messages ?? new List<string>();
        }

        public ErrorResource(string message) : this(new List<string> { message })
        {
        }

        /// <summary>
        /// Passes the response's own list object, so both envelopes then refer to the same list.
        /// </summary>
        public ErrorResource(BaseResponse response) : this(response.ErrorMessages)
        {
        }
    }
}
