/*
 * Carries the same fields as MaintenanceWindow in data contract form, each marked DataMember. It
 * has neither that class's constructor defaults nor its window-matching logic.
 */
using System;
using System.Runtime.Serialization;

namespace SiteMonitorE.Common
{
    [Serializable]
    [DataContract]
    public class MaintenanceConfig
    {
        /// <summary>
        /// Unlike MaintenanceWindow's constructor, this one sets nothing. Every AppliesTo flag
        /// starts false, every DateTime starts at DateTime.MinValue and every string starts null,
        /// so a window given these values would apply on no weekday.
        /// </summary>
        public MaintenanceConfig()
        {
            
        }

        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Desc { get; set; }
        [DataMember]
        public string SetBy { get; set; }

        [DataMember]
        public DateTime LastModify { get; set; }
        [DataMember]
        public DateTime WindowStart { get; set; }
        [DataMember]
        public DateTime WindowEnd { get; set; }

        [DataMember]
        public DateTime TimeStart { get; set; }
        [DataMember]
        public DateTime TimeEnd { get; set; }

        [DataMember]
        public bool AppliesToMonday { get; set; }
        [DataMember]
        public bool AppliesToTuesday { get; set; }
        [DataMember]
        public bool AppliesToWednesday { get; set; }
        [DataMember]
        public bool AppliesToThursday { get; set; }
        [DataMember]
        public bool AppliesToFriday { get; set; }
        [DataMember]
        public bool AppliesToSaturday { get; set; }
        [DataMember]
        public bool AppliesToSunday { get; set; }

        [DataMember]
        public string Group { get; set; }

        [DataMember]
        public bool CheckButNoNotif { get; set; }
    }
}
