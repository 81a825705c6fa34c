// Stand-in for the AutoFilterer and AutoFilterer.Swagger NuGet packages (not served here): filter objects whose
// set properties become a LINQ predicate on the property of the same name, the operator and string filters,
// and the Swagger option the API turns on. Only the members the Portal API calls.
using System.Linq.Expressions;
using System.Reflection;
using AutoFilterer.Abstractions;
using AutoFilterer.Attributes;
using AutoFilterer.Enums;
using AutoFilterer.Extensions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace AutoFilterer.Enums
{
    public enum CombineType { And, Or, AndAlso = And, OrElse = Or }

    public enum StringFilterOption { Equals, Contains, StartsWith, EndsWith }
}

namespace AutoFilterer.Abstractions
{
    public interface IFilter
    {
        Expression BuildExpression(Type entityType, Expression body);
    }

    public interface IFilterableType
    {
        Expression BuildExpression(Expression expressionBody, PropertyInfo targetProperty, PropertyInfo filterProperty, object value);
    }
}

namespace AutoFilterer.Extensions
{
    public static class FilterExtensions
    {
        public static IQueryable<T> ApplyFilter<T>(this IQueryable<T> source, IFilter filter)
        {
            var parameter = Expression.Parameter(typeof(T), "x");
            var body = filter.BuildExpression(typeof(T), parameter);
            return body == null ? source : source.Where(Expression.Lambda<Func<T, bool>>(body, parameter));
        }

        /// <summary>Joins two conditions; a null side is left out.</summary>
        public static Expression Combine(this Expression left, Expression right, CombineType type = CombineType.And)
        {
            if (left == null) return right;
            if (right == null) return left;
            return type == CombineType.Or ? Expression.OrElse(left, right) : Expression.AndAlso(left, right);
        }
    }
}

namespace AutoFilterer.Types
{
    /// <summary>Each set property of a derived filter is matched to the entity property of the same name.</summary>
    public class FilterBase : IFilter
    {
        public virtual CombineType CombineWith { get; set; } = CombineType.And;

        /// <summary>
        /// Each filter property is paired with the entity property of the same name and nothing
        /// else. Attributes on filter properties, such as the package's CompareTo or
        /// StringFilterOptions, are not read here, so a plain string property always gives an
        /// equality test.
        /// </summary>
        public virtual Expression BuildExpression(Type entityType, Expression body)
        {
            Expression result = null;
            foreach (var filterProperty in GetType().GetProperties().Where(p => p.Name != nameof(CombineWith) && p.GetIndexParameters().Length == 0))
            {
                var value = filterProperty.GetValue(this);
                var targetProperty = entityType.GetProperty(filterProperty.Name);
                if (value == null || targetProperty == null) continue;

                var condition = value is IFilterableType filterable
                    ? filterable.BuildExpression(body, targetProperty, filterProperty, value)
                    : Expression.Equal(Expression.Property(body, targetProperty), Expression.Constant(value, targetProperty.PropertyType));
                result = result.Combine(condition, CombineWith);
            }
            return result;
        }
    }

    /// <summary>Comparison operators on a value property; every set operator adds one condition.</summary>
    public class OperatorFilter<T> : IFilterableType where T : struct
    {
        public T? Eq { get; set; }
        public T? Not { get; set; }
        public T? Gt { get; set; }
        public T? Lt { get; set; }
        public T? Gte { get; set; }
        public T? Lte { get; set; }
        public bool? IsNull { get; set; }
        public bool? IsNotNull { get; set; }
        public CombineType CombineWith { get; set; } = CombineType.And;

        public virtual Expression BuildExpression(Expression expressionBody, PropertyInfo targetProperty, PropertyInfo filterProperty, object value)
        {
            Expression property = Expression.Property(expressionBody, targetProperty);
            Expression result = null;
            void Add(T? operand, Func<Expression, Expression, Expression> comparison)
            {
                if (operand == null) return;
                var left = property.Type.IsEnum ? Expression.Convert(property, typeof(T)) : property;
                if (Nullable.GetUnderlyingType(left.Type) is { } underlying && underlying.IsEnum) left = Expression.Convert(property, typeof(T?));
                var right = Expression.Constant(Convert(operand.Value, left.Type), left.Type);
                result = result.Combine(comparison(left, right), CombineWith);
            }
            Add(Eq, Expression.Equal);
            Add(Not, Expression.NotEqual);
            Add(Gt, Expression.GreaterThan);
            Add(Lt, Expression.LessThan);
            Add(Gte, Expression.GreaterThanOrEqual);
            Add(Lte, Expression.LessThanOrEqual);
            if (IsNull != null) result = result.Combine(OperatorComparisonAttribute.IsNull.BuildExpression(expressionBody, targetProperty, filterProperty, IsNull.Value), CombineWith);
            if (IsNotNull != null) result = result.Combine(OperatorComparisonAttribute.IsNull.BuildExpression(expressionBody, targetProperty, filterProperty, !IsNotNull.Value), CombineWith);
            return result ?? Expression.Constant(true);
        }

