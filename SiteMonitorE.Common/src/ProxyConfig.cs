/*
 * Holds the proxy settings as a serializable data contract: whether to use a proxy at all and for
 * SMS sending, the proxy credentials, the address and the bypass value.
 */
using System;
using System.Runtime.Serialization;
namespace SiteMonitorE.Common
{
    [Serializable()]
    [DataContract()]
    public class ProxyConfig
    {
        public ProxyConfig()
        {
        }

        [DataMember()]
        public bool UseProxy { get; set; }
        [DataMember()]
        public bool UseProxyForSMS { get; set; }
        [DataMember()]
        public string ProxyUser { get; set; }
        [DataMember()]
        public string ProxyPass { get; set; }
        [DataMember()]
        public string ProxyAddress { get; set; }
        [DataMember()]
        public string ProxyBypass { get; set; }
    }
}
