using System;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Store proxy settings in one class
    /// Note : Bypass is a string separated by ';'
    /// </summary>
    public class ProxySettings
    {
        public string Address;
        public string User;
        public string Pass;
        public string Bypass;

        public ProxySettings()
        {
            Address = String.Empty;
            User = String.Empty;
            Pass = String.Empty;
            Bypass = String.Empty;
        }

        /// <summary>
        /// return bypass addresses.
        /// </summary>
        public string[] BypassAddresses
        {
            get
            {
                // Returns null, not an empty array, when Bypass is empty. Empty entries are
                // dropped, e.g. "a;;b;" gives { "a", "b" }.
                if (string.IsNullOrEmpty(Bypass))
                    return null;
                else
                    return Bypass.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }
}
