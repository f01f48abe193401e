using Microsoft.Win32;

namespace ZalbeRio.NetworkingProxy.Services;

/// <summary>
/// The system proxy: the user's Internet Settings on Windows, the http_proxy and no_proxy
/// environment elsewhere.
/// </summary>
internal static class SystemProxyService
{
    private const string InternetSettingsKey = @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings";

    public static SystemProxyConfig GetSystemProxyConfig()
    {
        if (OperatingSystem.IsWindows())
        {
            var server = Registry.GetValue(InternetSettingsKey, "ProxyServer", null) as string;
            // A per-scheme list such as "http=host:port;https=host:port" is read for its http entry.
            if (server is not null && server.Contains('='))
            {
                server = server.Split(';', StringSplitOptions.TrimEntries)
                    .FirstOrDefault(entry => entry.StartsWith("http=", StringComparison.OrdinalIgnoreCase))?[5..];
            }

            return Create(
                Registry.GetValue(InternetSettingsKey, "ProxyEnable", 0) is int and not 0,
                server,
                Registry.GetValue(InternetSettingsKey, "ProxyOverride", null) as string);
        }

        var proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
        var bypass = Environment.GetEnvironmentVariable("no_proxy") ?? Environment.GetEnvironmentVariable("NO_PROXY");
        return Create(!string.IsNullOrEmpty(proxy), proxy, bypass);
    }

    /// <summary>
    /// Reads a URL or "host:port"; a value that does not parse gives a config that is not available.
    /// </summary>
    private static SystemProxyConfig Create(bool enable, string? server, string? bypass)
    {
        if (!string.IsNullOrWhiteSpace(server)
            && Uri.TryCreate(server.Contains("://") ? server : "http://" + server, UriKind.Absolute, out var uri))
        {
            return new SystemProxyConfig(enable, uri.Host, uri.Port, bypass);
        }

        return new SystemProxyConfig(false, null, 0, bypass);
    }
}
