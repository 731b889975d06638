using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Net;
using System.IO;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Supports simple port level checks with optional strings for response checks.
    /// </summary>
    public class TCPPort_Protocol : ProtocolCheck
    {
        /// <summary>
        /// Probe bytes decoded from configuration; null means the default two-byte probe is sent
        /// instead.
        /// </summary>
        byte[] _txData = null;
        /// <summary>
        /// When false no bytes are written, so the check relies only on data the server sends
        /// unprompted, such as a greeting banner.
        /// </summary>
        bool _sendData = true;

        /// <summary>
        /// Defines the protocols that are identifiable from this protocol
        /// </summary>
        /// <example>
        /// tcpport://SomeServer:25
        /// tcpport://203.0.113.123:25
        /// </example>
        public TCPPort_Protocol()
        {
            _identifier = new string[] {"tcpport://"};
            
            string action = System.Configuration.ConfigurationManager.AppSettings["TCPPort_Protocol_Action"];
            // Only the value "nodata", in any letter case, disables sending; any other value keeps
            // the default.
            if(!string.IsNullOrWhiteSpace(action) && string.Equals(action, "nodata", StringComparison.InvariantCultureIgnoreCase) )
            {
                _sendData = false;
                System.Diagnostics.Trace.WriteLine("TCP Port Protocol action changed to 'nodata' detected.");            
            }

            try
            {
                string dataToSend = System.Configuration.ConfigurationManager.AppSettings["TCPPort_Protocol_DataToSend"];
                if (!string.IsNullOrWhiteSpace(dataToSend))
                {
                    // A malformed Base64 value throws here, and the catch below resets the payload
                    // to null so the default probe is used.
                    _txData = System.Convert.FromBase64String(dataToSend);
                    System.Diagnostics.Trace.WriteLine("TCP Port Protocol custom byte sequence from configuration detected.");            
                }
            }
            catch
            {
                // invalid entry in config file. Don't continue.
                _txData = null;
            }
        }
                                     
        public override WebCheckResult Check(CheckParameters checkParams, out ReturnParameters retParams)
        {           
             string toLookFor = checkParams.Match;             
             TcpClient socket = null;
             try
             {
                 string url = checkParams.URL;
                 TimeSpan lookupTime = TimeSpan.MinValue;


                 // *** Parse out url into component pieces -  split off the port
                 if (url.StartsWith(_identifier[0], StringComparison.InvariantCultureIgnoreCase))
                 {
                     string urlToParse = checkParams.URL.Substring(10);

                     // *** Parse the server and port
                     string server = null;
                     string serverPort = null;

                     int lnAt = urlToParse.IndexOf(':');
                     // A colon at index 0 (empty host) or no colon at all is not a usable target,
                     // so None is returned without connecting.
                     if (lnAt > 0)
                     {
                         server = urlToParse.Substring(0, lnAt);
                         serverPort = urlToParse.Substring(lnAt + 1);
                     }
                     else
                     {
                         retParams = new ReturnParameters(TimeSpan.MinValue, string.Empty, 0);      
                         return WebCheckResult.None;
                     }


                     IPAddress ip = null;
                     // A literal address is used directly; anything that fails to parse as one is
                     // treated as a host name and resolved through DNS.
                     try { ip = IPAddress.Parse(server); }
                     catch (FormatException)
                     {
                         IPAddress[] Addrs = Dns.GetHostAddresses(server);
                         
                         if (Addrs.Length > 0)
                         {
                             foreach (IPAddress a in Addrs)
                             {                                
                                 // Prefers the first IPv4 address; if the host resolves only to
                                 // other address families, the first address returned is used.
                                 if (a.AddressFamily == AddressFamily.InterNetwork)
                                 {
                                     ip = a;
                                     break;
                                 }
                             }

                             if (ip == null)
                                 ip = Addrs[0];
                         }
                     }

                    
                     // *** Issue the TCP Request
                     socket = new TcpClient();
                     // If DNS returned no addresses, ip is still null and this constructor throws;
                     // a non-numeric port makes Convert.ToInt32 throw. Both land in the catch and
                     // yield Failed.
                     IPEndPoint serverEndPoint = new IPEndPoint(ip, Convert.ToInt32(serverPort));

                     // 10 KB receive buffer; only a single read's worth of reply is examined, so
                     // longer responses are cut off for matching.
                     byte[] Buffer = new byte[1024 * 10];
                    
                     // Timing starts before Connect, so lookupTime covers the connect, the send,
                     // the fixed sleeps and the reads.
                     DateTime dtStart = DateTime.Now;
                     socket.Connect(serverEndPoint);

                     NetworkStream Stream = socket.GetStream();
                     
                     // if we have a custom transmit string use it
                     if (_sendData)
                     {                         
                        if (_txData != null)                         
                             Stream.Write(_txData, 0, _txData.Length);
                         else
                             Stream.Write(Buffer, 0, 2);
                     }

                     // Gives the server a brief moment to answer before DataAvailable is tested; a
                     // reply arriving later than this is treated as no data.
                     System.Threading.Thread.Sleep(50);

                     int Bytes = 0;

                     if (Stream.DataAvailable)
                     {
                         Bytes = Stream.Read(Buffer, 0, Buffer.Length);

                        // *** Maybe we didn't hit the right server. Try again
                        if (Bytes == 0)
                        {
                            Thread.Sleep(50);

                            Bytes = Stream.Read(Buffer, 0, Buffer.Length);
                            if (Bytes == 0)
                            {
                                // Third attempt after a longer pause; Bytes stays 0 if this read
                                // also returns nothing, which later gives NoMatch.
                                Thread.Sleep(400);
                                Bytes = Stream.Read(Buffer, 0, Buffer.Length);
                            }
                         }
                    }
                     else
                     {
                         Trace.WriteLine("(No data available from verification)");
                     }
                     
                     lookupTime = DateTime.Now - dtStart;

                     // *** Close the socket
                     Stream.Close();
                     Stream.Dispose();
                     socket.Close();

                     retParams = new ReturnParameters(lookupTime,string.Empty, 0);

                     // An empty match string means a successful connection alone counts as OK,
                     // whether or not any data came back.
                     if (string.IsNullOrEmpty(toLookFor))
                     {
                         Trace.WriteLine("(Header line connection successful)");
                         return WebCheckResult.OK;
                     }


                     ASCIIEncoding encoding = new ASCIIEncoding();

                     if (Bytes > 0)
                     {

                         string returnedHeader = encoding.GetString(Buffer, 0, Bytes);

                         // Turns literal backslash-r and backslash-n sequences typed in the match
                         // setting into real CR and LF, so a setting of 220\r\n can match a
                         // greeting line ending.
                         string toLookForTrimmed = toLookFor.Replace("\\r", "\r").Replace("\\n", "\n");

                         if (returnedHeader == toLookForTrimmed)
                         {
                             return WebCheckResult.OK;
                         }


                         // Case-sensitive match anywhere in the ASCII-decoded reply; bytes above
                         // 127 decode as '?' and so cannot match other characters.
                         if (returnedHeader.IndexOf(toLookForTrimmed) >= 0)
                             return WebCheckResult.OK;

                         return WebCheckResult.NoMatch;
                     }
                     else
                         return WebCheckResult.NoMatch;
                 }
             }
             catch (Exception ex)
             {
                 // Closes any opened connection before reporting; retParams is assigned on every
                 // path because it is an out parameter.
                 if (socket != null) socket.Close();
                 retParams = new ReturnParameters(TimeSpan.MinValue, string.Empty, 0);                                                                  
                 Trace.WriteLine("Connection error: " + ex.Message);
                 return WebCheckResult.Failed;
             }

             retParams = new ReturnParameters(TimeSpan.MinValue, string.Empty, 0);
             return WebCheckResult.None;
        }         
    }
}
