/*
 * Holds the SMS alert settings as a serializable data contract: a numeric provider choice, account
 * credentials and API id, the recipient, an on/off flag and two extra string fields.
 */
using System;
using System.Runtime.Serialization;

namespace SiteMonitorE.Common
{
    [Serializable()]
    [DataContract()]
    public class SMSConfig
    {
        public SMSConfig()
        {
        }

        [DataMember()]
        public int SmsProvider { get; set; }
        [DataMember()]
        public string SmsUser { get; set; }
        [DataMember()]
        public string SmsPass { get; set; }
        [DataMember()]
        public string SmsAPIID { get; set; }
        [DataMember()]
        public string SmsTo { get; set; }
        [DataMember()]

        public bool Sms { get; set; }
        [DataMember()]
        public string SmsRes1 { get; set; }
        [DataMember()]
        public string SmsRes2 { get; set; }
    }
}
