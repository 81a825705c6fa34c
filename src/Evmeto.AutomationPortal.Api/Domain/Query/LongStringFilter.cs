/*
 * Substring filter for free-text string properties, built on AutoFilterer's StringFilter with
 * contains, not-contains, starts-with and ends-with operators joined by AndAlso. After the library
 * builds its expression, a supplied NotContains adds a null check on the target property joined by
 * OrElse. Because that OrElse is applied to the whole combined expression, a row whose value is
 * null passes whenever NotContains is set, whatever the other operators say.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Attributes;
using AutoFilterer.Enums;
using AutoFilterer.Extensions;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class LongStringFilter : IFilterableType
    {
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Contains)]
        public virtual string Contains { get; set; }

        [FromQuery(Name = Strings.NotContains)]
        public virtual string NotContains { get; set; }

        [FromQuery(Name = Strings.StartsWith)]
        public virtual string StartsWith { get; set; }

        [FromQuery(Name = Strings.EndsWith)]
        public virtual string EndsWith { get; set; }

        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            // Compare is set to null, so no explicit string comparison mode is handed to the
            // library.
            var filter = new AutoFilterer.Types.StringFilter
            {
                Contains = Contains,
                NotContains = NotContains,
                StartsWith = StartsWith,
                EndsWith = EndsWith,
                CombineWith = CombineWith,
                Compare = null
            };

            var expression = filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);

            // This branch only runs when NotContains was supplied, so the other operators keep the
            // expression unchanged.
            if(NotContains != null)
            {
                // The IsNull comparison is built with the value true on the same target property
                // and then ORed onto the whole expression.
                expression = expression.Combine(OperatorComparisonAttribute.IsNull.BuildExpression(expressionBody, targetProperty, filterProperty, true), CombineType.OrElse);
            }
                
            return expression;
        }
    }
}
