/*
 * Sends an SMS through two HTTP gateways that both implement ISMSGateway. Each SendSMS builds one
 * GET URL carrying the account values and the message, then downloads the reply with a client from
 * SiteCheck.getWebClient, optionally through a proxy. It reports success only when the reply
 * contains a marker specific to that gateway. Any exception is traced and turned into false, and
 * the five-argument overloads forward with no proxy.
 */
using System;
using System.Linq;
using System.Net;
using System.Diagnostics;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// BudgetSMS
    /// </summary>
    public class SMSG_BudgetSMS : ISMSGateway
    {
        public SMSG_BudgetSMS()
        {
        }

        public bool SendSMS(string user, string userid, string handle, string to, string msg)
        {
            // Forwards with a null proxy, so the request keeps whatever proxy the client already
            // has.
            return SendSMS(user, userid, handle, to, msg, null);
            
        }

        public bool SendSMS(string user, string userid, string handle, string to, string msg, ProxySettings proxy)
        { 
            
            //budgetsms.net
            // + characters are removed from the phone number
            try
            {
                // Strips every plus sign, so "+447700900123" becomes "447700900123". Spaces inside
                // the number are kept; only outer whitespace is trimmed when the URL is built.
                to = to.Replace("+", string.Empty);
                if (to.IndexOf('+') >= 0)
                    to = to.Replace("00", string.Empty);

                // The account values and msg are URL-encoded; to goes into the query unchanged.
                msg = System.Web.HttpUtility.UrlEncode(msg);
                string m = string.Format(
                    "https://api.budgetsms.net/sendsms/?username={0}&userid={1}&handle={2}&msg={3}&from={4}&to={5}"
                    , System.Web.HttpUtility.UrlEncode(user), System.Web.HttpUtility.UrlEncode(userid), System.Web.HttpUtility.UrlEncode(handle), msg, "SiteMonitorE", to.Trim());

                WebClient wc = SiteCheck.getWebClient();
                if (proxy != null)
                {
                    Trace.WriteLine(Strings.SMSLibProxy);
                    // The proxy bypasses local addresses and the ';'-separated BypassAddresses
                    // list, which is null when Bypass is empty. Its credentials come from
                    // ProxySettings.
                    wc.Proxy = new WebProxy(proxy.Address, true, proxy.BypassAddresses, new NetworkCredential(proxy.User, proxy.Pass));
                }

                Trace.WriteLine(Strings.SMSLibSending);

                string r;
                // The client is disposed after its single download.
                using (wc)
                    r = wc.DownloadString(m);
                Trace.WriteLine(Strings.BudgetSMSReturned + r);

                // Success is any case-insensitive occurrence of "OK" in the reply. Any other reply
                // falls through to false.
                if (r.IndexOf("OK", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return true;
            }
            catch (Exception ex)
            {
                // Network, HTTP and URL-building failures all end here, with the exception message
                // traced.
                Trace.WriteLine(Strings.SMSLibException + ex.Message);
                return false;
            }

            return false;
        }

        public string SMSGatewayName
        {
            get { return Strings.sms_provider_budgetsms; }
        }


        public string SMSGatewayURL
        {
            get { return "https://www.budgetsms.net/"; }
        }
    }

    /// <summary>
    /// Clickatell
    /// </summary>
    public class SMSG_Clickatell : ISMSGateway
    {
        public SMSG_Clickatell()
        {
            
        }


        public bool SendSMS(string user, string pass, string api, string to, string msg)
        {
            return SendSMS(user, pass, api, to, msg, null);
        }

        public bool SendSMS(string user, string pass, string api, string to, string msg, ProxySettings proxy)
        {
            try
            {
                to = to.Replace("+", string.Empty);
                if (to.IndexOf('+') >= 0)
                    to = to.Replace("00", string.Empty);

                // The account values and msg are URL-encoded.
                msg = System.Web.HttpUtility.UrlEncode(msg);
                // The number is trimmed but not encoded.
                string m = string.Format("https://api.clickatell.com/http/sendmsg?user={0}&password={1}&api_id={2}&to={3}&text={4}"
                    , System.Web.HttpUtility.UrlEncode(user), System.Web.HttpUtility.UrlEncode(pass), System.Web.HttpUtility.UrlEncode(api), to.Trim(), msg);


                WebClient wc = SiteCheck.getWebClient();
                if (proxy != null)
                {
                    Trace.WriteLine(Strings.SMSLibProxy);
                    wc.Proxy = new WebProxy(proxy.Address, true, proxy.BypassAddresses, new NetworkCredential(proxy.User, proxy.Pass));
                }

                Trace.WriteLine(Strings.SMSLibSending);
                string r;
                using (wc)
                    r = wc.DownloadString(m);
                Trace.WriteLine(Strings.SMSLibReturned + r);

                // Success requires the reply to contain "id:" in any case. A reply without it
                // yields false.
                if (r.IndexOf("id:", StringComparison.InvariantCultureIgnoreCase) >= 0)
                    return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(Strings.SMSLibException+ ex.Message);
                return false;
            }

            return false;
        }

        public string SMSGatewayName
        {
            get { return Strings.sms_provider_clickatell; }
        }


        public string SMSGatewayURL
        {
            get { return "https://www.clickatell.com/"; }
        }
    }
}
