/*
 * Equality and inequality filter for integer identifiers, delegating to OperatorFilter<int> with
 * the two operators joined by AndAlso.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class IdFilter : IFilterableType
    {
        /// <summary>
        /// Protected rather than private, so derived filter types can reuse the same join mode.
        /// </summary>
        protected const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual int? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual int? NotEqual { get; set; }

        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<int>
            {
                Eq = Equal,
                Not = NotEqual,
                CombineWith = CombineWith
            };
            return filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);
        }
    }
}
