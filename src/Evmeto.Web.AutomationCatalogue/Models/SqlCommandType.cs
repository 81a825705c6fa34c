namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// The type of <see cref="System.Data.SqlClient.SqlCommand"/>
    /// </summary>
    public enum SqlCommandType
    {
        /// <summary>
        /// A SQL text command.
        /// </summary>
        [SqlCommandTypeName("SQL Query")]
        Text = 1,
        /// <summary>
        /// A SQL stored procedure.
        /// </summary>
        [SqlCommandTypeName("Stored Procedure")]
        StoreProcedure = 4
    }

    /// <summary>
    /// A <see cref="System.ComponentModel.DisplayName"/> for <see cref="SqlCommandType"/>
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SqlCommandTypeNameAttribute : System.Attribute
    {
        /// <summary>
        /// The name of the <see cref="SqlCommandType"/>
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The text shown for the command type.
        /// </summary>
        public SqlCommandTypeNameAttribute(string displayName)
        {
            Name = displayName;
        }
    }
}
