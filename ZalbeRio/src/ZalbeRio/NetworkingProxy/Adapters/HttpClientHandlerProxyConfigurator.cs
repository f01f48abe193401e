using System.Net.Http;

namespace ZalbeRio.NetworkingProxy.Adapters;

internal static class HttpClientHandlerProxyConfigurator
{
    /// <summary>
    /// The handler gets the shared proxy, so it follows a later SaveSettings.
    /// </summary>
    public static void Configure(HttpClientHandler handler, NetworkProxySettings settings)
    {
        handler.UseProxy = true;
        handler.Proxy = SharedNetworkWebProxy.Instance;
        if (settings.ShouldIgnoreCertificateErrors())
        {
            handler.ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator;
        }
    }
}
