using System.Text.RegularExpressions;

namespace ZalbeRio.NetworkingProxy.Common;

internal static class NetworkProxyBypassMatcher
{
    /// <summary>
    /// Splits a NoProxy list on commas (the settings' form) or semicolons (the system's form),
    /// trims the entries and drops blanks.
    /// </summary>
    public static IEnumerable<string> SplitNoProxy(string? noProxy)
    {
        return (noProxy ?? string.Empty)
            .Split([',', ';'], StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
    }

    /// <summary>
    /// The NoProxy entry "*" bypasses everything, but only while the settings are enabled.
    /// </summary>
    public static bool IsBypassAll(NetworkProxySettings settings)
    {
        return settings.Enable && SplitNoProxy(settings.NoProxy).Contains("*");
    }

    /// <summary>
    /// WebProxy matches each entry as an unanchored regular expression against
    /// "scheme://host[:port]", so every entry becomes a pattern for the whole host, with "*" as a
    /// wildcard. "&lt;local&gt;" is left to BypassProxyOnLocal.
    /// </summary>
    public static string[] CreateWebProxyBypassList(string? noProxy)
    {
        return SplitNoProxy(noProxy)
            .Where(entry => entry != "<local>")
            .Select(entry => $"^(?:[a-z][a-z0-9+.-]*://)?{Regex.Escape(entry).Replace(@"\*", ".*")}(?::[0-9]+)?$")
            .ToArray();
    }
}
