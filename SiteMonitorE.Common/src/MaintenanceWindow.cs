/*
 * Describes one maintenance window and decides whether it covers the current moment for a group. A
 * window matches when the group equals Group, ignoring case, and local now lies in [WindowStart,
 * WindowEnd). Now must also fall within the optional daily time range, and the flag for today's
 * weekday must be set. DoesApply also returns false for windows flagged CheckButNoNotif, while
 * DoesApplyNotify ignores that flag.
 */
using System;

namespace SiteMonitorE.Common
{
    [Serializable]
    public class MaintenanceWindow
    {
        /// <summary>
        /// Every weekday is enabled and both time-of-day bounds are set to midnight, which turns
        /// the daily range off. WindowStart and WindowEnd stay at DateTime.MinValue, an empty
        /// range, so a new window matches nothing until they are set.
        /// </summary>
        public MaintenanceWindow()
        {
            this.LastModify = DateTime.Now;
            this.Name = "Maintenance Window";
            this.Desc = String.Empty;
            this.SetBy = String.Empty;
            this.Group = String.Empty;
            this.AppliesToMonday = true;
            this.AppliesToTuesday = true;
            this.AppliesToWednesday = true;
            this.AppliesToThursday = true;
            this.AppliesToFriday = true;
            this.AppliesToSaturday = true;
            this.AppliesToSunday = true;
            this.TimeStart = new DateTime(2000, 01, 01, 00, 00, 00);
            this.TimeEnd = new DateTime(2000, 01, 01, 00, 00, 00);
            this.CheckButNoNotif = false;
        }

        public string ID { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public string SetBy { get; set; }

        public DateTime LastModify { get; set; }
        public DateTime WindowStart { get; set; }
        public DateTime WindowEnd { get; set; }

        public DateTime TimeStart { get; set; }
        public DateTime TimeEnd { get; set; }

        public bool AppliesToMonday { get; set; }
        public bool AppliesToTuesday { get; set; }
        public bool AppliesToWednesday { get; set; }
        public bool AppliesToThursday { get; set; }
        public bool AppliesToFriday { get; set; }
        public bool AppliesToSaturday { get; set; }
        public bool AppliesToSunday { get; set; }

        public string Group { get; set; }

        public bool CheckButNoNotif { get; set; }

        /// <summary>
        /// Maps the date's weekday to its AppliesTo flag: a Wednesday returns AppliesToWednesday.
        /// </summary>
        private bool DoesApply(DateTime pDate)
        {
            switch (pDate.DayOfWeek)
            {
                case DayOfWeek.Monday:
                    if (this.AppliesToMonday) return true;
                    break;
                case DayOfWeek.Tuesday:
                    if (this.AppliesToTuesday) return true;
                    break;
                case DayOfWeek.Wednesday:
                    if (this.AppliesToWednesday) return true;
                    break;
                case DayOfWeek.Thursday:
                    if (this.AppliesToThursday) return true;
                    break;
                case DayOfWeek.Friday:
                    if (this.AppliesToFriday) return true;
                    break;
                case DayOfWeek.Saturday:
                    if (this.AppliesToSaturday) return true;
                    break;
                case DayOfWeek.Sunday:
                    if (this.AppliesToSunday) return true;
                    break;
            }
            return false;
        }

        private bool IsInWindow(string pGroup)
        {
            DateTime d = DateTime.Now;
            if ((d >= this.WindowStart) && (d < this.WindowEnd))
            {
                // If either bound is exactly 00:00:00, the daily range is skipped and only the
                // date range and the weekday count. Otherwise both bounds are rebuilt on today's
                // date. With 09:00 to 17:00 and now 12:30, now lies in [09:00, 17:00) and the
                // weekday decides; at 17:00 or later the result is false.
                if (this.TimeStart.ToString("HHmmss") != "000000" && this.TimeEnd.ToString("HHmmss") != "000000")
                {
                    DateTime tstart = new DateTime(d.Year, d.Month, d.Day, this.TimeStart.Hour, this.TimeStart.Minute, this.TimeStart.Second);
                    DateTime tend = new DateTime(d.Year, d.Month, d.Day, this.TimeEnd.Hour, this.TimeEnd.Minute, this.TimeEnd.Second);

                    if ((d >= tstart) && (d < tend))
                    {
                        return DoesApply(d);
                    }
                }
                else
                {
                    return DoesApply(d);
                }
            }

            return false;
        }

        public bool DoesApply(string group)
        {
            if (String.Equals(group, this.Group, StringComparison.InvariantCultureIgnoreCase))
            {
                if (this.CheckButNoNotif) return false;
                return IsInWindow(group);
            }
            return false;
        }

        /// <summary>
        /// Returns true whenever the group matches and the window is active, whatever
        /// CheckButNoNotif holds.
        /// </summary>
        public bool DoesApplyNotify(string group)
        {
            if (String.Equals(group, this.Group, StringComparison.InvariantCultureIgnoreCase))
            {
                bool res = IsInWindow(group);
                if (res && this.CheckButNoNotif) return true;
                return res;
            }
            return false;
        }
    }
}
