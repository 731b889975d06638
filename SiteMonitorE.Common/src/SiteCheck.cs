/*
 * Holds process-wide check settings and starts website checks. The static culture and timeout
 * setters copy each new value into HTTP_Protocol or TCP_Protocol, so setting them here keeps both
 * classes in step. getWebClient builds a client with the HTTP timeout and default credentials on a
 * proxy that has none. CheckWebsiteHost merges two header blocks, packs every option into
 * CheckParameters and hands them to ProtocolGateway.DoCheck.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.NetworkInformation;

namespace SiteMonitorE.Common
{
    public class SiteCheck
    {
        private static string _uiCulture = null;
        public static string uiCulture
        {
            get { return SiteCheck._uiCulture; }
            set 
            {
                SiteCheck._uiCulture = value;
                HTTP_Protocol.uiCulture = _uiCulture;
            }
        }

        /// <summary>
        /// The 100000 default is only pushed to HTTP_Protocol when the setter runs; reading
        /// HttpTimeout before that returns it without touching HTTP_Protocol.
        /// </summary>
        private static int _HttpTimeout = 100000;
        public static int HttpTimeout
        {
            get { return SiteCheck._HttpTimeout; }
            set
            {
                SiteCheck._HttpTimeout = value;
                HTTP_Protocol.HttpTimeout = _HttpTimeout;
            }
        }

        /// <summary>
        /// Like the HTTP timeout, the 2000 default reaches TCP_Protocol only through the setter
        /// below.
        /// </summary>
        private static int _TcpTimeout = 2000;
        public static int TcpTimeout
        {
            get { return SiteCheck._TcpTimeout; }
            set
            {
                SiteCheck._TcpTimeout = value;
                TCP_Protocol.TcpTimeout = _TcpTimeout;     
            }
        }

        private static string SiteMonitorE_UserAgent = "Mozilla/5.0 (compatible; SiteMonitorE_" + 
            Utilities.Version.ToString() + "; +http://www.product-site.example/)";
       
        /// <summary>
        /// Credentials are filled in only when the client has a proxy without any, so proxy
        /// credentials that are already set stay as they are.
        /// </summary>
        public static TWebClient getWebClient()
        {
            TWebClient c = new TWebClient(HttpTimeout);
            if (c.Proxy != null)
            {
                if (c.Proxy.Credentials == null)
                {
                    c.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
            }

            return c;
        }

        public static WebCheckResult CheckWebsiteHost(string url, string match , ProxySettings proxy,
            bool credentials, string user, string pass, string customHeaders, string statusCodeMatch, 
            string verb, string contentType, 
            string customHeaders2, string sendData, bool allowRedirect,
            out  ReturnParameters retParams)
        {
            retParams = null;              
            string customHeadersAll = customHeaders;
            // The second block goes on its own line: "A: 1" plus "B: 2" becomes "A: 1\r\nB: 2",
            // and "A: 1\r\n" plus "B: 2" gives the same result with no blank line; a blank second
            // block leaves the first unchanged.
            if (!string.IsNullOrWhiteSpace(customHeaders2))
            {
                if (customHeadersAll.EndsWith("\r\n"))
                {
                    customHeadersAll += customHeaders2;
                }
                else
                {
                    customHeadersAll += ("\r\n" + customHeaders2);
                }
            }
            // The constructor takes sendData and contentType before verb, which is a different
            // order from this method's parameters.
            CheckParameters parm = new CheckParameters(url, match, proxy, credentials, user, pass, customHeadersAll, 
                statusCodeMatch, sendData, contentType, verb, allowRedirect);
            return ProtocolGateway.DoCheck(parm, out retParams);
        }        
    }
}
