/*
 * Extends WebClient so each request it creates gets a configurable timeout, verb, content type,
 * redirect and pre-authentication settings, and remembers the last request built. GetWebRequest,
 * called by WebClient for each operation, stores that request in _oRequest; PreAuthenticate and
 * StatusCode then act on it, so StatusCode throws until at least one request has been created. A
 * bind callback on the service point records the remote address that IP returns.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Custom WebClient implementation that allows setting a timeout value.
    /// As well as extracting the StatusCode.
    /// </summary>
    public class TWebClient : WebClient
    {
        HttpWebRequest _oRequest = null;
        string _httpVerb = null;
        string _contentType = null;
        /// <summary>
        /// Timeout in milliseconds; values of 10 or less leave the request's default timeout in
        /// place.
        /// </summary>
        int _timeout = 0;

        bool _allowAutoRedirect = true;
        bool _PreAuthenticate = false;

        public TWebClient(int timeout)
        {
            _timeout = timeout;
        }

        public TWebClient()
        {
            ;
        }
        
        public TWebClient(int timeout, string method, string contentType, bool allowAutoRedirect)
        {
            _timeout = timeout;
            _httpVerb = method;
            _contentType = contentType;
            _allowAutoRedirect = allowAutoRedirect;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            // The cast assumes an http or https URI, for which the base returns an HttpWebRequest.
            _oRequest = (HttpWebRequest)base.GetWebRequest(uri);

            if (!string.IsNullOrWhiteSpace(_httpVerb))
                _oRequest.Method = _httpVerb;

            if (!string.IsNullOrWhiteSpace(_contentType))
                _oRequest.ContentType = _contentType;

            _oRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            // *** If someone actually passes a valid timeout value use it
            if (_timeout > 10)
                _oRequest.Timeout = _timeout;

            _oRequest.AllowAutoRedirect = _allowAutoRedirect;
            _oRequest.MaximumAutomaticRedirections = 100;
            // A fresh cookie container per request lets cookies set during redirects follow the
            // chain without carrying over to later requests.
            _oRequest.CookieContainer = new CookieContainer();
            _oRequest.PreAuthenticate = _PreAuthenticate;
            _oRequest.KeepAlive = false;
            // Hooks connection setup so the resolved remote address can be captured into strIP.
            _oRequest.ServicePoint.BindIPEndPointDelegate = new BindIPEndPoint(BindIPEndPointCallback);

            return _oRequest;
        }

        public bool PreAuthenticate
        {
            get { return _PreAuthenticate; }
            set
            {
                _PreAuthenticate = value;
                // Also updates an already created request, so the change applies even after
                // GetWebRequest has run.
                if (_oRequest != null)
                    _oRequest.PreAuthenticate = value;
            }
        }

        public string IP
        {
            get { return strIP; }
        }

        // **** Implement BindIPEndPoint delegate        
        private void BindIPEndPointCallback(string ip)
        {
            strIP = ip;
        }
        string strIP;

        private System.Net.IPEndPoint BindIPEndPointCallback(ServicePoint servicePoint, IPEndPoint remoteEndPoint, int retryCount)
        {
            // Records the remote address, then returns null, which leaves the choice of local
            // endpoint to the framework.
            string ip = remoteEndPoint.Address.ToString();
            if (!string.IsNullOrWhiteSpace(ip))
                BindIPEndPointCallback(ip);
            return null;
        }

        /// <summary>
        /// Retrieve the Status Code from the request
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get
            {
                if (_oRequest == null)
                    throw new InvalidOperationException("Web request is not initialized.");

                HttpStatusCode intStatus;
                try
                {
                    // Fetches the response of the stored request; a null or non-HTTP response is
                    // reported as NoContent.
                    using (HttpWebResponse oResponse = this.GetWebResponse(_oRequest) as HttpWebResponse)
                    {
                        if (oResponse != null)
                            intStatus = oResponse.StatusCode;
                        else
                            intStatus = HttpStatusCode.NoContent;
                    }
                }
                catch (WebException e)
                {
                    // ProtocolError means the server answered with an error status such as 404 or
                    // 500; its code is read from the response carried by the exception, which is
                    // disposed afterwards, while other failures become an ApplicationException.
                    if (e.Status == WebExceptionStatus.ProtocolError)
                    {
                        // *** Handle occasional bogus exceptions ***
                        using (e.Response)
                            intStatus = ((HttpWebResponse)e.Response).StatusCode;
                    }
                    else
                        throw new ApplicationException(e.Source);
                }
                return intStatus;
            }
        }
    }
}
