/*
 * Static entry points that apply the provider's current settings, read at each call, to HTTP
 * handlers and clients, or that expose browser arguments, environment variables and the system
 * proxy address.
 */
using System.Net.Http;
using ZalbeRio.NetworkingProxy.Adapters;
using ZalbeRio.NetworkingProxy.Services;

namespace ZalbeRio.NetworkingProxy;

public static class NetworkProxy
{
    public static void Configure(HttpClientHandler handler)
    {
        var settings = NetworkProxySettingsProvider.GetSettings();
        HttpClientHandlerProxyConfigurator.Configure(handler, settings);
    }

    public static HttpClient CreateHttpClient(TimeSpan? timeout = null)
    {
        return ProxyHttpClientFactory.CreateClient(NetworkProxySettingsProvider.GetSettings(), timeout);
    }

    public static string? GetBrowserProxyArguments()
    {
        return ChromiumProxyArguments.Create();
    }

    public static IDictionary<string, string> CreateProxyEnvironmentVariables()
    {
        return ProxyEnvironmentVariables.Create();
    }

    public static Uri? GetSystemProxyUri()
    {
        // Null when the system proxy is disabled or lacks a host or a positive port.
        return SystemProxyService.GetSystemProxyConfig().GetUri();
    }
}
