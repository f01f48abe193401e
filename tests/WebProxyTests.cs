/*
 * Tests DynamicNetworkWebProxy: how NoProxy entries match hosts, when every request goes direct,
 * and how the system proxy comes from the http_proxy and no_proxy environment.
 */
using System.Net;
using ZalbeRio.NetworkingProxy;

namespace Tests;

public class WebProxyTests
{
    private static readonly HttpProxyOptions LocalProxy = new() { Host = "127.0.0.1", Port = 3128, Username = "user", Password = "pw" };
    private static readonly Uri LocalProxyUri = new("http://127.0.0.1:3128/");

    [Fact]
    public void NoProxyEntriesMatchWholeHosts()
    {
        // Entries split on ";" and ",", "*" becomes a wildcard, and each pattern covers the whole
        // host, so svc.internal.test.example and notexact.test are proxied. A bypassed destination
        // is returned as its own proxy.
        var proxy = new DynamicNetworkWebProxy(NetworkProxySettings.Create(NetworkProxyMode.HttpProxy, LocalProxy, "*.internal.test;exact.test, <local>"));
        foreach (var direct in new[] { "http://svc.internal.test/", "http://svc.internal.test:8080/", "http://exact.test/" })
        {
            Assert.True(proxy.IsBypassed(new Uri(direct)), direct);
            Assert.Equal(new Uri(direct), proxy.GetProxy(new Uri(direct)));
        }

        foreach (var proxied in new[] { "http://svc.internal.test.example/", "http://notexact.test/", "http://example.test/" })
        {
            Assert.False(proxy.IsBypassed(new Uri(proxied)), proxied);
            Assert.Equal(LocalProxyUri, proxy.GetProxy(new Uri(proxied)));
        }

        // Credentials come from the HttpProxy options for the proxy's URI.
        Assert.Equal("user", proxy.Credentials!.GetCredential(LocalProxyUri, "Basic")!.UserName);
    }

    [Fact]
    public void BypassAllAndNoProxyModeGoDirect()
    {
        var destination = new Uri("http://example.test/");
        // A "*" entry in HttpProxy mode and NoProxy mode both send everything direct.
        Assert.True(new DynamicNetworkWebProxy(NetworkProxySettings.Create(NetworkProxyMode.HttpProxy, LocalProxy, "*")).IsBypassed(destination));
        Assert.True(new DynamicNetworkWebProxy(NetworkProxySettings.Create(NetworkProxyMode.NoProxy, null, null)).IsBypassed(destination));
    }

    [Theory]
    [InlineData("http://127.0.0.1:3128")]
    [InlineData("127.0.0.1:3128")]
    public void SystemProxyComesFromTheEnvironment(string httpProxy)
    {
        TestProvider.WithSystemProxy(httpProxy, "svc.internal.test", () =>
        {
            Assert.Equal(LocalProxyUri, NetworkProxy.GetSystemProxyUri());
            // Default settings take the proxy and the bypass list from the environment.
            var proxy = new DynamicNetworkWebProxy(NetworkProxySettings.DefaultSettings());
            Assert.Equal(LocalProxyUri, proxy.GetProxy(new Uri("http://example.test/")));
            Assert.True(proxy.IsBypassed(new Uri("http://svc.internal.test/")));
        });
    }

    [Fact]
    public void WithoutSystemProxyEverythingGoesDirect()
    {
        // Without http_proxy there is no system URI, and every destination is bypassed.
        TestProvider.WithSystemProxy(null, null, () =>
        {
            Assert.Null(NetworkProxy.GetSystemProxyUri());
            Assert.True(new DynamicNetworkWebProxy(NetworkProxySettings.DefaultSettings()).IsBypassed(new Uri("http://example.test/")));
        });
    }
}
