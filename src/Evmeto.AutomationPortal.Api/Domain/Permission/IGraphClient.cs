/*
 * Returns the current user's transitive group memberships as a list of strings.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Evmeto.AutomationPortal.Api.Domain.Permission;

public interface IGraphClient
{
    Task<List<string>> TransitiveMemberOf();
}
