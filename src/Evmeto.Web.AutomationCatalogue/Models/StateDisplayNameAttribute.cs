/*
 * Attaches a display name string to a field, and AttributeUsage allows it only on fields such as
 * enum members; the constructor stores the given name in Name.
 */
using System;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    /// <summary>
    /// StateDisplayNameAttribute
    /// </summary>
    [AttributeUsage(System.AttributeTargets.Field)]
    public class StateDisplayNameAttribute : Attribute
    {
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// StateDisplayNameAttribute
        /// </summary>
        /// <param name="displayName">displayName</param>
        public StateDisplayNameAttribute(string displayName)
        {
            // The name is stored exactly as passed, with no check, so a null or empty displayName
            // is kept as is.
            Name = displayName;
        }
    }
}
