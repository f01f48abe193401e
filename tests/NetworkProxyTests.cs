/*
 * Tests the public proxy entry points against saved settings: a client routed through a loopback
 * fake proxy, the certificate callback, browser arguments, proxy credentials and child environment
 * variables. Most tests first call TestProvider.Save, which starts from an empty settings file and
 * saves the mode under test.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using ZalbeRio.NetworkingProxy;

namespace Tests;

public class NetworkProxyTests
{
    /// <summary>
    /// Carries credentials so the tests can check that they stay out of browser arguments and out
    /// of other modes.
    /// </summary>
    private static readonly HttpProxyOptions Proxy = new() { Host = "proxy.test", Port = 3128, Username = "u", Password = "p" };

    [Fact]
    public async Task ClientGoesThroughTheProxyAndFollowsSaveSettings()
    {
        using var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var requests = new ConcurrentQueue<string>();
        // The fake proxy records each request's first line and reads headers up to the blank line.
        // It then answers 200 with the body "proxied" and closes the connection.
        _ = Task.Run(async () =>
        {
            while (true)
            {
                using var connection = await listener.AcceptTcpClientAsync();
                var stream = connection.GetStream();
                var reader = new StreamReader(stream);
                requests.Enqueue(await reader.ReadLineAsync() ?? "");
                while (!string.IsNullOrEmpty(await reader.ReadLineAsync()))
                {
                }

                await stream.WriteAsync("HTTP/1.1 200 OK\r\nContent-Length: 7\r\nConnection: close\r\n\r\nproxied"u8.ToArray());
            }
        });
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        // Points the HTTP proxy at the listener before the client exists; these settings name no
        // credentials.
        TestProvider.Save(NetworkProxySettings.Create(NetworkProxyMode.HttpProxy, new HttpProxyOptions { Host = "127.0.0.1", Port = port }, null));
        using var client = NetworkProxy.CreateHttpClient(TimeSpan.FromSeconds(30));

        Assert.Equal("proxied", await client.GetStringAsync("http://example.test/page"));
        // A client talking to a proxy puts the absolute URL in the request line, so this shows the
        // request went through the fake proxy.
        Assert.StartsWith("GET http://example.test/page ", Assert.Single(requests));

        // After the switch to NoProxy, the same client connects straight to example.test and
        // fails. The queue still holds one request, so nothing more reached the proxy.
        NetworkProxySettingsProvider.SaveSettings(NetworkProxySettings.Create(NetworkProxyMode.NoProxy, null, null));
        await Assert.ThrowsAnyAsync<Exception>(() => client.GetStringAsync("http://example.test/page"));
        Assert.Single(requests);
    }

    [Fact]
    public void CertificateCallbackOnlyWhileEnabledSettingsIgnoreErrors()
    {
        HttpClientHandler Configure()
        {
            var handler = new HttpClientHandler();
            NetworkProxy.Configure(handler);
            return handler;
        }

        // The callback is set only with ignoreCertificateErrors. The last case reads a file with
        // enabled false, where ignore_certificate_errors true still leaves it unset.
        TestProvider.Save(NetworkProxySettings.Create(NetworkProxyMode.NoProxy, null, null, ignoreCertificateErrors: true));
        Assert.NotNull(Configure().ServerCertificateCustomValidationCallback);
        TestProvider.Save(NetworkProxySettings.Create(NetworkProxyMode.NoProxy, null, null));
        Assert.Null(Configure().ServerCertificateCustomValidationCallback);
        TestProvider.Initialize("""{"proxy": {"enabled": false, "ignore_certificate_errors": true}}""");
        Assert.Null(Configure().ServerCertificateCustomValidationCallback);
    }

    [Fact]
    public void BrowserArgumentsFollowTheSavedMode()
    {
        string? Arguments(NetworkProxyMode mode, string? noProxy)
        {
            TestProvider.Save(NetworkProxySettings.Create(mode, Proxy, noProxy));
            return NetworkProxy.GetBrowserProxyArguments();
        }

        // The trailing slash of the proxy's AbsoluteUri is trimmed, and the u/p credentials stay
        // off the command line.
        Assert.Equal("--proxy-server=http://proxy.test:3128", Arguments(NetworkProxyMode.HttpProxy, null));
        Assert.Equal("--proxy-server=http://proxy.test:3128 --proxy-bypass-list=a.test;b.test", Arguments(NetworkProxyMode.HttpProxy, "a.test, b.test"));
        Assert.Equal("--no-proxy-server", Arguments(NetworkProxyMode.NoProxy, null));
        // A "*" entry is checked before the mode, so even SystemProxy gives --no-proxy-server.
        Assert.Equal("--no-proxy-server", Arguments(NetworkProxyMode.SystemProxy, "*"));
        Assert.Null(Arguments(NetworkProxyMode.SystemProxy, null));
    }

    [Fact]
    public void ProxyCredentialsOnlyForTheConfiguredHttpProxy()
    {
        // The host has spaces and capitals yet matches the lower-case URI. A credential comes back
        // only when scheme, host and port all match, a username is set and the mode is HttpProxy.
        var http = new HttpProxyOptions { Host = " Proxy.Example.Test ", Port = 3128, Username = "u", Password = "p" };
        var proxyUri = new Uri("http://proxy.example.test:3128/");
        var settings = NetworkProxySettings.Create(NetworkProxyMode.HttpProxy, http, null);
        var credential = settings.GetBasicAuthenticationCredential(proxyUri);
        Assert.Equal(("u", "p"), (credential!.UserName, credential.Password));

        Assert.Null(settings.GetBasicAuthenticationCredential(new Uri("https://proxy.example.test:3128/")));
        Assert.Null(settings.GetBasicAuthenticationCredential(new Uri("http://proxy.example.test:8080/")));
        Assert.Null(settings.GetBasicAuthenticationCredential(new Uri("http://other.example.test:3128/")));
        var anonymous = new HttpProxyOptions { Host = http.Host, Port = http.Port };
        Assert.Null(NetworkProxySettings.Create(NetworkProxyMode.HttpProxy, anonymous, null).GetBasicAuthenticationCredential(proxyUri));
        Assert.Null(NetworkProxySettings.Create(NetworkProxyMode.SystemProxy, http, null).GetBasicAuthenticationCredential(proxyUri));
    }

    [Fact]
    public void EnvironmentVariablesCarryEscapedCredentials()
    {
        // The user name and password hold "@" and ":", which must be escaped in the URI's user
        // info. The escaped user name has no ":", so splitting at the first one and unescaping
        // gives both back.
        TestProvider.Save(NetworkProxySettings.Create(
            NetworkProxyMode.HttpProxy,
            new HttpProxyOptions { Host = "proxy.test", Port = 3128, Username = "u@x", Password = "p:w@d" },
            "a.test;b.test"));
        var variables = NetworkProxy.CreateProxyEnvironmentVariables();

        var proxyUri = new Uri(variables["HTTP_PROXY"]);
        Assert.Equal(("proxy.test", 3128), (proxyUri.Host, proxyUri.Port));
        Assert.Equal(["u@x", "p:w@d"], proxyUri.UserInfo.Split(':', 2).Select(Uri.UnescapeDataString));
        Assert.Equal(variables["HTTP_PROXY"], variables["HTTPS_PROXY"]);
        Assert.Equal("a.test,b.test", variables["NO_PROXY"]);
    }

    [Fact]
    public void EnvironmentVariablesForNoProxyAndSystemProxy()
    {
        // NoProxy mode ignores both the proxy and the "a.test" entry, and only sets NO_PROXY to
        // "*".
        TestProvider.Save(NetworkProxySettings.Create(NetworkProxyMode.NoProxy, Proxy, "a.test"));
        Assert.Equal(new Dictionary<string, string> { ["NO_PROXY"] = "*" }, NetworkProxy.CreateProxyEnvironmentVariables());

        // With SystemProxy the environment proxy is used and its URI gains a trailing slash. The
        // user's "user.test" follows the system's "sys.test" in NO_PROXY.
        TestProvider.Save(NetworkProxySettings.Create(NetworkProxyMode.SystemProxy, null, "user.test"));
        TestProvider.WithSystemProxy("http://127.0.0.1:3128", "sys.test", () =>
        {
            var variables = NetworkProxy.CreateProxyEnvironmentVariables();
            Assert.Equal(("http://127.0.0.1:3128/", "http://127.0.0.1:3128/"), (variables["HTTP_PROXY"], variables["HTTPS_PROXY"]));
            Assert.Equal("sys.test,user.test", variables["NO_PROXY"]);
        });
    }
}
