using System;
using System.Data;
using System.Security.Cryptography;
using System.IO.Compression;
using Microsoft.Win32;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Trial code used to detect valid trial status
    /// </summary>
    public class Trial
    {
        public const int MaxDays = 30;

        /// <summary>
        /// Creates the initial installation trail timestamp.
        /// Call this method on first run to initialize the registry
        /// tracking key. This is also used by the trial.
        /// </summary>
        public static void SetTrial()
        {            
            // Writing under HKLM needs administrative rights; without them CreateSubKey throws.
            RegistryKey loKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SiteMonitorE2\\");
            // Only the key's existence is checked. An existing key without TimeStampTicks is left
            // untouched.
            if (loKey == null)
            {                
                // *** Key does not exist - create a new one
                loKey = Registry.LocalMachine.CreateSubKey("SOFTWARE\\SiteMonitorE2\\");
                
                // *** Write the date out in ticks which we can convert
                // *** back to a date for checking
                loKey.SetValue("TimeStampTicks", DateTime.Now.Ticks);
                
                loKey.Close();                
                return;
            }

            // *** Close the key - timestamp exists
            loKey.Close();            
        }

        /// <summary>
        ///  Returns true if the trial has expired (false otherwise)
        /// </summary>
        public static bool TrialExpired()
        {
            RegistryKey loKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SiteMonitorE2\\");
            if (loKey == null)
            {
                SetTrial();
                loKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SiteMonitorE2\\");
            }
            // A missing value reads as null, and Convert.ToInt64(null) gives 0 ticks, which is
            // year 1.
            long lnTime = Convert.ToInt64(loKey.GetValue("TimeStampTicks"));
            loKey.Close();

            DateTime ldStart = new DateTime(lnTime);

            // Rejects timestamps before 2007, including the 0-tick result of a missing value.
            if (ldStart.Year < 2007)
            {
                throw (new ApplicationException("Invalid license installation timestamp. If you are reinstalling this software contact the vendor at support@vendor.example. In the meantime feel free to continue to use the software - the only effect is that the trial will probably run longer rather than shorter."));
            }

            // Compares local times. A start at 10:00 on day 0 expires just after 10:00 on day 30.
            DateTime ldEnd = ldStart.AddDays(MaxDays);
            if (DateTime.Now > ldEnd)
                return true;
            else
                return false;                        
        }

        /// <summary>
        /// Returns the number of days left until the trial expires. Be sure to check
        /// for TrialExipred to see whether the trial is expired.
        /// </summary>
        public static int DaysLeft()
        {
            RegistryKey loKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SiteMonitorE2\\");
            // Unlike TrialExpired, this never creates the key.
            if (loKey == null)
                return 0;
                        
            
            long lnTime = Convert.ToInt64(loKey.GetValue("TimeStampTicks"));
            loKey.Close();


            DateTime ldStart = new DateTime(lnTime);                        
            TimeSpan loSpan = DateTime.Now - ldStart;
            // Rounds to nearest with ties to even: 2.5 days gives 2 and 2.6 gives 3. A missing
            // value gives far more than MaxDays, so 0.
            int lnDaysUsed = Convert.ToInt32(loSpan.TotalDays);
            if (lnDaysUsed > MaxDays)
                return 0;
            return MaxDays - lnDaysUsed;
        }


    }
}
