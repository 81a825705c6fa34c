/*
 * Filters a FieldType enum property on equality or inequality only, by casting the enum values to
 * int and reusing OperatorFilter<int>. Both operators are joined with AndAlso.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Evmeto.AutomationPortal.Api.Domain.Model;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class FieldTypeFilter : IFilterableType
    {
        const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual FieldType? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual FieldType? NotEqual { get; set; }

        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            // The enum is cast to int? so a null Equal or NotEqual stays null, while a set value
            // is compared as its underlying integer.
            var filter = new OperatorFilter<int>
            {
                Eq = (int?)Equal,
                Not = (int?)NotEqual,
                CombineWith = CombineWith
            };
            return filter.BuildExpression(expressionBody, targetProperty, filterProperty, value);
        }
    }
}
