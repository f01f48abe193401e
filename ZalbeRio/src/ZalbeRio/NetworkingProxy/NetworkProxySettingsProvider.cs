/*
 * Keeps the process-wide proxy settings: Initialize loads them once from a JSON file, GetSettings
 * returns them, and SaveSettings writes them back and pushes them into the shared web proxy.
 * Loading accepts either a wrapped format with snake_case keys under "proxy" or a flat
 * serialization of NetworkProxySettings, and turns a missing or unreadable file into defaults.
 * Saving always writes the wrapped format. SaveSettings needs a prior Initialize with a non-empty
 * path.
 */
using System.Text.Json;
using System.Text.Json.Serialization;
using ZalbeRio.NetworkingProxy.Common;

namespace ZalbeRio.NetworkingProxy;

public static class NetworkProxySettingsProvider
{
    private static readonly object Lock = new();
    /// <summary>
    /// Case-insensitive names let the flat format load regardless of casing; nulls are left out
    /// when writing, and enums are read and written as names.
    /// </summary>
    private static readonly JsonSerializerOptions SerializerOptions = new()
    {
        PropertyNameCaseInsensitive = true,
        WriteIndented = true,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        Converters = { new JsonStringEnumConverter() },
    };
    /// <summary>
    /// Null until Initialize loads; until then GetSettings builds new defaults on each call.
    /// </summary>
    private static NetworkProxySettings? _settings;
    /// <summary>
    /// Set only by Initialize; SaveSettings refuses to run without it.
    /// </summary>
    private static string? _settingsPath;

    public static void Initialize(string? settingsFilePath)
    {
        // An empty path leaves the provider uninitialized, so a later call with a real path can
        // still load.
        if (string.IsNullOrEmpty(settingsFilePath))
        {
            return;
        }

        lock (Lock)
        {
            // The first load wins: later calls, even with another path, change nothing.
            if (_settings is not null)
            {
                return;
            }

            _settingsPath = settingsFilePath;
            _settings = NormalizeOrDefault(Load(settingsFilePath));
        }
    }

    public static NetworkProxySettings GetSettings() => _settings ?? NetworkProxySettings.DefaultSettings();

    public static void SaveSettings(NetworkProxySettings settings)
    {
        ArgumentNullException.ThrowIfNull(settings);
        // Checked before the lock; the path is only set once, so it cannot change after
        // initialization.
        if (string.IsNullOrEmpty(_settingsPath))
        {
            throw new InvalidOperationException("Provider is not initialized.");
        }

        lock (Lock)
        {
            // The file is written before the in-memory copy is replaced, so a write failure keeps
            // the old settings. The file keeps the settings as given; memory and the shared proxy
            // get them normalized, as Initialize does.
            WriteToPath(_settingsPath, settings);
            settings = settings.Normalize();
            _settings = settings;
        }

        // Runs after the lock is released, with the normalized copy, so the shared proxy rebuilds
        // from the same settings GetSettings now returns.
        SharedNetworkWebProxy.Instance.Refresh(settings);
    }

    private static NetworkProxySettings NormalizeOrDefault(NetworkProxySettings? settings)
    {
        try
        {
            // Null from Load becomes defaults, and any exception while normalizing also falls back
            // to defaults instead of failing initialization.
            return (settings ?? NetworkProxySettings.DefaultSettings()).Normalize();
        }
        catch
        {
            return NetworkProxySettings.DefaultSettings();
        }
    }

    private static NetworkProxySettings? Load(string path)
    {
        // A missing file is not an error; NormalizeOrDefault turns the null into defaults.
        if (string.IsNullOrEmpty(path) || !File.Exists(path))
        {
            return null;
        }

        try
        {
            var json = File.ReadAllText(path);
            // JSON without a "proxy" key leaves Proxy null despite its declaration, which sends
            // the text on to the flat-format attempt below.
            var fileSettings = JsonSerializer.Deserialize<NetworkProxySettingsFile>(json, SerializerOptions);
            if (fileSettings?.Proxy is not null)
            {
                return FromFileSettings(fileSettings);
            }  
            
            return JsonSerializer.Deserialize<NetworkProxySettings>(json, SerializerOptions);
        }
        catch
        {
            // A read or parse failure in either format gives null, and so defaults, rather than an
            // exception.
            return null;
        }
    }
        
