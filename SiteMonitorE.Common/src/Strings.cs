/*
 * Resolves each resource string by name through one shared ResourceManager over this assembly's
 * SiteMonitorE.Common.Strings resources, in the language set in Culture.
 */
using System.Globalization;
using System.Resources;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// The library's resource strings, read from Strings.resx.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// Built once for the type. The base name must match the embedded resource's qualified
        /// name, or lookups throw MissingManifestResourceException.
        /// </summary>
        private static readonly ResourceManager resourceMan = new ResourceManager("SiteMonitorE.Common.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// Left null, every lookup uses the thread's current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// A name missing from the resources returns null instead of throwing.
        /// </summary>
        private static string Get(string name)
        {
            return resourceMan.GetString(name, Culture);
        }

        public static string SMSLibProxy { get { return Get("SMSLibProxy"); } }
        public static string SMSLibSending { get { return Get("SMSLibSending"); } }
        public static string SMSLibReturned { get { return Get("SMSLibReturned"); } }
        public static string SMSLibException { get { return Get("SMSLibException"); } }
        public static string BudgetSMSReturned { get { return Get("BudgetSMSReturned"); } }
        public static string sms_provider_clickatell { get { return Get("sms_provider_clickatell"); } }
        public static string sms_provider_budgetsms { get { return Get("sms_provider_budgetsms"); } }
        public static string Unabletoloadpreferences { get { return Get("Unabletoloadpreferences"); } }
        /// <summary>EncDec key of the stored proxy password.</summary>
        public static string encdecdecrypt2 { get { return Get("encdecdecrypt2"); } }
        /// <summary>Timestamp of site log lines: no comma, read back by DateTime.Parse.</summary>
        public static string DateFormat { get { return Get("DateFormat"); } }
    }
}
