using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Supports simple server ping style TCP connectivity checks
    /// </summary>
    public class TCP_Protocol : ProtocolCheck
    {
        /// <summary>
        /// Defines the protocols that are identifiable from this protocol
        /// </summary>
        /// <example>
        /// tcp://SomeServer
        /// tcp://203.0.113.123
        /// </example>
        public TCP_Protocol()
        {
            _identifier = new string[] { "tcp://", "ping://" };
        }

        /// <summary>
        /// Static, so a new TcpTimeout value applies to every later check in the process.
        /// </summary>
        static int _tcpTimeout = 2000;

        /// <summary>
        /// TCP Useconds to time out on connections.
        /// 2 seconds default.
        /// </summary>
        public static int TcpTimeout
        {
            get { return _tcpTimeout; }
            set { _tcpTimeout = value; }
        }




        /// <summary>
        /// The reported time covers only the Ping call. Any exception becomes Failed.
        /// </summary>
        public override WebCheckResult Check(CheckParameters checkParams, out ReturnParameters retParams)
        {
            string urlToParse = checkParams.URL.Substring(checkParams.URL.IndexOf("://") + 3);

            WebCheckResult ret;
            TimeSpan lookupTime = new TimeSpan();

            try
            {
                DateTime dtStart = DateTime.Now;
                ret = SimplePing.Ping(urlToParse,_tcpTimeout);
                
                lookupTime = DateTime.Now - dtStart;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Ping connection error: " + ex.Message);
                retParams = new ReturnParameters(TimeSpan.MinValue, string.Empty, 0);
                ret = WebCheckResult.Failed;
            }

            // Runs on success and failure alike. After an exception lookupTime is still zero.
            retParams = new ReturnParameters(lookupTime, string.Empty, 0);            
            return ret;
        }
        
    }
}
