/*
 * Attribute for fields, such as enum members, holding a display name set once in its constructor.
 */
using System;

namespace Evmeto.Web.AutomationCatalogue.Models
{
    [AttributeUsage(AttributeTargets.Field)]
    public class WikiItemTypeDisplayNameAttribute : Attribute
    {
        public string Name { get; set; }

        public WikiItemTypeDisplayNameAttribute(string displayName)
        {
            Name = displayName;
        }
    }
}
