using ZalbeRio.NetworkingProxy.Common;

namespace ZalbeRio.NetworkingProxy.Adapters;

internal static class ChromiumProxyArguments
{
    /// <summary>
    /// SystemProxy gives null, which leaves the browser on the system proxy. Credentials never go on
    /// the command line: the browser asks GetBasicAuthenticationCredential at the proxy's challenge.
    /// </summary>
    public static string? Create()
    {
        var settings = NetworkProxySettingsProvider.GetSettings();
        if (settings.Mode is NetworkProxyMode.NoProxy || NetworkProxyBypassMatcher.IsBypassAll(settings))
        {
            return "--no-proxy-server";
        }

        if (settings.Mode is not NetworkProxyMode.HttpProxy)
        {
            return null;
        }

        var arguments = $"--proxy-server={settings.HttpProxy!.ToUri(includeCredentials: false).AbsoluteUri.TrimEnd('/')}";
        var bypassList = string.Join(";", NetworkProxyBypassMatcher.SplitNoProxy(settings.NoProxy));
        return bypassList.Length == 0 ? arguments : $"{arguments} --proxy-bypass-list={bypassList}";
    }
}
