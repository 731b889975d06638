/*
 * Splits one flat Preferences object into four separate objects for general, proxy, SMS and e-mail
 * settings by copying fields one at a time.
 */
namespace SiteMonitorE.Common
{
    /// <summary>
    /// Wrapped preferences :) 
    /// </summary>
    public static class PreferencesWrapper
    {
        
        /// <summary>
        /// Each out object is created fresh on every call and filled by plain assignment, with no
        /// validation or conversion. A null prefs throws on the first field read. The window size
        /// and position, sortGroups, sortGroupsAsc, minReportSize and the column widths are not
        /// copied into any output.
        /// </summary>
        public static void Convert(Preferences prefs, out GeneralConfig gc, out ProxyConfig pc,
            out SMSConfig sc, out EmailConfig ec)
        {
            //general config
            gc = new GeneralConfig();
            gc.BeepFailure = prefs.beepFailure;
            gc.CheckInterval = prefs.checkInterval;
            gc.CheckUpdates = prefs.checkUpdates;
            gc.CsvLogs = prefs.csvLogs;
            gc.CustomHttpHeaders = prefs.customHttpHeaders;
            gc.Exec = prefs.exec;
            gc.FailureAfter = prefs.failureAfter;
            gc.IndividualLog = prefs.individualLog;
            gc.LogFolder = prefs.logFolder;
            gc.OneFailureEmail = prefs.oneFailureEmail;
            gc.OneFailureEmailReset = prefs.oneFailureEmailReset;
            gc.OnReSuccessEmail = prefs.onReSuccessEmail;
            gc.OnReSuccessSMS = prefs.onReSuccessSMS;
            gc.SoundFail = prefs.soundFail;
            gc.SoundFailRepeat = prefs.soundFailRepeat;
            gc.SoundRecover = prefs.soundRecover;
            gc.SoundRecoverRepeat = prefs.soundRecoverRepeat;
            gc.TcpTimeout = prefs.tcptimeout;
            gc.Timeout = prefs.timeout;
            gc.Truncate = prefs.truncate;
            gc.UiCulture = prefs.uiCulture;
            gc.Unlock = prefs.unlock;
            gc.HttpsProtSsl3 = prefs.HttpsProtSsl3;
            gc.HttpsProtTls = prefs.HttpsProtTls;
            gc.HttpsProtTls11 = prefs.HttpsProtTls11;
            gc.HttpsProtTls12 = prefs.HttpsProtTls12;
            gc.AllowUserRegistration = prefs.AllowUserRegistration;
            gc.UnAuthWebAccess = prefs.UnAuthWebAccess;

            // Proxy values are copied even when UseProxy is false, so callers must check that flag
            // themselves.
            pc = new ProxyConfig();
            pc.ProxyAddress = prefs.proxyAddress;
            pc.ProxyBypass = prefs.proxyBypass;
            // The password is copied unchanged. Preferences.GetProxySettings instead passes
            // proxyPass through EncDec.decrypt and blanks the user when the password is empty.
            pc.ProxyPass = prefs.proxyPass;
            pc.ProxyUser = prefs.proxyUser;
            pc.UseProxy = prefs.useProxy;
            pc.UseProxyForSMS = prefs.useProxyForSMS;

            sc = new SMSConfig();
            sc.Sms = prefs.sms;
            sc.SmsAPIID = prefs.smsAPIID;
            sc.SmsPass = prefs.smsPass;
            sc.SmsProvider = prefs.smsProvider;
            sc.SmsRes1 = prefs.smsRes1;
            sc.SmsRes2 = prefs.smsRes2;
            sc.SmsTo = prefs.smsTo;
            sc.SmsUser = prefs.smsUser;

            ec = new EmailConfig();
            ec.EmailAddrFrom = prefs.emailAddrFrom;
            ec.EmailAddrTo = prefs.emailAddrTo;
            ec.Emailpass = prefs.emailpass;
            // The raw int stored in preferences is copied, with no enum conversion here.
            ec.Emailporto = prefs.emailporto;
            ec.Emailssl = prefs.emailssl;
            ec.Emailuser = prefs.emailuser;
            ec.SmtpServer = prefs.smtpServer;
            
        }
    }

}
