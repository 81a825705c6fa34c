// Stand-in for the Ensure.That NuGet package (not served here): only the guards the Portal API calls.
using System.Runtime.CompilerServices;

namespace EnsureThat;

public static class EnsureArg
{
    public static T IsNotNull<T>(T value, string paramName = null)
    {
        if (value is null) throw new ArgumentNullException(paramName);
        return value;
    }

    public static string IsNotNullOrEmpty(string value, string paramName = null)
    {
        IsNotNull(value, paramName);
        if (value.Length == 0) throw new ArgumentException("Value can not be empty.", paramName);
        return value;
    }

    public static T IsGt<T>(T value, T limit, string paramName = null) where T : IComparable<T>
    {
        if (value.CompareTo(limit) <= 0) throw new ArgumentOutOfRangeException(paramName, value, $"Value {value} is not greater than {limit}.");
        return value;
    }
}

public readonly record struct Param<T>(T Value, string Name);

public static class Ensure
{
    public static Param<T> That<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null) => new(value, name);

    public static void IsNotNull<T>(this Param<T> param) => EnsureArg.IsNotNull(param.Value, param.Name);

    public static void IsGt<T>(this Param<T> param, T limit) where T : IComparable<T> => EnsureArg.IsGt(param.Value, limit, param.Name);
}
