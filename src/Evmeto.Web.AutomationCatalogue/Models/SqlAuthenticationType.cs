/*
 * Enum of four SQL Server authentication choices, each tagged with a display name through the
 * attribute class below. Numbering starts at 1, so an unset value of 0 matches no member.
 */
using System;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// <see cref="System.Data.SqlClient.SqlAuthenticationMethod"/>
    /// </summary>
    public enum SqlAuthenticationType
    {
        [SqlAuthenticationTypeName("Windows Authentication")]
        WindowsAuthentication = 1,
        [SqlAuthenticationTypeName("Active Directory Integrated")]
        ActiveDirectoryIntegrated = 2,
        [SqlAuthenticationTypeName("Active Directory Password")]
        ActiveDirectoryPassword = 3,
        [SqlAuthenticationTypeName("SQL Password")]
        SqlPassword = 4
    }

    /// <summary>
    /// A <see cref="System.ComponentModel.DisplayName"/> for <see cref="SqlAuthenticationType"/>
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SqlAuthenticationTypeNameAttribute : Attribute
    {
        /// <summary>
        /// Holds the text passed to the constructor; the attribute may target only fields, which
        /// covers enum members.
        /// </summary>
        public string Name { get; set; }

        public SqlAuthenticationTypeNameAttribute(string displayName)
        {
            Name = displayName;
        }
    }
}
