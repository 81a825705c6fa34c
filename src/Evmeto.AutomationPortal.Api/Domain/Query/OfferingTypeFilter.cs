/*
 * Binds eq and ne query values for an OfferingType property and hands them to AutoFilterer's
 * generic operator filter, which builds the comparison expression.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    /// <summary>
    /// Equality filter for OfferingType values, compared as the enum itself.
    /// </summary>
    public class OfferingTypeFilter : IFilterableType
    {
        /// <summary>
        /// With both eq and ne set, both must hold, so the same value in each matches nothing.
        /// </summary>
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual OfferingType? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual OfferingType? NotEqual { get; set; }

        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            // Typed as the enum rather than int, so the target property must be an OfferingType.
            var filter = new OperatorFilter<OfferingType>
            {
                Eq = Equal,
                Not = NotEqual,
                CombineWith = CombineWith
            };
            return filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);
        }
    }
}
