/*
 * Filters a nullable integer foreign key on equality, inequality and null state through
 * OperatorFilter<int>. All supplied operators are joined with AndAlso, so Eq combined with
 * IsNotNull, for example, requires both checks to hold.
 */
using AutoFilterer.Abstractions;
using AutoFilterer.Enums;
using AutoFilterer.Types;
using Microsoft.AspNetCore.Mvc;

namespace Evmeto.AutomationPortal.Api.Domain.Query
{
    public class NullableIdFilter : IFilterableType
    {
        /// <summary>
        /// Protected so derived filter types can share the same join mode.
        /// </summary>
        protected const CombineType CombineWith = CombineType.AndAlso;

        [FromQuery(Name = Strings.Eq)]
        public virtual int? Equal { get; set; }

        [FromQuery(Name = Strings.Ne)]
        public virtual int? NotEqual { get; set; }

        [FromQuery(Name = Strings.IsNull)]
        public virtual bool? IsNull { get; set; }

        [FromQuery(Name = Strings.IsNotNull)]
        public virtual bool? IsNotNull { get; set; }

        public virtual System.Linq.Expressions.Expression BuildExpression(System.Linq.Expressions.Expression expressionBody, System.Reflection.PropertyInfo targetProperty, System.Reflection.PropertyInfo filterProperty, object value)
        {
            var filter = new OperatorFilter<int>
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
