/*
 * Proxy settings as loaded from and saved to JSON: an enable flag, a mode, optional HTTP proxy
 * options, a no-proxy string and a certificate-error flag. JsonInclude lets deserialization fill
 * the internal setters. Normalize produces the consistent copy the provider keeps.
 */
using System.Net;
using System.Text.Json.Serialization;
namespace ZalbeRio.NetworkingProxy;

public sealed class NetworkProxySettings
{
    [JsonInclude]
    public bool Enable { get; internal set; }

    [JsonInclude]
    public NetworkProxyMode Mode { get; internal set; }

    [JsonInclude]
    public HttpProxyOptions? HttpProxy { get; internal set; }

    [JsonInclude]
    public string? NoProxy { get; internal set; }

    [JsonInclude]
    public bool IgnoreCertificateErrors { get; internal set; }

    public static NetworkProxySettings DefaultSettings()
        => new()
        {
            Enable = false,
            Mode = NetworkProxyMode.SystemProxy,
        };

    /// <summary>
    /// Settings made here are always enabled.
    /// </summary>
    public static NetworkProxySettings Create(
        NetworkProxyMode mode,
        HttpProxyOptions? http,
        string? noProxy,
        bool ignoreCertificateErrors = false)
        => new()
        {
            Enable = true,
            Mode = mode,
            HttpProxy = http,
            NoProxy = noProxy,
            IgnoreCertificateErrors = ignoreCertificateErrors,
        };

    /// <summary>
    /// Certificate errors are ignored only when the settings are enabled as well as flagged.
    /// </summary>
    public bool ShouldIgnoreCertificateErrors() => Enable && IgnoreCertificateErrors;

    /// <summary>
    /// Returns the proxy login only for URIs that target the configured HTTP proxy itself; unlike
    /// the other helpers, a null password stays null here.
    /// </summary>
    public NetworkCredential? GetBasicAuthenticationCredential(Uri uri)
    {
        if (!ShouldUseHttpProxyCredentials(uri))
        {
            return null;
        }

        var http = HttpProxy;
        if (http is null || string.IsNullOrEmpty(http.Username))
        {
            return null;
        }

        return new NetworkCredential(http.Username, http.Password);
    }

    public NetworkProxySettings Normalize()
    {
        var mode = Mode;
        // Disabled settings always fall back to system mode. Example: enabled HttpProxy mode with
        // port 70000, above the 65535 maximum, also becomes system mode, though the HTTP options
        // are still copied.
        if (!Enable)
        {
            mode = NetworkProxyMode.SystemProxy;
        }
        else if (mode is NetworkProxyMode.HttpProxy)
        {
            if (HttpProxy is null || string.IsNullOrWhiteSpace(HttpProxy.Host) || HttpProxy.Port <= 0 || HttpProxy.Port > IPEndPoint.MaxPort)
            {
                mode = NetworkProxyMode.SystemProxy;
            }
        }

        // A new object with cloned HTTP options, so later edits to either copy do not reach the
        // other.
        return new NetworkProxySettings
        {
            Enable = Enable,
            Mode = mode,
            IgnoreCertificateErrors = IgnoreCertificateErrors,
            NoProxy = NoProxy,
            HttpProxy = HttpProxy?.Clone() as HttpProxyOptions,
        };
    }

    private bool ShouldUseHttpProxyCredentials(Uri uri)
    {
        if (Mode is not NetworkProxyMode.HttpProxy)
        {
            return false;
        }

        var http = HttpProxy;
        if (http is null || string.IsNullOrWhiteSpace(http.Host) || http.Port <= 0 || string.IsNullOrEmpty(http.Username))
        {
            return false;
        }

        // Example: a configured host " Proxy " with port 3128 matches an http URI on host proxy
        // and port 3128; https or any other port does not.
        return uri.Scheme == Uri.UriSchemeHttp
            && uri.Port == http.Port
            && string.Equals(uri.Host, http.Host.Trim(), StringComparison.OrdinalIgnoreCase);
    }
}
