/*
 * Signs the user in or out under the named authentication scheme on the given HttpContext.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Evmeto.AutomationPortal.Api.Domain.Service;

public interface IAuthSvc
{
    Task Login(string scheme, HttpContext httpContext);

    Task Logout(string scheme, HttpContext httpContext);
}
