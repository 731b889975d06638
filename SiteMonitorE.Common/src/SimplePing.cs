/*
 * Checks a host with one ICMP echo and maps the reply to a WebCheckResult. A host name is first
 * resolved to the first address DNS returns. A fixed payload is then sent, and the echoed bytes
 * must match it exactly for OK. A different payload gives NoMatch, and any non-success status
 * gives Failed.
 */
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Diagnostics;

namespace SiteMonitorE.Common
{
    public class SimplePing
    {
        public static WebCheckResult Ping(string url, int timeout)
        {
            try
            {
                IPAddress ipaddress = null;
                // If DNS lookup throws, the error is swallowed and the original name goes to
                // Ping.Send, which tries to resolve it itself.
                if (!IPAddress.TryParse(url, out ipaddress))
                {
                    ipaddress = Dns.GetHostEntry(url).AddressList[0];
                    url = ipaddress.ToString();
                }
            }
            catch (Exception) { }
            Trace.WriteLine("try Ping");
            Ping p = new Ping();
            PingOptions options = new PingOptions();
            options.DontFragment = true;
            // The 32 ASCII bytes sent here are the reference the echoed buffer is compared against
            // below.
            string data = "abcdefghijklmnopqrstuvwxyz123456";
            byte[] buffer = Encoding.ASCII.GetBytes(data);            
            PingReply reply;
            using (p)
                reply = p.Send(url, timeout, buffer, options);
            if (reply.Status == IPStatus.Success)
            {
                // Checking the length first keeps the byte loop from indexing past the sent
                // buffer.
                if (reply.Buffer.Length != buffer.Length)
                {
                    Trace.WriteLine("NoMatch A");
                    return WebCheckResult.NoMatch;
                }
                for (int i = 0; i < reply.Buffer.Length; i++)
                {
                    if (buffer[i] != reply.Buffer[i])
                    {
                        Trace.WriteLine("NoMatch B");
                        return WebCheckResult.NoMatch;
                    }
                }
                Trace.WriteLine("OK");
                return WebCheckResult.OK;
            }
            else
            {
                // Timeouts, unreachable hosts and every other status map to Failed; exceptions
                // thrown by Send are not caught here.
                Trace.WriteLine("Failed " + reply.Status.ToString());
                return WebCheckResult.Failed;
            }
        }
    }
}
