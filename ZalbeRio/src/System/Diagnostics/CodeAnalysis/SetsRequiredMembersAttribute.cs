/*
 * Internal marker attribute for constructors only, with no members and never inherited.
 */
namespace System.Diagnostics.CodeAnalysis;
[AttributeUsage(AttributeTargets.Constructor, AllowMultiple = false, Inherited = false)]
[ExcludeFromCodeCoverage]
internal sealed class SetsRequiredMembersAttribute : Attribute
{
}
