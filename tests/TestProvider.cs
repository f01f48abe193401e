using System.Reflection;
using ZalbeRio.NetworkingProxy;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests;

/// <summary>
/// The provider keeps its state in static fields and takes only the first path, so each test that
/// needs a fresh one clears them.
/// </summary>
internal static class TestProvider
{
    public static void Reset()
    {
        foreach (var name in new[] { "_settings", "_settingsPath" })
        {
            typeof(NetworkProxySettingsProvider).GetField(name, BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);
        }
    }

    public static string Initialize(string json)
    {
        Reset();
        var path = Path.GetTempFileName();
        File.WriteAllText(path, json);
        NetworkProxySettingsProvider.Initialize(path);
        return path;
    }

    public static void Save(NetworkProxySettings settings)
    {
        Initialize("{}");
        NetworkProxySettingsProvider.SaveSettings(settings);
    }

    /// <summary>
    /// Runs the action with only http_proxy and no_proxy set as given, then puts the variables back.
    /// </summary>
    public static void WithSystemProxy(string? httpProxy, string? noProxy, Action action)
    {
        string[] names = ["http_proxy", "HTTP_PROXY", "no_proxy", "NO_PROXY"];
        var saved = names.Select(Environment.GetEnvironmentVariable).ToArray();
        try
        {
            foreach (var name in names)
            {
                Environment.SetEnvironmentVariable(name, null);
            }

            Environment.SetEnvironmentVariable("http_proxy", httpProxy);
            Environment.SetEnvironmentVariable("no_proxy", noProxy);
            action();
        }
        finally
        {
            for (var i = 0; i < names.Length; i++)
            {
                Environment.SetEnvironmentVariable(names[i], saved[i]);
            }
        }
    }
}
