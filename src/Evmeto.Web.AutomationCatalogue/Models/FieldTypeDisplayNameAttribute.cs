/*
 * Attribute for fields, including enum members, that carries a display name given to the
 * constructor.
 */
using System;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    [AttributeUsage(AttributeTargets.Field)]
    public class FieldTypeDisplayNameAttribute : Attribute
    {
        public string Name { get; set; }

        public FieldTypeDisplayNameAttribute(string displayName)
        {
            Name = displayName;
        }
    }

}
