/*
 * Holds the settings for one monitored address as a data contract property bag: its request
 * details, credentials and notification switches. Every property is a DataMember, and the class
 * has no behavior of its own.
 */
using System;
using System.Runtime.Serialization;

namespace SiteMonitorE.Common
{
    [Serializable]
    [DataContract]
    public class MonitorURL
    {
        /// <summary>
        /// Nothing is initialized. Enabled, EmailEnabled and SMSEnabled start false, Interval
        /// starts at zero, and every string, Verb and ContentType included, starts null until a
        /// caller sets it.
        /// </summary>
        public MonitorURL()
        {
        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string URL { get; set; }
        [DataMember]
        public string Txt { get; set; }
        [DataMember]
        public string StatusCodeMatch { get; set; }
        [DataMember]
        public bool Enabled { get; set; }
        [DataMember]
        public bool EmailEnabled { get; set; }
        [DataMember]
        public bool SMSEnabled { get; set; }
        [DataMember]
        public string SMSAdditional { get; set; }
        [DataMember]
        public string EmailAdditional { get; set; }
        [DataMember]
        public int Interval { get; set; }
        [DataMember]
        public bool ECredentials { get; set; }
        [DataMember]
        public string EUser { get; set; }
        [DataMember]
        public string EPassword { get; set; }
        [DataMember]
        public string Verb { get; set; }
        [DataMember]
        public string ContentType { get; set; }
        [DataMember]
        public bool AllowAutoRedirect { get; set; }
        [DataMember]
        public string Headers { get; set; }
        [DataMember]
        public string SendData { get; set; }
    }
}
