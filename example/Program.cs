/*
 * Loads the settings file named by the first argument, then prints the mode and the browser
 * arguments, child environment variables and system proxy that follow from it.
 */
using ZalbeRio.NetworkingProxy;

// Usage: dotnet run --project example -- <settings.json> [url]
NetworkProxySettingsProvider.Initialize(args[0]);
var settings = NetworkProxySettingsProvider.GetSettings();
Console.WriteLine($"mode: {settings.Mode}, enabled: {settings.Enable}");
Console.WriteLine($"browser arguments: {NetworkProxy.GetBrowserProxyArguments()}");
foreach (var (name, value) in NetworkProxy.CreateProxyEnvironmentVariables())
{
    Console.WriteLine($"{name}={value}");
}

Console.WriteLine($"system proxy: {NetworkProxy.GetSystemProxyUri()}");
// With a second argument, that URL is fetched through the proxied client, and its status code and
// body are printed.
if (args.Length > 1)
{
    using var client = NetworkProxy.CreateHttpClient(TimeSpan.FromSeconds(30));
    using var response = await client.GetAsync(args[1]);
    Console.WriteLine((int)response.StatusCode);
    Console.WriteLine(await response.Content.ReadAsStringAsync());
}
