/*
 * Wraps the full comparison operator set for int properties and forwards it to an AutoFilterer
 * OperatorFilter<int>. Each nullable property binds to a query key from the Strings constants and
 * fills the matching OperatorFilter slot. Operators are joined with AndAlso, so Gte and Lte
 * together express an inclusive range over the value.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class IntFilter : IFilterableType
    {
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual int? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual int? NotEqual { get; set; }

        [FromQuery(Name = Strings.Gt)]
        public virtual int? GreaterThan { get; set; }

        [FromQuery(Name = Strings.Lt)]
        public virtual int? LessThan { get; set; }

        [FromQuery(Name = Strings.Gte)]
        public virtual int? GreaterThanOrEqual { get; set; }

        [FromQuery(Name = Strings.Lte)]
        public virtual int? LessThanOrEqual { get; set; }

        /// <summary>
        /// Creates a new OperatorFilter per call from the current values and returns the expression
        /// it builds for the given target property.
        /// </summary>
        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<int>
            {
                Eq = Equal,
                Not = NotEqual,
                Gt = GreaterThan,
                Lt = LessThan,
                Gte = GreaterThanOrEqual,
                Lte = LessThanOrEqual,
                CombineWith = CombineWith
            };
            return filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);
        }
    }
}
