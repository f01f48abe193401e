/*
 * Internal attribute for parameters only, holding optional untyped Min and Max bounds and no
 * behavior.
 */
namespace System.Diagnostics.CodeAnalysis;
[AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
[ExcludeFromCodeCoverage]
internal sealed class ConstantExpectedAttribute : Attribute
{
    public object? Min { get; set; }
    public object? Max { get; set; }
}
