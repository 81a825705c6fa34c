/*
 * One cell of a custom query result: column name and value as a string.
 */
namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class CustomQueryColumn
    {
        public string Name { get; set; } = null!;

        public string Value { get; set; } = null!;
    }
}
