using System;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Stand-in for the licence key check: no key scheme is part of this code, so every key is
    /// refused and the 30-day trial (Trial) stays in force.
    /// </summary>
    public static class KeyDE
    {
        /// <summary>
        /// Never throws; hands the key on as it was typed.
        /// </summary>
        public static string DecodeKey(string key)
        {
            return key ?? string.Empty;
        }

        /// <summary>
        /// Refuses every key.
        /// </summary>
        public static bool CheckKey(string decoded)
        {
            return false;
        }
    }
}
