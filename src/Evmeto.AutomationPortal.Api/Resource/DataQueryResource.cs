using Evmeto.AutomationPortal.Api.Domain.Model;

namespace Evmeto.AutomationPortal.Api.Resource
{
    /// <summary>
    /// A field's query as shown to clients: no data source, login or password.
    /// </summary>
    public class DataQueryResource : ObjectResourceBase
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string Owner { get; set; }
        public SqlCommandType CommandType { get; set; }
        public ClientVariables ClientVariables { get; set; }
    }

    /// <summary>
    /// Names the field whose value feeds a query parameter.
    /// </summary>
    public class FieldParameterResource
    {
        public int Id { get; set; }
        public int QueryId { get; set; }
        public string ParameterName { get; set; }
        public string FieldName { get; set; }
    }
}
