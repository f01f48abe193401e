/*
 * Holds the host, port and optional login of an explicit HTTP proxy and turns them into an http
 * URI.
 */
namespace ZalbeRio.NetworkingProxy;

public sealed class HttpProxyOptions : ICloneable
{
    public string? Host { get; set; }
    public int Port { get; set; }
    public string? Username { get; set; }
    public string? Password { get; set; }

    /// <summary>
    /// Shallow copy; every field is a string or an int, so the copy shares no mutable state.
    /// </summary>
    public object Clone() => MemberwiseClone();

    public Uri ToUri(bool includeCredentials)
    {
        if (string.IsNullOrWhiteSpace(Host))
        {
            throw new InvalidOperationException("Proxy host is required.");
        }

        if (Port <= 0)
        {
            throw new InvalidOperationException("Proxy port is required.");
        }

        var builder = new UriBuilder(Uri.UriSchemeHttp, Host, Port);
        // The login is embedded only on request and only with a user name; a null password becomes
        // empty.
        if (includeCredentials && !string.IsNullOrEmpty(Username))
        {
            builder.UserName = Username;
            builder.Password = Password ?? string.Empty;
        }

        return builder.Uri;
    }
}
