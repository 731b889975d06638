/*
 * Sends one alert SMS through the Twilio REST library as an ISMSGateway. The short overload passes
 * no proxy. The main one uses user and pass as account SID and auth token, creates the message and
 * returns true only when the created message has no error code.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.Net.Security;
using System.Net.NetworkInformation;
using Twilio;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;
namespace SiteMonitorE.Common
{
    public class SMSG_Twilio : ISMSGateway
    {
        public string SMSGatewayName
        {
            get { return "Twilio"; }
        }
        public string SMSGatewayURL
        {
            get { return "https://www.twilio.com"; }
        }

        public bool SendSMS(string user, string pass, string from, string to, string msg)
        {
            return SendSMS(user, pass, from, to, msg, null);
        }
        public bool SendSMS(string user, string pass, string from, string to, string msg, ProxySettings proxy)
        {
            String accountSid = user;
            String authToken = pass;
            // TwilioClient holds a static default client, so every send initialises it again with
            // the given credentials before MessageResource.Create uses it.
            TwilioClient.Init(accountSid, authToken);
            Trace.WriteLine("try Twilio create message");
            var cm = MessageResource.Create(
                body: msg,
                from: new Twilio.Types.PhoneNumber(from),
                to: new Twilio.Types.PhoneNumber(to)
            );
            Trace.WriteLine("Twilio create message: OK");
            // A non-null ErrorCode on the returned message is logged and turned into false;
            // exceptions from Create are not caught and reach the caller.
            if (cm.ErrorCode != null)
            {
                Trace.WriteLine("Twilio create message error:" + cm.ErrorCode.Value);
                return false;
            }
            return true;
        }

    }
}
