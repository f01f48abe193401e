/*
 * Describes the operating system's proxy setting and turns it into a URI only when it is enabled
 * with a host and a positive port.
 */
using Vanara.Extensions;
using Vanara.PInvoke;
using ZalbeRio.NetworkingProxy.Common;

namespace ZalbeRio.NetworkingProxy.Services;

internal sealed record SystemProxyConfig(
    bool Enable,
    string? Host,
    int Port,
    string? ProxyBypass)
{
    public bool IsAvailable => Enable && !string.IsNullOrWhiteSpace(Host) && Port > 0;

    public Uri? GetUri()
    {
        if (!IsAvailable)
        {
            return null;
        }

        // UriBuilder's default scheme is http, so the result is an http URI for that host and
        // port.
        return new UriBuilder
        {
            Host = Host,
            Port = Port,
        }.Uri;
    }
}
