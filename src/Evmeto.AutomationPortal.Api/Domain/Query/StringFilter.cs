using AutoFilterer.Abstractions;
using AutoFilterer.Attributes;
using AutoFilterer.Enums;
using AutoFilterer.Extensions;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    /// <summary>
    /// Query-string text filter whose set conditions are all AND-ed; a property left null adds no
    /// condition.
    /// </summary>
    public class StringFilter : IFilterableType
    {
        private const CombineType CombineWith = CombineType.And;

        [FromQuery(Name = Strings.Eq)]
        public virtual string? Equal { get; set; } = null!;

        [FromQuery(Name = Strings.Ne)]
        public virtual string? NotEqual { get; set; } = null!;

        [FromQuery(Name = Strings.Contains)]
        public virtual string? Contains { get; set; } = null!;

        [FromQuery(Name = Strings.NotContains)]
        public virtual string? NotContains { get; set; } = null!;

        [FromQuery(Name = Strings.StartsWith)]
        public virtual string? StartsWith { get; set; } = null!;

        [FromQuery(Name = Strings.EndsWith)]
        public virtual string? EndsWith { get; set; } = null!;

        public virtual Expression BuildExpression(Expression expressionBody, PropertyInfo targetProperty, PropertyInfo filterProperty, object value)
        {
            // Reuses the library's string filter for every operator except "ne", which it has no
            // slot for, and "notContains", which takes its own null test; both are added below.
            var baseFilter = new AutoFilterer.Types.StringFilter()
            {
                Equals = this.Equal,
                Contains = this.Contains,
                StartsWith = this.StartsWith,
                EndsWith = this.EndsWith,
                CombineWith = CombineType.And,
                Compare = null
            };
            var exp = baseFilter.BuildExpression(expressionBody, targetProperty, filterProperty, value);

            // "ne" is built as the negation of an equals test on the same property.
            if (this.NotEqual != null)
                exp = exp.Combine(Expression.Not(new StringFilterOptionsAttribute(StringFilterOption.Equals)
                {
                    Comparison = null
                }.BuildExpression(expressionBody, targetProperty, filterProperty, this.NotEqual)));

            // OR-ing in "property is null" keeps rows with no value in a notContains result, since
            // a null column would otherwise drop out of the comparison; the other operators still
            // apply to those rows.
            if (this.NotContains != null)
                exp = exp.Combine(Expression.Not(new StringFilterOptionsAttribute(StringFilterOption.Contains)
                {
                    Comparison = null
                }.BuildExpression(expressionBody, targetProperty, filterProperty, this.NotContains))
                    .Combine(OperatorComparisonAttribute.IsNull.BuildExpression(expressionBody,
                    targetProperty, filterProperty, true), CombineType.Or));
            return exp;
        }
    }
}
