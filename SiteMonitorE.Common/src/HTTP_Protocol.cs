/*
 * Runs one HTTP or HTTPS check under the configured culture. It picks the verb, builds a
 * TWebClient with timeout, proxy, credentials and headers, then downloads or uploads. Error
 * answers that still carry an HTTP response are read like successes, so their code and body can be
 * judged; a failure with no response ends as Timeout or Failed. Time, content, status code and IP
 * are stored in retParams before the status-code test and then the match-text test run, in that
 * order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Checks http:// and https:// monitors: sends the request as the monitor describes it, then
    /// matches the status code and the text in the content.
    /// </summary>
    public class HTTP_Protocol : ProtocolCheck
    {
        /// <summary>
        /// Milliseconds; set through SiteCheck.HttpTimeout.
        /// </summary>
        public static int HttpTimeout = 100000;

        /// <summary>
        /// Culture the check runs under; set through SiteCheck.uiCulture.
        /// </summary>
        public static string uiCulture = null;

        public HTTP_Protocol()
        {
            _identifier = new string[] { "http://", "https://" };
        }

        public override WebCheckResult Check(CheckParameters checkParams, out ReturnParameters retParams)
        {
            retParams = new ReturnParameters();
            using (SwapCulture.Swap(uiCulture))
            {
                // data is sent with POST unless the monitor names another verb
                string verb = !string.IsNullOrEmpty(checkParams.SendData) && (string.IsNullOrWhiteSpace(checkParams.Verb) || checkParams.Verb.Equals("GET", StringComparison.InvariantCultureIgnoreCase))
                    ? "POST" : checkParams.Verb;
                // The verb chosen above goes into the client. For example, SendData "a=1" with
                // Verb "get" gives POST, and Verb "PUT" stays PUT. With no SendData the monitor's
                // Verb passes through as typed, even when blank.
                TWebClient wc = new TWebClient(HttpTimeout, verb, checkParams.ContentType, checkParams.AllowAutoRedirect);
                // Timing starts before proxy and header setup, so every recorded time includes
                // that setup as well as the request.
                DateTime start = DateTime.Now;
                string content;
                int statusCode;
                try
                {
                    // Proxy is dereferenced directly, so CheckParameters must carry a Proxy
                    // object; any exception here ends in the outer catch as Failed.
                    if (!string.IsNullOrEmpty(checkParams.Proxy.Address))
                    {
                        // The true argument bypasses the proxy for local addresses, and
                        // BypassAddresses lists further hosts that skip it.
                        wc.Proxy = new WebProxy(checkParams.Proxy.Address, true, checkParams.Proxy.BypassAddresses,
                            new NetworkCredential(checkParams.Proxy.User, checkParams.Proxy.Pass));
                    }
                    if (checkParams.Credentials)
                    {
                        wc.Credentials = new NetworkCredential(checkParams.User, checkParams.Password);
                        wc.PreAuthenticate = true;
                    }
                    // one "Name: value" header a line
                    if (!string.IsNullOrWhiteSpace(checkParams.CustomHeaders))
                    {
                        // Splitting on both CRLF and LF and dropping blank lines accepts header
                        // text written with either line end.
                        foreach (string header in checkParams.CustomHeaders.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
                        {
                            // Only lines with a colon after the first character are added: "X-Key:
                            // 1" is kept, while ": 1" and "junk" are skipped.
                            if (header.IndexOf(':') > 0)
                                wc.Headers.Add(header.Trim());
                        }
                    }

                    try
                    {
                        if (string.IsNullOrEmpty(checkParams.SendData))
                        {
                            content = wc.DownloadString(checkParams.URL);
                        }
                        else
                        {
                            content = wc.UploadString(checkParams.URL, verb, checkParams.SendData);
                        }
                        statusCode = (int)wc.StatusCode;
                    }
                    catch (WebException we)
                    {
                        // WebClient throws WebException for 4xx and 5xx answers. When an HTTP
                        // response is attached, its code and body are kept, so an expected 404 can
                        // still pass below.
                        HttpWebResponse response = we.Response as HttpWebResponse;
                        if (response == null)
                        {
                            retParams.SetTimeTaken(DateTime.Now - start);
                            Trace.WriteLine("HTTP check " + checkParams.URL + ": " + we.Message);
                            // With no response at all, the time is recorded but content and status
                            // code stay unset.
                            return we.Status == WebExceptionStatus.Timeout ? WebCheckResult.Timeout : WebCheckResult.Failed;
                        }
                        statusCode = (int)response.StatusCode;
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            content = reader.ReadToEnd();
                        }
                    }
                }
                catch (Exception ex)
                {
                    retParams.SetTimeTaken(DateTime.Now - start);
                    Trace.WriteLine("HTTP check " + checkParams.URL + ": " + ex.Message);
                    return WebCheckResult.Failed;
                }
                finally
                {
                    wc.Dispose();
                }

                retParams.SetTimeTaken(DateTime.Now - start);
                retParams.SetContent(content);
                retParams.SetStatusCode(statusCode);
                if (wc.IP != null)
                    retParams.SetIP(wc.IP);

                // Listed codes must match as text. For example, 301 against "200,301;302" passes,
                // and against "200" gives NoMatch; a listed 500 also passes.
                if (!string.IsNullOrWhiteSpace(checkParams.StatusCodes))
                {
                    // expected codes, e.g. "200" or "200,301;302"
                    string[] codes = checkParams.StatusCodes.Split(new char[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (!codes.Contains(statusCode.ToString()))
                        return WebCheckResult.NoMatch;
                }
                else if (statusCode >= 400)
                {
                    // Without a list, any code below 400 passes, including unfollowed 3xx
                    // redirects.
                    return WebCheckResult.Failed;
                }

                // The text search is ordinal and case-sensitive, and it runs only after the status
                // test has passed.
                if (!string.IsNullOrEmpty(checkParams.Match) && content.IndexOf(checkParams.Match, StringComparison.Ordinal) < 0)
                    return WebCheckResult.NoMatch;

                return WebCheckResult.OK;
            }
        }
    }
}
