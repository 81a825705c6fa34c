/*
 * Marks properties that may be sorted on and lists them per type by reflection.
 * GetSortableFields<T> takes public instance properties, inherited ones included, and keeps those
 * whose CanSort flag is true; [CanSort(false)] and no attribute both exclude a property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evmeto.AutomationPortal.Api.Domain.Model
{
    [AttributeUsage(AttributeTargets.Property)]
    public class CanSortAttribute : Attribute
    {
        public bool CanSort { get; }

        public CanSortAttribute() : this(true) { }

        public CanSortAttribute(bool canSort)
        {
            CanSort = canSort;
        }

        /// <summary>
        /// Reflects again on every call; static members, such as the SortableFields properties
        /// themselves, never appear in the list.
        /// </summary>
        public static IList<string> GetSortableFields<T>()
        {
            var type = typeof(T);
            return type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)
                .Where(p =>
                {
                    // Anything decorated with CanSortAttribute(true) can be sorted on
                    if (Attribute.GetCustomAttribute(p, typeof(CanSortAttribute)) is CanSortAttribute attribute)
                        return attribute.CanSort;

                    // Anything not decorated with CanSortAttribute can't be sorted on
                    return false;
                })
                .Select(p => p.Name)
                .ToList();
        }
    }
}
