/*
 * Saved SQL definition with its own server, catalog and credentials. CustomQueryService builds the
 * connection from DataSource, InitialCatalog and AuthenticationType, and builds the command from
 * SqlQuery and CommandType.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    public class Query : ObjectBase
    {
        public string Name { get; set; } = null!;

        public string? Description { get; set; }

        public string? Owner { get; set; }

        public bool Deleted { get; set; }

        public string DataSource { get; set; } = null!;

        public string InitialCatalog { get; set; } = null!;

        /// <summary>
        /// Username and password apply only when this selects SqlAuthentication.
        /// </summary>
        public SqlAuthenticationType AuthenticationType { get; set; }

        public string Login { get; set; } = null!;

        [Column(TypeName = "nvarchar(MAX)")]
        public string Password { get; set; } = null!;

        public string SqlQuery { get; set; } = null!;

        /// <summary>
        /// SqlQuery runs SqlQuery as text; any other value runs it as a stored procedure name.
        /// </summary>
        public SqlCommandType CommandType { get; set; }

        public ClientVariables ClientVariables { get; set; }

        /// <summary>
        /// These collections are declared non-null but stay null until they are loaded or set.
        /// </summary>
        public ICollection<QueryParameter> QueryParameters { get; set; } = null!;

        public ICollection<FieldParameter>? FieldParameters { get; set; }

        public ICollection<QueryOutput> QueryOutputs { get; set; } = null!;
    }
}
