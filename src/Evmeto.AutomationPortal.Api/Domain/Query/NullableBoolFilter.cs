/*
 * Filters a nullable bool property on equality, inequality and null state, using
 * OperatorFilter<bool> with all supplied operators joined by AndAlso. IsNull and IsNotNull are
 * bool? flags passed straight through, so they are separate from the Eq and Ne value checks.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class NullableBoolFilter : IFilterableType
    {
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual bool? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual bool? NotEqual { get; set; }

        [FromQuery(Name = Strings.IsNull)]
        public virtual bool? IsNull { get; set; }

        [FromQuery(Name = Strings.IsNotNull)]
        public virtual bool? IsNotNull { get; set; }

        /// <summary>
        /// Builds a fresh OperatorFilter on each call; a null operator property is handed on as
        /// null to the matching slot.
        /// </summary>
        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<bool>
            {
                Eq = Equal,
                Not = NotEqual,
                IsNull = IsNull,
                IsNotNull = IsNotNull,
                CombineWith = CombineWith,
            };
            return filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);
        }
    }
}
