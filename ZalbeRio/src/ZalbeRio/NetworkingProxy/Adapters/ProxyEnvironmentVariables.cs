using ZalbeRio.NetworkingProxy.Common;
using ZalbeRio.NetworkingProxy.Services;

namespace ZalbeRio.NetworkingProxy.Adapters;

/// <summary>
/// Proxy variables for a child process's environment; upper-case names only, since Windows
/// environment names ignore case.
/// </summary>
internal static class ProxyEnvironmentVariables
{
    public static IDictionary<string, string> Create()
    {
        var settings = NetworkProxySettingsProvider.GetSettings();
        if (settings.Mode is NetworkProxyMode.NoProxy || NetworkProxyBypassMatcher.IsBypassAll(settings))
        {
            return new Dictionary<string, string> { ["NO_PROXY"] = "*" };
        }

        if (settings.Mode is NetworkProxyMode.HttpProxy)
        {
            // A child has no other way to get the credentials; AbsoluteUri keeps them escaped.
            return Create(settings.HttpProxy!.ToUri(includeCredentials: true), settings.NoProxy);
        }

        var systemConfig = SystemProxyService.GetSystemProxyConfig();
        var systemUri = systemConfig.GetUri();
        if (systemUri is null)
        {
            return new Dictionary<string, string>();
        }

        // As in DynamicNetworkWebProxy, the user's entries follow the system's only when enabled.
        return Create(systemUri, settings.Enable ? $"{systemConfig.ProxyBypass},{settings.NoProxy}" : systemConfig.ProxyBypass);
    }

    private static Dictionary<string, string> Create(Uri proxyUri, string? noProxy)
    {
        var variables = new Dictionary<string, string>
        {
            ["HTTP_PROXY"] = proxyUri.AbsoluteUri,
            ["HTTPS_PROXY"] = proxyUri.AbsoluteUri,
        };
        var entries = string.Join(",", NetworkProxyBypassMatcher.SplitNoProxy(noProxy));
        if (entries.Length > 0)
        {
            variables["NO_PROXY"] = entries;
        }

        return variables;
    }
}
