/*
 * Serves a single POST endpoint that runs a custom query for one field. The route's field id and
 * the body are handed unchanged to the field service. A failed response becomes a status result
 * through CheckError, and a successful one is returned with 200.
 */
using System.Threading.Tasks;
using EnsureThat;
using Evmeto.AutomationPortal.Api.Domain.Service;
using Evmeto.AutomationPortal.Api.Resource;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Controller
{
    [Authorize(Roles = "operator, administrator, dashboard, developer")]
    [ApiVersion("1.0")]
    [ControllerName("Fields")]
    [ApiExplorerSettings(GroupName = "Offering Fields")]
    [Route("/v{version:apiVersion}/fields")]
    public class FieldController : PortalApiControllerBase
    {
        private readonly IFieldSvc _fieldSvc;

        public FieldController(IFieldSvc fieldSvc)
        {
            EnsureArg.IsNotNull(fieldSvc, nameof(fieldSvc));
            _fieldSvc = fieldSvc;
        }

        [HttpPost]
        [Route("/v{version:apiVersion}/fields/{fieldId}/query")]
        [ProducesResponseType(typeof(CustomQueryResultResource<CustomQueryColumnResource>), StatusCodes.Status200OK)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status400BadRequest)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status403Forbidden)]
        [ProducesResponseType(typeof(ErrorResource), StatusCodes.Status404NotFound)]
        public async Task<IActionResult> QueryAsync(int fieldId, [FromBody] CustomQueryResource customQueryResource)
        {
            var response = await _fieldSvc.QueryAsync(fieldId, customQueryResource);
            return CheckError(response) ?? Ok(response);
        }
    }
}
