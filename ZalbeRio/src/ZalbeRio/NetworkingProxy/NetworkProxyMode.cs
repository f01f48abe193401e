/*
 * Chooses between the system proxy, one configured HTTP proxy, or direct connections.
 */
namespace ZalbeRio.NetworkingProxy;

public enum NetworkProxyMode
{
    SystemProxy,
    HttpProxy,
    NoProxy,
}
