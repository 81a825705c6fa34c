/*
 * One submitted field value; Id may be absent, and Value is typed object.
 */
namespace Evmeto.AutomationPortal.Api.Resource
{
    public class NewFieldValueResource
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
