/*
 * Supplies an IWebProxy whose behavior follows the current proxy settings instead of being fixed
 * when it is built. Each GetProxy or IsBypassed call goes through CreateCurrentProxy, which reuses
 * a built proxy for ten seconds and otherwise rebuilds one from the settings: no proxy, an
 * explicit HTTP proxy, or the operating system's proxy plus the user's bypass entries. Refresh
 * swaps the settings and drops the cached proxy, so the next call rebuilds. SharedNetworkWebProxy
 * holds one process-wide instance seeded from the provider's settings.
 */
using System.Net;
using ZalbeRio.NetworkingProxy.Common;
using ZalbeRio.NetworkingProxy.Services;

namespace ZalbeRio.NetworkingProxy;

internal static class SharedNetworkWebProxy
{
    /// <summary>
    /// Built from whatever GetSettings returns when this type is initialized; later saves reach it
    /// only through Refresh.
    /// </summary>
    public static DynamicNetworkWebProxy Instance { get; } = new(NetworkProxySettingsProvider.GetSettings());
}

public sealed class DynamicNetworkWebProxy : IWebProxy
{
    /// <summary>
    /// Static, so every instance shares this one lock even though each instance has its own cache.
    /// </summary>
    private static readonly object ProxyCacheLock = new();
    /// <summary>
    /// Age at which a cached proxy is rebuilt, so changes to the operating system proxy are picked
    /// up within about ten seconds without an explicit Refresh.
    /// </summary>
    private static readonly TimeSpan CacheDuration = TimeSpan.FromSeconds(10);
    private NetworkProxySettings _proxySettings;
    private ProxyCache? _proxyCache;

    public DynamicNetworkWebProxy(NetworkProxySettings settings)
    {
        _proxySettings = settings;
    }

    /// <summary>
    /// Rebuilt from the current settings on every read; assignments are ignored, so callers cannot
    /// override the credentials.
    /// </summary>
    public ICredentials? Credentials
    {
        get => CreateCredentials(_proxySettings);
        set { }
    }

    /// <summary>
    /// Returns the proxy address, or the destination itself when there is no proxy, the host is
    /// bypassed, or the inner proxy yields null.
    /// </summary>
    public Uri GetProxy(Uri destination)
    {
        var currentProxy = CreateCurrentProxy();
        if (currentProxy is not null && !currentProxy.IsBypassed(destination))
        {
            var proxyUri = currentProxy.GetProxy(destination);
            if (proxyUri is not null)
            {
                return proxyUri;
            }
        }

        return destination;
    }

    /// <summary>
    /// A null current proxy (no proxy mode, bypass-all rules or no usable system proxy) means every
    /// host is bypassed.
    /// </summary>
    public bool IsBypassed(Uri host)
    {
        var currentProxy = CreateCurrentProxy();
        return currentProxy is null || currentProxy.IsBypassed(host);
    }

    internal void Refresh(NetworkProxySettings settings)
    {
        _proxySettings = settings;
        // Clearing under the lock waits for any rebuild in progress, so a proxy built from the old
        // settings is discarded and the next call rebuilds from the new ones.
        lock (ProxyCacheLock)
        {
            _proxyCache = null;
        }
    }

    private IWebProxy? CreateCurrentProxy()
    {
        // Fast path without the lock; a cached null proxy also counts as a hit, so a no-proxy
        // result is reused for ten seconds too.
        var cache = _proxyCache;
        if (cache is not null && !cache.IsExpired(DateTimeOffset.Now))
        {
            return cache.Proxy;
        }

        lock (ProxyCacheLock)
        {
            // Rechecked under the lock so threads that waited behind one rebuild reuse its result
            // instead of each building again.
            cache = _proxyCache;
            if (cache is not null && !cache.IsExpired(DateTimeOffset.Now))
            {
                return cache.Proxy;
            }

            var proxy = CreateWebProxy(_proxySettings, CreateCredentials(_proxySettings));
            _proxyCache = new ProxyCache(proxy, DateTimeOffset.Now);
            return proxy;
        }
    }

    /// <summary>
    /// HttpProxy mode with a non-empty user name yields that user with the password or an empty
    /// one; every other case, including null settings, yields the process default credentials.
    /// </summary>
    private static ICredentials CreateCredentials(NetworkProxySettings settings)
    {
        if (settings?.Mode is NetworkProxyMode.HttpProxy && settings.HttpProxy?.Username is { Length: > 0 })
        {
            return new NetworkCredential(settings.HttpProxy.Username, settings.HttpProxy.Password ?? "");
        }

        return CredentialCache.DefaultCredentials;
    }

    private static IWebProxy? CreateWebProxy(NetworkProxySettings settings, ICredentials? credentials = null)
    {
        // Null tells callers to go direct; this covers NoProxy mode and settings whose bypass
        // rules match every host.
        if (settings.Mode is NetworkProxyMode.NoProxy || NetworkProxyBypassMatcher.IsBypassAll(settings))
        {
            return null;
        }
        if (settings.Mode is NetworkProxyMode.HttpProxy)
        {
            // The credentials argument is not passed on here; the HTTP proxy sets its own from the
            // options.
            return CreateHttpWebProxy(settings);
        }
        return CreateSystemWebProxy(settings, credentials);
    }

    private static WebProxy? CreateSystemWebProxy(NetworkProxySettings settings, ICredentials? credentials)
    {
        var systemConfig = SystemProxyService.GetSystemProxyConfig();
        // An unavailable system proxy yields null, which GetProxy and IsBypassed treat as direct
        // access.
        if (!systemConfig.IsAvailable)
        {
            return null;
        }

        var bypassList = NetworkProxyBypassMatcher.CreateWebProxyBypassList(systemConfig.ProxyBypass);
        // The user's bypass entries are appended only when the settings are enabled; otherwise
        // only the system's bypass list applies.
        if (settings.Enable)
        {
            bypassList =
            [
                .. bypassList,
                .. NetworkProxyBypassMatcher.CreateWebProxyBypassList(settings.NoProxy),
            ];
        }
        // Local addresses always skip the proxy, in addition to the bypass list.
        return new WebProxy(systemConfig.Host, systemConfig.Port)
        {
            BypassProxyOnLocal = true,
            BypassList = bypassList,
            Credentials = credentials ?? CredentialCache.DefaultCredentials,
        };
    }

    private static WebProxy CreateHttpWebProxy(NetworkProxySettings settings)
    {
        // ToUri throws when the host is blank or the port is not positive; Normalize turns such
        // settings into system mode, so normalized settings arrive here with both set. The login
        // is kept out of the URI and set separately below.
        var webProxy = new WebProxy(settings.HttpProxy.ToUri(includeCredentials: false))
        {
            BypassProxyOnLocal = true,
            BypassList = NetworkProxyBypassMatcher.CreateWebProxyBypassList(settings.NoProxy),
        };
        if (!string.IsNullOrEmpty(settings.HttpProxy.Username))
        {
            webProxy.Credentials = new NetworkCredential(settings.HttpProxy.Username, settings.HttpProxy.Password ?? string.Empty);
        }
        return webProxy;
    }

    private record ProxyCache(IWebProxy? Proxy, DateTimeOffset CreatedAt)
    {
        /// <summary>
        /// Example: a proxy cached at time T is reused until just under T plus 10 s; at exactly T
        /// plus 10 s the entry is expired and the next call rebuilds.
        /// </summary>
        public bool IsExpired(DateTimeOffset now) => (now - CreatedAt) >= CacheDuration;
    }
}
