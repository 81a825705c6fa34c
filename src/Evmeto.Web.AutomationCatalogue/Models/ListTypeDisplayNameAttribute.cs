/*
 * Attribute for fields, such as enum members, holding a display name set through its constructor.
 */
using System;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ListTypeDisplayNameAttribute : Attribute
    {
        public string Name { get; set; }

        public ListTypeDisplayNameAttribute(string displayName)
        {
            Name = displayName;
        }
    }
}
