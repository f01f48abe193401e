/*
 * Internal attribute for constructors, methods and properties that stores one read-only integer
 * Priority from its primary constructor, allowed once per member.
 */
namespace System.Runtime.CompilerServices;
[AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal sealed class OverloadResolutionPriorityAttribute(int priority) : Attribute
{
    public int Priority { get; } = priority;
}
