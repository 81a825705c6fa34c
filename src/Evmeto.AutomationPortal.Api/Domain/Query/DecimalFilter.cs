/*
 * Maps decimal query operators onto an AutoFilterer OperatorFilter<decimal> and delegates
 * expression construction to it. Each nullable property binds to a query key from the Strings
 * constants and maps one-to-one onto an OperatorFilter slot. The constant AndAlso join means
 * several supplied operators all have to hold, for example Gt together with Lte bounds a value on
 * both sides.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class DecimalFilter : IFilterableType
    {
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual decimal? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual decimal? NotEqual { get; set; }

        [FromQuery(Name = Strings.Gt)]
        public virtual decimal? GreaterThan { get; set; }

        [FromQuery(Name = Strings.Lt)]
        public virtual decimal? LessThan { get; set; }

        [FromQuery(Name = Strings.Gte)]
        public virtual decimal? GreaterThanOrEqual { get; set; }

        [FromQuery(Name = Strings.Lte)]
        public virtual decimal? LessThanOrEqual { get; set; }

        /// <summary>
        /// Builds a fresh OperatorFilter from the current property values and returns whatever
        /// expression that filter produces for the target property.
        /// </summary>
        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<decimal>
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
