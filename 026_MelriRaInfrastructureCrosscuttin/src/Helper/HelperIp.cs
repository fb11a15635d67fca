using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace MelriRa.Infrastructure.Crosscutting.Helper
{
    /// <summary>
    /// IPv4 addresses of this machine.
    /// </summary>
    public static class HelperIp
    {
        public static IEnumerable<string> GetLocalIpsAddress()
        {
            return Dns.GetHostAddresses(Dns.GetHostName())
                .Where(x => x.AddressFamily == AddressFamily.InterNetwork)
                .Select(x => x.ToString())
                .ToList();
        }

        /// <summary>
        /// The first IPv4 address of this machine; the loopback address when it has none.
        /// </summary>
        public static string GetLocalIpAddress()
        {
            return GetLocalIpsAddress().FirstOrDefault() ?? IPAddress.Loopback.ToString();
        }
    }
}
