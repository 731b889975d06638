/*
 * Sends one alert SMS through the MessageBird client library behind the ISMSGateway interface,
 * which also exposes a display name and home page. The five-argument overload delegates with no
 * proxy. The main overload uses the user argument as the access key, turns the recipient into a
 * number and sends synchronously.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Net.Security;
using System.Net.NetworkInformation;
using MessageBird;
using MessageBird.Objects;
namespace SiteMonitorE.Common
{
    public class SMSG_MessageBird : ISMSGateway
    {
        public string SMSGatewayName
        {
            get { return "MessageBird"; }
        }
        public string SMSGatewayURL
        {
            get { return "https://www.messagebird.com"; }
        }

        public bool SendSMS(string user, string pass, string from, string to, string msg)
        {
            return SendSMS(user, pass, from, to, msg, null);
        }
        public bool SendSMS(string user, string pass, string from, string to, string msg, ProxySettings proxy)
        {
            // Trim only touches the ends, so "+447700-900123 " becomes "447700900123", but an
            // inner space as in "44 7700" survives and makes the parse below fail.
            to = to.Trim(new char[] {'+', ' '}).Replace("-", string.Empty);

            string authKey = user;
            if (string.IsNullOrWhiteSpace(authKey))
            {
                return false;
            }
            long smsTo = 0;
            // The library takes recipients as 64-bit numbers, so anything still holding spaces or
            // letters after cleanup is logged and reported as false.
            if (!long.TryParse(to, out smsTo))
            {
                Trace.WriteLine("Can not convert to int64");
                return false;
            }

            Trace.WriteLine("try MessageBird send single sms");
            // Success is reported as soon as SendMessage returns; an exception thrown by the
            // library is not caught here and reaches the caller.
            Client c = Client.CreateDefault(authKey);
            c.SendMessage("SiteMonitoE", msg, new long[] { smsTo});
            Trace.WriteLine("MessageBird send single sms completed");
            return true;   
        }
    }
}
