/*
 * Builds an HttpClient on a fresh handler that HttpClientHandlerProxyConfigurator sets up. The
 * timeout is applied only when given, so null keeps HttpClient's default.
 */
using System.Net.Http;

namespace ZalbeRio.NetworkingProxy.Adapters;

internal static class ProxyHttpClientFactory
{
    public static HttpClient CreateClient(NetworkProxySettings settings, TimeSpan? timeout)
    {
        var handler = new HttpClientHandler();
        HttpClientHandlerProxyConfigurator.Configure(handler, settings);
        var client = new HttpClient(handler);
        if (timeout is not null)
        {
            client.Timeout = timeout.Value;
        }

        return client;
    }
}