    private static NetworkProxySettings FromFileSettings(NetworkProxySettingsFile fileSettings)
    {
        var proxy = fileSettings.Proxy;
        return new NetworkProxySettings
        {
            Enable = proxy.Enabled,
            Mode = ParseProxyMode(proxy.Mode),
            HttpProxy = proxy.Http is null
                ? null
                : new HttpProxyOptions
                {
                    Host = proxy.Http.Host,
                    Port = proxy.Http.Port,
                    Username = proxy.Http.Username,
                    Password = proxy.Http.Password,
                },
            NoProxy = JoinNoProxy(proxy.NoProxy),
            IgnoreCertificateErrors = proxy.IgnoreCertificateErrors,
        };
    }

    /// <summary>
    /// Example: " HTTP " gives HttpProxy; "none", "no_proxy" or "noproxy" give NoProxy; null,
    /// "system" or any unknown text give SystemProxy.
    /// </summary>
    private static NetworkProxyMode ParseProxyMode(string? mode)
    {
        return mode?.Trim().ToLowerInvariant() switch
        {
            "http" => NetworkProxyMode.HttpProxy,
            "none" or "no_proxy" or "noproxy" => NetworkProxyMode.NoProxy,
            _ => NetworkProxyMode.SystemProxy,
        };
    }

    private static string? JoinNoProxy(string[]? noProxy)
    {
        if (noProxy is null || noProxy.Length == 0)
        {
            return null;
        }

        // Example: entries "localhost", " ", null and " *.corp " become "localhost,*.corp".
        var entries = noProxy
            .Select(item => item?.Trim())
            .Where(item => !string.IsNullOrEmpty(item));

        // A list holding only blank entries yields an empty string rather than null.
        return string.Join(",", entries);
    }

    private static void WriteToPath(string path, NetworkProxySettings settings)
    {
        // The joined string is split back into an array so the file holds the list shape that
        // JoinNoProxy reads.
        var noProxy = NetworkProxyBypassMatcher.SplitNoProxy(settings.NoProxy).ToArray();
        // The mode names written here are ones ParseProxyMode maps back to the same mode, so a
        // save and reload keeps the mode.
        var fileSettings = new NetworkProxySettingsFile
        {
            Proxy = new NetworkProxySettingsFileProxy
            {
                Enabled = settings.Enable,
                Mode = settings.Mode switch
                {
                    NetworkProxyMode.HttpProxy => "http",
                    NetworkProxyMode.NoProxy => "none",
                    _ => "system",
                },
                Http = settings.HttpProxy is null
                        ? null
                        : new NetworkProxySettingsFileHttpProxy
                        {
                            Host = settings.HttpProxy.Host,
                            Port = settings.HttpProxy.Port,
                            Username = settings.HttpProxy.Username,
                            Password = settings.HttpProxy.Password,
                        },
                NoProxy = noProxy,
                IgnoreCertificateErrors = settings.IgnoreCertificateErrors,
            },
        };

        var json = JsonSerializer.Serialize(fileSettings, SerializerOptions);
        // The password is written as stored, and the whole file is replaced.
        File.WriteAllText(path, json);
    }
    
    /// <summary>
    /// Top-level shape of the saved file: a single "proxy" object.
    /// </summary>
    private sealed class NetworkProxySettingsFile
    {
        [JsonPropertyName("proxy")]
        public NetworkProxySettingsFileProxy Proxy { get; set; } = null!;
    }

    /// <summary>
    /// Mode is kept as free text and parsed by ParseProxyMode, so unknown values load as system
    /// mode.
    /// </summary>
    private sealed class NetworkProxySettingsFileProxy
    {
        [JsonPropertyName("enabled")]
        public bool Enabled { get; set; }

        [JsonPropertyName("mode")]
        public string? Mode { get; set; }

        [JsonPropertyName("http")]
        public NetworkProxySettingsFileHttpProxy? Http { get; set; }

        [JsonPropertyName("no_proxy")]
        public string[]? NoProxy { get; set; }

        [JsonPropertyName("ignore_certificate_errors")]
        public bool IgnoreCertificateErrors { get; set; }
    }

    /// <summary>
    /// Fields copied one-to-one from HttpProxyOptions when saving and into it when loading.
    /// </summary>
    private sealed class NetworkProxySettingsFileHttpProxy
    {
        [JsonPropertyName("host")]
        public string? Host { get; set; }

        [JsonPropertyName("port")]
        public int Port { get; set; }

        [JsonPropertyName("username")]
        public string? Username { get; set; }

        [JsonPropertyName("password")]
        public string? Password { get; set; }
    }
}
