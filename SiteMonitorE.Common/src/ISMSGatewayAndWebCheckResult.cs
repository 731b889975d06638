using System.ServiceModel;
using System.Web;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.IO.Compression;
using Twilio;
using MessageBird;

namespace SiteMonitorE.Common
{
    public interface ISMSGateway
    {
        string SMSGatewayName { get; }
        string SMSGatewayURL { get; }

        bool SendSMS(string user, string pass, string api, string to, string msg);
        /// <summary>
        /// Same as the overload above, but sends through the given proxy settings.
        /// </summary>
        bool SendSMS(string user, string pass, string api, string to, string msg, ProxySettings proxy);
    }

    /// <summary>
    /// Failure outcomes are negative (Failed -1, Timeout -2) and the others are positive.
    /// </summary>
    public enum WebCheckResult
    {
        // Success and Unknown are names of OK and Timeout. Declared in this order, ToString()
        // gives the names above the aliases under Mono.
        Failed = -1,
        Success = 1,
        OK = 1,
        NoMatch = 2,
        None = 3,
        Unknown = -2,
        Timeout = -2,
        ERROR = Failed,
        Warning = NoMatch,
        NA = None
    }
}