        private static object Convert(T value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            return target == typeof(T) ? value : System.Convert.ChangeType(value, target);
        }
    }

    /// <summary>String operators; Compare null uses the plain (database-translatable) string methods.</summary>
    public class StringFilter : IFilterableType
    {
        /// <summary>
        /// Only these five operators exist here; the package's StringFilter also offers others,
        /// among them NotStartsWith, NotEndsWith, IsNull and IsEmpty.
        /// </summary>
        public new string Equals { get; set; }
        public string Contains { get; set; }
        public string NotContains { get; set; }
        public string StartsWith { get; set; }
        public string EndsWith { get; set; }
        public CombineType CombineWith { get; set; } = CombineType.And;
        public StringComparison? Compare { get; set; }

        public virtual Expression BuildExpression(Expression expressionBody, PropertyInfo targetProperty, PropertyInfo filterProperty, object value)
        {
            Expression result = null;
            void Add(string operand, StringFilterOption option, bool negate = false)
            {
                if (operand == null) return;
                var condition = new StringFilterOptionsAttribute(option) { Comparison = Compare }.BuildExpression(expressionBody, targetProperty, filterProperty, operand);
                result = result.Combine(negate ? Expression.Not(condition) : condition, CombineWith);
            }
            Add(Equals, StringFilterOption.Equals);
            Add(Contains, StringFilterOption.Contains);
            Add(NotContains, StringFilterOption.Contains, negate: true);
            Add(StartsWith, StringFilterOption.StartsWith);
            Add(EndsWith, StringFilterOption.EndsWith);
            return result ?? Expression.Constant(true);
        }
    }
}

namespace AutoFilterer.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class StringFilterOptionsAttribute : Attribute
    {
        public StringFilterOptionsAttribute(StringFilterOption option) { Option = option; }

        public StringFilterOption Option { get; }

        public StringComparison? Comparison { get; set; }

        public Expression BuildExpression(Expression expressionBody, PropertyInfo targetProperty, PropertyInfo filterProperty, object value)
        {
            var property = Expression.Property(expressionBody, targetProperty);
            var operand = Expression.Constant(value?.ToString(), typeof(string));
            if (Option == StringFilterOption.Equals && Comparison == null) return Expression.Equal(property, operand);

            var types = Comparison == null ? new[] { typeof(string) } : new[] { typeof(string), typeof(StringComparison) };
            var arguments = Comparison == null ? new Expression[] { operand } : new Expression[] { operand, Expression.Constant(Comparison.Value) };
            var call = Expression.Call(property, typeof(string).GetMethod(Option.ToString(), types)!, arguments);
            // A null column matches no string operator.
            return Expression.AndAlso(Expression.NotEqual(property, Expression.Constant(null, typeof(string))), call);
        }
    }

    public class OperatorComparisonAttribute : Attribute
    {
        public static OperatorComparisonAttribute IsNull { get; } = new();

        /// <summary>value true tests that the property is null, false that it holds a value.</summary>
        public Expression BuildExpression(Expression expressionBody, PropertyInfo targetProperty, PropertyInfo filterProperty, object value)
        {
            var property = Expression.Property(expressionBody, targetProperty);
            if (property.Type.IsValueType && Nullable.GetUnderlyingType(property.Type) == null)
                return Expression.Constant(!(bool)value);
            var isNull = Expression.Equal(property, Expression.Constant(null, property.Type));
            return (bool)value ? isNull : Expression.Not(isNull);
        }
    }
}

namespace AutoFilterer.Swagger
{
    public static class SwaggerGenOptionsExtensions
    {
        /// <summary>Filter parameters bound from the query are optional: each one only narrows the result.</summary>
        public static void UseAutoFiltererParameters(this SwaggerGenOptions options) => options.OperationFilter<FilterParametersOperationFilter>();

        private class FilterParametersOperationFilter : IOperationFilter
        {
            public void Apply(OpenApiOperation operation, OperationFilterContext context)
            {
                foreach (var parameter in operation.Parameters.Where(p => p.In == ParameterLocation.Query))
                {
                    parameter.Required = false;
                }
            }
        }
    }
}
