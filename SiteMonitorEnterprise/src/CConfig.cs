/*
 * Serves the program's settings as a single shared instance, and Start must run first, since every
 * file path is built from the data folder it records. Each Get reloads the whole preferences file,
 * splits it into four section objects and returns one of them. Each Set reloads the file,
 * overwrites only the sections it is given and saves the whole file back. Maintenance windows live
 * in a file of their own and are copied property by property between the wire type
 * MaintenanceConfig and the stored MaintenanceWindow; this class sets their ID and LastModify
 * itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using SiteMonitorE.Common;

namespace SiteMonitorEnterprise
{
    /// <summary>
    /// The Config service: the four sections of Data/smeconfig.xml, which the service reads every
    /// tick, the maintenance windows of Data/maintenance.xml, and the connection and e-mail tests.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CConfig : ICConfig
    {
        /// <summary>
        /// Set by Start to rootDir/Data. Before Start it is null, so PrefFile and MaintenanceFile
        /// would pass null to Path.Combine, which throws ArgumentNullException.
        /// </summary>
        private string dataPath;

        public string Name { get { return "Config"; } }

        public Type WCFContract { get { return typeof(ICConfig); } }

        /// <summary>
        /// Only records the folder and always returns true; nothing is read here, so a missing
        /// folder or file first shows up on the first load or save.
        /// </summary>
        public bool Start(string rootDir)
        {
            dataPath = Path.Combine(rootDir, "Data");
            return true;
        }

        public bool Stop() { return true; }

        public bool Test() { return true; }

        #region Preferences
        private string PrefFile { get { return Path.Combine(dataPath, Preferences.PrefFileName); } }

        /// <summary>
        /// Every Get below goes through this method, so each one rereads the file and discards
        /// three of the four sections. Note that the out order here is gc, pc, sc, ec, while Save
        /// takes gc, pc, ec, sc.
        /// </summary>
        private void Load(out GeneralConfig gc, out ProxyConfig pc, out SMSConfig sc, out EmailConfig ec)
        {
            PreferencesWrapper.Convert(Preferences.LoadWithRetry(PrefFile), out gc, out pc, out sc, out ec);
        }

        /// <summary>
        /// Read-modify-write on the whole file: a section passed as null keeps its stored values.
        /// For example, SetProxyConfig(pc) leaves the general, SMS and e-mail settings as they
        /// were. Within a given section every field is copied as is, nulls included.
        /// </summary>
        private void Save(GeneralConfig gc, ProxyConfig pc, EmailConfig ec, SMSConfig sc)
        {
            Preferences p = Preferences.LoadWithRetry(PrefFile);
            if (gc != null)
            {
                p.beepFailure = gc.BeepFailure;
                p.checkInterval = gc.CheckInterval;
                p.checkUpdates = gc.CheckUpdates;
                p.csvLogs = gc.CsvLogs;
                p.customHttpHeaders = gc.CustomHttpHeaders;
                p.exec = gc.Exec;
                p.failureAfter = gc.FailureAfter;
                p.individualLog = gc.IndividualLog;
                p.logFolder = gc.LogFolder;
                p.oneFailureEmail = gc.OneFailureEmail;
                p.oneFailureEmailReset = gc.OneFailureEmailReset;
                p.onReSuccessEmail = gc.OnReSuccessEmail;
                p.onReSuccessSMS = gc.OnReSuccessSMS;
                p.soundFail = gc.SoundFail;
                p.soundFailRepeat = gc.SoundFailRepeat;
                p.soundRecover = gc.SoundRecover;
                p.soundRecoverRepeat = gc.SoundRecoverRepeat;
                p.tcptimeout = gc.TcpTimeout;
                p.timeout = gc.Timeout;
                p.truncate = gc.Truncate;
                p.uiCulture = gc.UiCulture;
                p.unlock = gc.Unlock;
                p.HttpsProtSsl3 = gc.HttpsProtSsl3;
                p.HttpsProtTls = gc.HttpsProtTls;
                p.HttpsProtTls11 = gc.HttpsProtTls11;
                p.HttpsProtTls12 = gc.HttpsProtTls12;
                p.AllowUserRegistration = gc.AllowUserRegistration;
                p.UnAuthWebAccess = gc.UnAuthWebAccess;
            }
            if (pc != null)
            {
                p.proxyAddress = pc.ProxyAddress;
                p.proxyBypass = pc.ProxyBypass;
                p.proxyPass = pc.ProxyPass;
                p.proxyUser = pc.ProxyUser;
                p.useProxy = pc.UseProxy;
                p.useProxyForSMS = pc.UseProxyForSMS;
            }
            if (sc != null)
            {
                p.sms = sc.Sms;
                p.smsAPIID = sc.SmsAPIID;
                p.smsPass = sc.SmsPass;
                p.smsProvider = sc.SmsProvider;
                p.smsRes1 = sc.SmsRes1;
                p.smsRes2 = sc.SmsRes2;
                p.smsTo = sc.SmsTo;
                p.smsUser = sc.SmsUser;
            }
            if (ec != null)
            {
                p.emailAddrFrom = ec.EmailAddrFrom;
                p.emailAddrTo = ec.EmailAddrTo;
                // This is the same field SendTestEmail runs through EncDec.decrypt, so it is
                // stored exactly as the caller sends it.
                p.emailpass = ec.Emailpass;
                p.emailporto = ec.Emailporto;
                p.emailssl = ec.Emailssl;
                p.emailuser = ec.Emailuser;
                p.smtpServer = ec.SmtpServer;
            }
            Preferences.Save(PrefFile, p);
        }

        public GeneralConfig GetGeneralConfig()
        {
            GeneralConfig gc; ProxyConfig pc; SMSConfig sc; EmailConfig ec;
            Load(out gc, out pc, out sc, out ec);
            return gc;
        }

        public ProxyConfig GetProxyConfig()
        {
            GeneralConfig gc; ProxyConfig pc; SMSConfig sc; EmailConfig ec;
            Load(out gc, out pc, out sc, out ec);
            return pc;
        }

        public SMSConfig GetSMSConfig()
        {
            GeneralConfig gc; ProxyConfig pc; SMSConfig sc; EmailConfig ec;
            Load(out gc, out pc, out sc, out ec);
            return sc;
        }

        public EmailConfig GetEmailConfig()
        {
            GeneralConfig gc; ProxyConfig pc; SMSConfig sc; EmailConfig ec;
            Load(out gc, out pc, out sc, out ec);
            return ec;
        }

        /// <summary>
        /// Each single-section setter passes null for the other three sections, which Save then
        /// leaves untouched.
        /// </summary>
        public void SetGeneralConfig(GeneralConfig gc) { Save(gc, null, null, null); }

        public void SetProxyConfig(ProxyConfig pc) { Save(null, pc, null, null); }

        public void SetEmailConfig(EmailConfig ec) { Save(null, null, ec, null); }

        public void SetSMSConfig(SMSConfig sc) { Save(null, null, null, sc); }

        /// <summary>
        /// Any of the four arguments may be null to keep that section as stored.
        /// </summary>
        public void SetAllConfig(GeneralConfig gc, ProxyConfig pc, EmailConfig ec, SMSConfig sc) { Save(gc, pc, ec, sc); }
        #endregion

        #region testing
        /// <summary>
        /// Fetches url once with the client that SiteCheck.getWebClient returns, using the stored
        /// proxy when GetProxySettings gives one. The result is true only if DownloadString
        /// returns. Any exception, such as a malformed url, a DNS failure or an HTTP error status,
        /// gives false with its message in error.
        /// </summary>
        public bool TestConnection(string url, out string error)
        {
            error = null;
            try
            {
                ProxySettings ps = Preferences.GetProxySettings(Preferences.LoadWithRetry(PrefFile));
                using (TWebClient wc = SiteCheck.getWebClient())
                {
                    // The second argument makes the proxy bypass local addresses. The stored user
                    // and password become the proxy credentials.
                    if (ps != null)
                        wc.Proxy = new WebProxy(ps.Address, true, ps.BypassAddresses, new NetworkCredential(ps.User, ps.Pass));
                    wc.DownloadString(url);
                }
                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Uses the settings passed in ec, not the stored ones, so unsaved settings can be tried.
        /// SMTP sends without credentials. SMTPCred sends with the user, the decrypted password and
        /// the SSL flag. Any other EmailPorto value goes through GMailSender with Emailuser as the
        /// account.
        /// </summary>
        public bool SendTestEmail(EmailPorto emailporto, EmailConfig ec, out string error)
        {
            string subject = "SiteMonitor Enterprise Test Email";
            string body = "This is a test email sent by SiteMonitor Enterprise.";
            try
            {
                // A null or empty password is passed on as empty rather than decrypted.
                string pass = string.IsNullOrEmpty(ec.Emailpass) ? string.Empty : EncDec.decrypt(ec.Emailpass, "<EMAIL_PASSWORD_KEY>");
                switch (emailporto)
                {
                    case EmailPorto.SMTP:
                        return Utilities.SendEmail(body, ec.SmtpServer, ec.EmailAddrTo, ec.EmailAddrFrom, subject, out error);
                    case EmailPorto.SMTPCred:
                        return Utilities.SendEmail(body, ec.SmtpServer, ec.EmailAddrTo, ec.EmailAddrFrom, ec.Emailuser, pass, subject, ec.Emailssl, out error);
                    default:
                        return GMailSender.SendEmail(ec.Emailuser, pass, ec.EmailAddrTo, subject, body, out error);
                }
            }
            catch (Exception ex)
            {
                // Exceptions thrown here, for example from decrypt or from a null ec, become false
                // plus their message. Failures the senders detect themselves come back through
                // their own error output.
                error = ex.Message;
                return false;
            }
        }
        #endregion

        #region Maintenances
        private string MaintenanceFile { get { return Path.Combine(dataPath, Maintenance.MaintenanceFileName); } }

        /// <summary>
        /// MaintenanceConfig and MaintenanceWindow hold the same properties: copies them by name.
        /// </summary>
        private static T Copy<T>(object from) where T : new()
        {
            T to = new T();
            // Each public property of T is read from the same-named property of from's type. If
            // from's type has no such property, GetProperty returns null and the call throws
            // NullReferenceException.
            foreach (var p in typeof(T).GetProperties())
                p.SetValue(to, from.GetType().GetProperty(p.Name).GetValue(from, null), null);
            return to;
        }

        public bool AddMaintenanceWindow(MaintenanceConfig mc)
        {
            Maintenance m = Maintenance.Load(MaintenanceFile);
            MaintenanceWindow w = Copy<MaintenanceWindow>(mc);
            // Any ID and LastModify in mc are overwritten, so each call adds a new window with a
            // fresh GUID; adding the same mc twice stores two windows.
            w.ID = Guid.NewGuid().ToString();
            w.LastModify = DateTime.Now;
            m.Windows.Add(w);
            return Maintenance.Save(MaintenanceFile, m);
        }

        public MaintenanceConfig[] GetMaintenanceConfig()
        {
            // An empty window list gives an empty array.
            return Maintenance.Load(MaintenanceFile).Windows.Select(w => Copy<MaintenanceConfig>(w)).ToArray();
        }

        public MaintenanceConfig GetMaintenanceWindow(string id)
        {
            // Returns the first window with a matching ID; an unknown or null id gives null.
            MaintenanceWindow w = Maintenance.Load(MaintenanceFile).Windows.FirstOrDefault(x => x.ID == id);
            return w == null ? null : Copy<MaintenanceConfig>(w);
        }

        public bool DeleteMaintenanceConfig(string ID)
        {
            Maintenance m = Maintenance.Load(MaintenanceFile);
            // The && short-circuits: when no window matches, the file is not rewritten and the
            // result is false. Every window sharing that ID is removed in one call.
            return m.Windows.RemoveAll(x => x.ID == ID) > 0 && Maintenance.Save(MaintenanceFile, m);
        }

        public bool UpdateMaintenanceConfig(MaintenanceConfig mc)
        {
            Maintenance m = Maintenance.Load(MaintenanceFile);
            // The matching window is replaced wholesale by a copy of mc, so its ID stays mc.ID.
            // When nothing matches, the result is false and nothing is written.
            int i = m.Windows.FindIndex(x => x.ID == mc.ID);
            if (i < 0)
                return false;
            m.Windows[i] = Copy<MaintenanceWindow>(mc);
            // Only LastModify is refreshed here; unlike in AddMaintenanceWindow, the ID is taken
            // from the caller.
            m.Windows[i].LastModify = DateTime.Now;
            return Maintenance.Save(MaintenanceFile, m);
        }
        #endregion
    }
}
