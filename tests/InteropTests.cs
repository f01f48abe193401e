using System.Reflection;
using System.Runtime.InteropServices;
using SAPFEWSELib;

namespace Tests;

public class InteropTests
{
    [Fact]
    public void SharedTargetMembersKeepOneDispId()
    {
        // Late-bound calls are routed by DispId, so one member must have one DispId in every target.
        var members = typeof(ISapTabTarget).Assembly.GetTypes()
            .Where(type => type.IsInterface && type.Name.StartsWith("ISap"))
            .SelectMany(type => type.GetMethods())
            .GroupBy(method => $"{method.Name}({string.Join(",", method.GetParameters().Select(parameter => parameter.ParameterType))})")
            .ToList();

        Assert.Contains(members, group => group.Count() > 1);
        Assert.All(members, group => Assert.Single(group.Select(method => method.GetCustomAttribute<DispIdAttribute>()!.Value).Distinct()));
    }
}
