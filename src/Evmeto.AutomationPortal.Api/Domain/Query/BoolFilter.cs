/*
 * Lets a query filter a boolean property by equality and inequality. It reads the values from the
 * query-string keys Strings.Eq and Strings.Ne and hands both to AutoFilterer's
 * OperatorFilter<bool>, which builds the LINQ expression.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    /// <summary>
    /// Equality filter for non-nullable booleans.
    /// </summary>
    public class BoolFilter : IFilterableType
    {
        /// <summary>
        /// When both values are given, both conditions must hold.
        /// </summary>
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual bool? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual bool? NotEqual { get; set; }

        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<bool>
            {
                Eq = Equal,
                Not = NotEqual,
                CombineWith = CombineWith
            };
            return filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);
        }
    }
}
