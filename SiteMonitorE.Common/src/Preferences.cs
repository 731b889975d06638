using System;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;
using System.Threading;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Preferences class, stores and reads SMEConfig.xml
    /// </summary>
    [Serializable]
    public class Preferences
    {
        /// <summary>
        /// File name only; every Load and Save variant takes the full path from the caller.
        /// </summary>
        public const string PrefFileName = "smeconfig.xml";

        /// <summary>
        /// Public fields are serialized by XmlSerializer under their own names. Initializers serve
        /// as defaults for elements missing from older files. Renaming a field drops its stored
        /// value from existing smeconfig.xml files.
        /// </summary>
        public int checkInterval = 30;
        public int timeout = 100000;  //in milliseconds
        public int tcptimeout = 2000;  // in milliseconds
        public int failureAfter = 0;
        public bool individualLog = true;     //creates a separate log file for each site. Otherwise site and timestamp written into one log file.
        public string logFolder = String.Empty;   //Logs folder. Defaults to ..\Logs
        public string exec = String.Empty;
        public int emailporto;    //how e-mail is sent: an EmailPorto value
        public int minReportSize = 550;  //Min size of Report window
        public string emailAddrFrom = String.Empty;
        public string emailAddrTo = String.Empty;
        public string smtpServer = String.Empty;
        public string emailuser = String.Empty;
        public string emailpass = String.Empty;
        public bool emailssl = false;
        public int sizex;
        public int sizey;
        public int topx = -1;
        public int topy = -1;
        public bool sortGroups = false;
        public bool sortGroupsAsc = true;
        public int truncate = 5;              //truncate logs to keep disk space
        public int col1size;             // column width for the site column
        public int col2size;             // column width for the latest hit column
        public int col3size;             // column width for the latest result column
        public int col4size;             //column widht for the IP column
        public bool csvLogs = true;           //produce .CSV logs
        public bool beepFailure = false;
        public bool sms = false;
        public int smsProvider = 1;
        public string smsUser = String.Empty;
        public string smsPass = String.Empty;
        public string smsAPIID = String.Empty;
        public string smsTo = String.Empty;       //The mobile number for the SMS to be sent to when the website goes down.
        public string smsRes1 = String.Empty;
        public string smsRes2 = String.Empty;
        public string unlock = String.Empty;
        public bool onReSuccessEmail = false;
        public bool onReSuccessSMS = false;
        public bool oneFailureEmail = false;
        public int oneFailureEmailReset = 10;  // reset oneFailureEmail counter after x hours :)  if we're down, we got an email, after 10 hours assume we're still down so we need to be informed.
        public bool useProxyForSMS = true;
        public bool useProxy = false;
        public string proxyUser = String.Empty;
        public string proxyPass = String.Empty;
        public string proxyAddress = String.Empty;
        public string proxyBypass = String.Empty;
        public string soundFail = String.Empty;
        public string soundRecover = String.Empty;
        public int soundFailRepeat = 1;
        public int soundRecoverRepeat = 1;
        public string customHttpHeaders = String.Empty;
        public string uiCulture = String.Empty;
        public bool checkUpdates = true;
        public bool HttpsProtSsl3 = true;
        public bool HttpsProtTls = true;
        public bool HttpsProtTls11 = true;
        public bool HttpsProtTls12 = true;
        public bool AllowUserRegistration = true;
        public bool UnAuthWebAccess = false;

        public Preferences()
        {
        }

        /// <summary>
        /// Loads preferences from file
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>
        public static Preferences Load(string fname)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                using (StreamReader reader = new StreamReader(fname))
                {
                    return (Preferences)serializer.Deserialize(reader);
                }
            }
            catch (FileNotFoundException)
            {
                // A missing file is created with defaults, which are then returned.
                Preferences pc = new Preferences();
                Save(fname, pc);
                return pc;
            }
            catch (Exception)
            {
                // Any other failure returns defaults and leaves the file untouched, so Load never
                // throws.
                return new Preferences();
            }
        }

        /// <summary>
        /// internal, static loader function
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
        private static Preferences __Load(string p)
        {
            // Unlike Load, only a missing file is handled here. Every other exception reaches
            // LoadWithRetry, which is what lets it retry.
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                using (StreamReader reader = new StreamReader(p))
                {
                    return (Preferences)serializer.Deserialize(reader);
                }
            }
            catch (FileNotFoundException)
            {
                Preferences pc = new Preferences();
                Save(p, pc);
                return pc;
            }
        }

        /// <summary>
        /// Load preferences with retry
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>
        public static Preferences LoadWithRetry(string fname)
        {
            Preferences pr = null;
            int retries = 0;
            // At most four __Load attempts are made. Each failure is followed by a 5 ms sleep,
            // about 20 ms in all.
            while (pr == null)
            {
                retries++;
                try
                {
                    pr = __Load(fname);
                }
                catch (Exception)
                {
                    Thread.Sleep(5);  //5 ms
                    Trace.WriteLine(Strings.Unabletoloadpreferences);
                }

                // On the fourth pass Preferences.Load is called whatever that attempt returned.
                // The loop therefore ends there at the latest and never throws.
                if (retries > 3)
                {
                    // finally...
                    pr = Preferences.Load(fname);
                    break;
                }
            }

            return pr;
        }

        /// <summary>
        /// Save preferences to file
        /// </summary>
        /// <param name="fname"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool Save(string fname, Preferences p)
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Preferences));
                using (StreamWriter writer = new StreamWriter(fname))
                {
                    serializer.Serialize(writer, p);
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Returns null when useProxy is false, so callers treat null as no proxy.
        /// </summary>
        public static ProxySettings GetProxySettings(Preferences preferences)
        {
            if (!preferences.useProxy)
                return null;
            ProxySettings ps = new ProxySettings();
            ps.Address = preferences.proxyAddress;
            ps.User = preferences.proxyUser;
            ps.Bypass = preferences.proxyBypass;

            // Without a stored password the user name is cleared too, so no user-only credential
            // is built.
            if (string.IsNullOrEmpty(preferences.proxyPass))
            {
                ps.User = string.Empty;
                ps.Pass = string.Empty;
            }
            else
            {
                using (SwapCulture.Swap(preferences.uiCulture))
                {
                    // proxyPass is kept in its EncDec form; Pass receives the EncDec.decrypt
                    // result, computed inside the SwapCulture scope for uiCulture.
                    ps.Pass = EncDec.decrypt(preferences.proxyPass, SiteMonitorE.Common.Strings.encdecdecrypt2);
                }
            }
            return ps;
        }
    }
}
