/*
 * Turns date query operators into an AutoFilterer OperatorFilter<DateTime> and hands the actual
 * expression building to it. The six nullable properties each bind to a query key taken from the
 * Strings constants, and every bound is passed through to the matching OperatorFilter slot. With
 * CombineWith set to AndAlso, setting both a lower bound (Gte) and an upper bound (Lt) gives a
 * range that a value must satisfy on both sides.
 */
using System;
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class DateTimeFilter : IFilterableType
    {
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual DateTime? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual DateTime? NotEqual { get; set; }

        [FromQuery(Name = Strings.Gt)]
        public virtual DateTime? GreaterThan { get; set; }

        [FromQuery(Name = Strings.Lt)]
        public virtual DateTime? LessThan { get; set; }

        [FromQuery(Name = Strings.Gte)]
        public virtual DateTime? GreaterThanOrEqual { get; set; }

        [FromQuery(Name = Strings.Lte)]
        public virtual DateTime? LessThanOrEqual { get; set; }

        /// <summary>
        /// A new OperatorFilter is built on every call from the current property values, so this
        /// class keeps no expression state between calls.
        /// </summary>
        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<DateTime>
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
