/*
 * Gives every portal controller JSON output and one way of turning a failed service response into
 * an HTTP error result.
 */
using System.Net;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Controller
{
    /// <summary>
    /// ApiController turns on attribute-route requirements and automatic 400 responses when model
    /// validation fails, before any action body runs.
    /// </summary>
    [Produces("application/json")]
    [ApiController]
    public abstract class PortalApiControllerBase : ControllerBase
    {
        /// <summary>
        /// Returns null for success so that callers can write CheckError(r) ?? Ok(r). For a failure
        /// it maps the response's error code to a result, always carrying an ErrorResource built
        /// from the response.
        /// </summary>
        protected ObjectResult CheckError(BaseResponse response)
        {
            if (response.Success)
            {
                return null;
            }

            switch (response.HttpErrorCode)
            {
                case HttpStatusCode.NotFound:
                    {
                        return NotFound(new ErrorResource(response));
                    }
                case HttpStatusCode.Forbidden:
                    {
                        return StatusCode(StatusCodes.Status403Forbidden, new ErrorResource(response));
                    }
                case HttpStatusCode.Unauthorized:
                    {
                        // On an expired token, adds a www-authenticate header so the client can
                        // tell expiry apart from other 401 causes.
                        if (response.TokenExpired)
                        {
                            Response.Headers.Add("www-authenticate", "invalid_token");
                        }

                        return StatusCode(StatusCodes.Status401Unauthorized, new ErrorResource(response));
                    }
                // Any code not matched above becomes 400.
                default:
                    {
                        return BadRequest(new ErrorResource(response));
                    }
            }
        }
    }
}
