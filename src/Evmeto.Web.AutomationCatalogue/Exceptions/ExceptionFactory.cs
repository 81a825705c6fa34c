using System.Net;
using System.Web;

namespace Evmeto.Web.AutomationCatalogue.Exceptions
{
    /// <summary>The HTTP errors controllers throw; MvcApplication shows each one's error page.</summary>
    public static class ExceptionFactory
    {
        public static HttpException BadRequest() => new HttpException((int)HttpStatusCode.BadRequest, "The request is not valid.");

        public static HttpException ResourceNotFound() => new HttpException((int)HttpStatusCode.NotFound, "The resource was not found.");
    }
}
