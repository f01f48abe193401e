/*
 * Tests reading a settings file in its nested "proxy" form and in its flat form, and writing it
 * back with SaveSettings. Also tests falling back to SystemProxy when the stored mode cannot be
 * used.
 */
using System.Text.Json.Nodes;
using ZalbeRio.NetworkingProxy;

namespace Tests;

public class SettingsProviderTests
{
    [Fact]
    public void InitializeReadsTheFileAndSaveSettingsWritesIt()
    {
        // The mode is trimmed and read without regard to case. Blank no_proxy entries are dropped,
        // and the rest are trimmed and joined with commas.
        var path = TestProvider.Initialize("""
            {"proxy": {"enabled": true, "mode": " HTTP ", "http": {"host": "proxy.test", "port": 3128, "username": "u"},
             "no_proxy": [" a.test ", "", "b.test"]}}
            """);
        var settings = NetworkProxySettingsProvider.GetSettings();
        Assert.Equal(NetworkProxyMode.HttpProxy, settings.Mode);
        Assert.Equal(("proxy.test", 3128, "u"), (settings.HttpProxy!.Host, settings.HttpProxy.Port, settings.HttpProxy.Username));
        Assert.Equal("a.test,b.test", settings.NoProxy);

        // Saving writes the nested form back: NoProxy becomes mode "none", and the semicolon list
        // becomes a JSON array.
        var saved = NetworkProxySettings.Create(NetworkProxyMode.NoProxy, null, "c.test;d.test");
        NetworkProxySettingsProvider.SaveSettings(saved);
        var proxy = JsonNode.Parse(File.ReadAllText(path))!["proxy"]!;
        Assert.Equal("none", (string?)proxy["mode"]);
        Assert.Equal(["c.test", "d.test"], proxy["no_proxy"]!.AsArray().Select(entry => (string?)entry));

        // The handler is configured before a save with port 70000, past 65535. The file keeps
        // "http", reading falls back to SystemProxy, and with the environment proxy cleared the
        // earlier handler goes direct.
        var handler = new HttpClientHandler();
        NetworkProxy.Configure(handler);
        NetworkProxySettingsProvider.SaveSettings(NetworkProxySettings.Create(NetworkProxyMode.HttpProxy, new HttpProxyOptions { Host = "proxy.test", Port = 70000 }, null));
        Assert.Equal("http", (string?)JsonNode.Parse(File.ReadAllText(path))!["proxy"]!["mode"]);
        Assert.Equal(NetworkProxyMode.SystemProxy, NetworkProxySettingsProvider.GetSettings().Mode);
        TestProvider.WithSystemProxy(null, null, () => Assert.True(handler.Proxy!.IsBypassed(new Uri("http://example.test/"))));
    }

    [Fact]
    public void FlatFileIsRead()
    {
        // The flat form, with PascalCase names, is read too.
        TestProvider.Initialize("""{"Enable": true, "Mode": "HttpProxy", "HttpProxy": {"Host": "flat.test", "Port": 8080}, "NoProxy": "a.test"}""");
        var settings = NetworkProxySettingsProvider.GetSettings();
        Assert.Equal((NetworkProxyMode.HttpProxy, "flat.test", "a.test"), (settings.Mode, settings.HttpProxy!.Host, settings.NoProxy));
    }

    [Theory]
    [InlineData("""{"proxy": {"enabled": true, "mode": "http", "http": {"host": "proxy.test", "port": 70000}}}""")]
    [InlineData("""{"proxy": {"enabled": true, "mode": "http", "http": {"host": " ", "port": 3128}}}""")]
    [InlineData("""{"proxy": {"enabled": true, "mode": "socks"}}""")]
    public void UnusableModeFallsBackToSystemProxy(string json)
    {
        TestProvider.Initialize(json);
        Assert.Equal(NetworkProxyMode.SystemProxy, NetworkProxySettingsProvider.GetSettings().Mode);
    }

    [Fact]
    public void SaveSettingsBeforeInitializeThrows()
    {
        // Reset clears the static path, so there is no file to save to.
        TestProvider.Reset();
        Assert.Throws<InvalidOperationException>(() => NetworkProxySettingsProvider.SaveSettings(NetworkProxySettings.DefaultSettings()));
    }
}
