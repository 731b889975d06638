/*
 * Holds application-wide settings as a plain property bag serialized through a data contract.
 * Every property is marked DataMember, so all of them travel with the contract, and nothing here
 * validates them or links one to another.
 */
using System;
using System.Runtime.Serialization;

namespace SiteMonitorE.Common
{
    [Serializable]
    [DataContract]
    public class GeneralConfig
    {
        /// <summary>
        /// The constructor sets nothing, so a fresh instance has false flags, zero numbers (every
        /// timeout, interval and count included) and null strings until a loader or caller fills
        /// them.
        /// </summary>
        public GeneralConfig()
        {
        }

        [DataMember]
        public bool CheckUpdates { get; set; }
        [DataMember]
        public int CheckInterval { get; set; }
        [DataMember]
        public int Timeout { get; set; }
        [DataMember]
        public int TcpTimeout { get; set; }
        [DataMember]
        public bool IndividualLog { get; set; }
        [DataMember]
        public string LogFolder { get; set; }
        [DataMember]
        public string Exec { get; set; }
        [DataMember]
        public int FailureAfter { get; set; }
        [DataMember]
        public int Truncate { get; set; }
        [DataMember]
        public bool CsvLogs { get; set; }
        [DataMember]
        public bool BeepFailure { get; set; }
        [DataMember]
        public string Unlock { get; set; }
        [DataMember]
        public bool OnReSuccessEmail { get; set; }
        [DataMember]
        public bool OnReSuccessSMS { get; set; }
        [DataMember]
        public bool OneFailureEmail { get; set; }
        [DataMember]
        public int OneFailureEmailReset { get; set; }
        [DataMember]
        public string SoundFail { get; set; }
        [DataMember]
        public string SoundRecover { get; set; }
        [DataMember]
        public int SoundFailRepeat { get; set; }
        [DataMember]
        public int SoundRecoverRepeat { get; set; }
        [DataMember]
        public string CustomHttpHeaders { get; set; }
        [DataMember]
        public string UiCulture { get; set; }

        /// <summary>
        /// The four HTTPS protocol flags are independent booleans. This class does not combine them
        /// or require any of them to be true, so whoever applies them must handle all four being
        /// false.
        /// </summary>
        [DataMember]
        public bool HttpsProtSsl3 { get; set; }
        [DataMember]
        public bool HttpsProtTls { get; set; }
        [DataMember]
        public bool HttpsProtTls11 { get; set; }
        [DataMember]
        public bool HttpsProtTls12 { get; set; }
        [DataMember]
        public bool AllowUserRegistration { get; set; }
        [DataMember]
        public bool UnAuthWebAccess { get; set; }
    }
}
