/*
 * Runs the periodic site and host checks for the Windows service. Start prepares the Data and log
 * folders, the preferences file, the URL list file and the license state, and watches Data for
 * request files. PreInit seeds the WCF status service with every listed row. Tick is the timer
 * callback. It reloads preferences and the URL list, runs CheckRow on each enabled row whose
 * interval has elapsed, and feeds results to RunNotifications, the site logs, the status service
 * and currentstatus.xml. Per-URL dictionaries, guarded by a lock on urlCheck, carry state between
 * passes, and Start must run first because it sets _URLFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SiteMonitorEnterprise.SiteMonitorEnterprise.WCFService;
using SiteMonitorE.Common;


namespace SiteMonitorEnterprise
{
    /// <summary>
    /// The heart of the service, periodically checks the set of 
    /// URLs in the URL list.
    /// </summary>
    public class SitesWork
    {
        /// <summary>
        /// File holder for the URL List
        /// </summary>
        private string _URLFile = null;
        /// <summary>
        /// Determines if this is the Full Version of the program
        /// </summary>
        private bool fullVersion = false;
        /// <summary>
        /// Provides access to the Windows Event Log
        /// </summary>
        private EventLog eventLog = null;
        /// <summary>
        /// Folder named Data under the executable folder; it holds smeconfig.xml, SME_sites.xml,
        /// currentstatus.xml, the maintenance file and the watched *.txt request files.
        /// </summary>
        private string dataPath;
        /// <summary>
        /// Starts as Logs under the executable folder; Start and every Tick replace it with
        /// preferences.logFolder, so Stop writes to whichever folder was last configured.
        /// </summary>
        private string logPath;
        /// <summary>
        /// Held in a field so the watcher lives as long as this object and keeps raising
        /// fsw_Created.
        /// </summary>
        private FileSystemWatcher fsw;

        /// <summary>
        /// Built in the constructor and rebuilt at the start of each check pass in Tick, so edits
        /// to the template files in dataPath apply on the next pass; NotificationEMAIL reads it.
        /// </summary>
        private EmailNotificationTemplate emt = null;
        /// <summary>
        /// Supplies the host and RemotingPort for the /Status endpoint and the WebPort for the
        /// local ping in Tick.
        /// </summary>
        private PortConf portsConfiguration;

        #region SitesWork - Constructor
        /// <summary>
        /// Constructor for the Object
        /// </summary>
        /// <param name="eventlog">This is the EventLog Window Service Access Object</param>
        /// <param name="portsConfig">Ports Configuration</param>
        /// <param name="service">Parent Windows Service</param>
        public SitesWork(EventLog eventlog, PortConf portsConfig, SiteMonitorEnterpriseService service)
        {
            this.eventLog = eventlog;
            this.portsConfiguration = portsConfig;
            this.parent = service;
            // Paths are resolved from the application base directory, so they do not depend on the
            // process working directory.
            string exeFolder = AppDomain.CurrentDomain.BaseDirectory;
            dataPath = Path.Combine(exeFolder, "Data");
            logPath = Path.Combine(exeFolder, "Logs");

            // The template reads from dataPath, and the constructor runs before Start creates that
            // folder.
            emt = new EmailNotificationTemplate(dataPath);
        }
        #endregion

        #region Start
        /// <summary>
        /// Start and Initialize the Object
        /// </summary>
        public void Start()
        {
            // The Data folder has to exist before preferences are loaded or saved and before the
            // URL list file is created.
            if (!System.IO.Directory.Exists(dataPath))
            {
                System.IO.Directory.CreateDirectory(dataPath);
            }

            string confFile = System.IO.Path.Combine(dataPath, "smeconfig.xml");

            Preferences preferences = Preferences.Load(confFile);
            // Tick reads preferences.logFolder directly on every pass, so an empty value is
            // replaced with the default folder and written back to the file; a configured value
            // instead overrides the default logPath.
            if (string.IsNullOrEmpty(preferences.logFolder))
            {
                preferences.logFolder = logPath;
                Preferences.Save(confFile, preferences);
            }
            else
            {
                logPath = preferences.logFolder;
            }

            // Runs for both the default and the configured folder, so the ActivityLog below always
            // has a folder to write to.
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }

            _URLFile = System.IO.Path.Combine(dataPath, "SME_sites.xml");
            // A missing URL list is created from Utilities.constDS, so the later ReadXml calls in
            // PreInit and Tick find a file.
            if (!System.IO.File.Exists(_URLFile))
            {
                StreamWriter sw = new StreamWriter(_URLFile);
                sw.Write(SiteMonitorE.Common.Utilities.constDS);
                sw.Close();
            }

            // This log is opened only for the startup entries and is closed at the end of Start.
            ActivityLog al = new ActivityLog(logPath);
            al.WriteEntry("SiteMonitor Enterprise Service Started v" + SiteMonitorE.Common.Utilities.Version.ToString("F"), ActivityLogType.Information);
            #region Trial Version Functionality

            string s;
            // The full version is decided by decoding preferences.unlock and checking the decoded
            // value; any exception while decoding counts as not full.
            try
            {
                // is already trial?
                if (!string.IsNullOrEmpty(preferences.unlock))
                {
                    s = SiteMonitorE.Common.KeyDE.DecodeKey(preferences.unlock);
                    fullVersion = SiteMonitorE.Common.KeyDE.CheckKey(s);
                }
            }
            catch
            {
                fullVersion = false;
            }
            // Without a full license the trial counts as expired if either signal fires: the
            // config file was created more than 30 days ago, or Trial.TrialExpired reports it.
            // Start only logs the days left; Tick is what refuses to check after expiry.
            if (!fullVersion)
            {
                // check if not trial
                SiteMonitorE.Common.Trial.SetTrial();
                bool trialExpired = false;
                FileInfo fi = new FileInfo(confFile);
                if (DateTime.Now > fi.CreationTime.AddDays(30))
                {
                    trialExpired = true;
                }
                if (Trial.TrialExpired())
                {
                    trialExpired = true;
                }

                if (!trialExpired)
                {
                    int days = Trial.DaysLeft();
                    string t = days.ToString() + " days left";
                    al.WriteEntry("Trial Version - " + t, ActivityLogType.Warning);
                }
            }
            #endregion
            // Only creation of *.txt files raises events; fsw_Created narrows this further to
            // names containing check.txt.
            fsw = new FileSystemWatcher(dataPath, "*.txt");
            fsw.EnableRaisingEvents = true;
            fsw.Created += fsw_Created;
            al.Close();
        }

        /// <summary>
        /// Handles on-demand checks: a created file whose name contains check.txt holds either ALL
        /// or a single URL. Every failure, including a file that is still locked, is only traced
        /// and never rethrown.
        /// </summary>
        private void fsw_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                if (e.Name.IndexOf("check.txt", StringComparison.InvariantCultureIgnoreCase) < 0) return;
                // The half-second pause gives the writer time to finish and close the request file
                // before it is read.
                Thread.Sleep(500);
                string url = string.Empty;
                using (StreamReader sr = new StreamReader(e.FullPath))
                {
                    url = sr.ReadToEnd().Trim();
                    sr.Close();
                }
                // Removes the results of an earlier request with the same name; File.Delete does
                // not throw for a missing file, and any other error is ignored.
                try
                {
                    System.IO.File.Delete(e.FullPath + ".res");
                    System.IO.File.Delete(e.FullPath + ".rest");
                }
                catch (Exception)
                {
                }
                // ALL passes a non-null argument to Tick, which makes every enabled row run
                // regardless of its interval; no .res file is written for this case.
                if (url == "ALL")
                {
                    Tick(url); // run all right away!
                }
                else
                {
                    int StatusCode;
                    // Only the first row whose URL matches case-insensitively is checked, using
                    // freshly loaded preferences.
                    foreach (DataRow dr in urlDS.Tables[0].Rows)
                    {
                        string tmp_url = (string)dr["url"];
                        if (tmp_url == "dummy") continue;
                        if (string.Equals(tmp_url, url, StringComparison.InvariantCultureIgnoreCase))
                        {
                            string confFile = System.IO.Path.Combine(dataPath, "smeconfig.xml");
                            Preferences preferences = Preferences.Load(confFile);

                            TimeSpan duration;
                            string content;

                            // This check leaves urlCheck, the failure counters, the notifications,
                            // the site logs and the status service untouched; its result goes only
                            // to the .res file.
                            WebCheckResult wcr = CheckRow(dr, preferences, out duration, out StatusCode, out content);

                            // The result is written to .rest and then renamed to .res, so anything
                            // waiting for .res never sees a half-written file. For a row named
                            // Shop that returns OK in 250 ms, the line reads: Result for Shop
                            // "<url>" [OK] in 250ms.
                            string file = e.FullPath + ".rest";
                            using (StreamWriter sw = new StreamWriter(file))
                            {
                                sw.WriteLine(@"Result for {3} ""{1}"" [{0}] in {2}ms", wcr.ToString(), tmp_url, duration.TotalMilliseconds, dr["name"]);
                            }
                            System.IO.File.Move(file, e.FullPath + ".res");
                            break;
                        }
                    }
                }
                // The request file is deleted even when no row matched, and in that case no .res
                // is produced.
                System.IO.File.Delete(e.FullPath);
            }
            catch (System.IO.IOException ioe)
            {
                Trace.WriteLine("fsw_Created " + ioe.Message);
            }
            catch (Exception ae)
            {
                Trace.WriteLine("fsw_Created " + ae.Message);
            }
        }

        /// <summary>
        /// Loads the URL list if it is not loaded yet, then registers every row with the status
        /// service with result NA and status code 0. An IOException on the read returns before the
        /// service is contacted, and status-service failures never escape this method.
        /// </summary>
        public void PreInit()
        {
            try
            {
                if (urlDS == null)
                {
                    if (System.IO.File.Exists(_URLFile))
                    {
                        urlDS = new urllist();
                        urlDS.ReadXml(_URLFile);
                    }
                }
            }
            catch (IOException)
            {
                return;
            }
            CStatusClient wcfClient = null;
            try
            {
                WSHttpBinding bind = new WSHttpBinding(SecurityMode.None);
                bind.MaxReceivedMessageSize = 9999999;
                bind.SendTimeout = new TimeSpan(0, 10, 0);
                bind.ReceiveTimeout = new TimeSpan(0, 10, 0);
                bind.OpenTimeout = new TimeSpan(0, 3, 0);
                EndpointAddress remoteAddress = new EndpointAddress("http://" + portsConfiguration.GetHost() + ":" + portsConfiguration.RemotingPort + "/Status");

                wcfClient = new CStatusClient(bind, remoteAddress);
                if (wcfClient != null)
                {
                    wcfClient.SetLogsFolder(logPath);
                }

                // Rows whose url is dummy are skipped here, in Tick and in fsw_Created.
                foreach (DataRow dr in urlDS.Tables[0].Rows)
                {
                    string tmp_url = (string)dr["url"];
                    if (tmp_url == "dummy") continue;
                    CurrentStatus cs = new CurrentStatus();
                    cs.URL = tmp_url;
                    cs.Check = Convert.ToBoolean(dr["enabled"]);
                    cs.FriendlyName = dr["name"].ToString();
                    cs.Match = dr["txt"].ToString();
                    cs.wcr = WebCheckResult.NA;
                    cs.Enabled = Convert.ToBoolean(dr["enabled"]);
                    cs.Group = dr["group"].ToString();
                    cs.StatusCode = 0;
                    wcfClient.AddStatus(cs);
                }
                // Abort rather than Close is used on failure, because in WCF Close on a faulted
                // channel throws.
                wcfClient.Close();
            }
            catch
            {
                if (wcfClient != null) wcfClient.Abort();
            }
        }

        #endregion

        #region Tick
        /// <summary>
        /// Time each URL was last checked, used to skip rows whose interval has not elapsed; Tick
        /// also locks this dictionary to serialize check passes and guard all four dictionaries.
        /// </summary>
        private Dictionary<string, DateTime> urlCheck = new Dictionary<string, DateTime>();
        /// <summary>
        /// Result of the previous check per URL, compared with the new one to detect recovery or a
        /// repeated failure.
        /// </summary>
        private Dictionary<string, WebCheckResult> urlCheckLastStatus = new Dictionary<string, WebCheckResult>();
        /// <summary>
        /// Consecutive non-OK results per URL; RunNotifications resets it on OK and compares it
        /// with preferences.failureAfter.
        /// </summary>
        private Dictionary<string, int> urlFailures = new Dictionary<string, int>();
        /// <summary>
        /// Whether a down email went out during the current outage; the entry is removed when the
        /// URL returns OK.
        /// </summary>
        private Dictionary<string, bool> sentEmailFailures = new Dictionary<string, bool>();
        /// <summary>
        /// The year 1970 satisfies the Year &lt; 1990 test, so the first check pass performs the
        /// update check.
        /// </summary>
        private DateTime dtUpdate = new DateTime(1970, 1, 1);
        /// <summary>
        /// Set when a check pass begins and again when it ends; Tick reloads the URL list when it
        /// is called within 2 minutes of this time.
        /// </summary>
        private DateTime lastCalled = new DateTime(1990, 1, 1);
        /// <summary>
        /// A Tick that arrives while a pass is running returns instead of waiting on the lock.
        /// </summary>
        private volatile bool tickRunning = false;
        private SiteMonitorEnterpriseService parent;
        /// <summary>
        /// Replaced as a whole when Tick reloads the list, so a loop keeps iterating the instance
        /// it started with.
        /// </summary>
        private urllist urlDS;
        /// <summary>
        /// Counts Tick calls; the local ping fires when (_pinglocal - 1) % 100 == 0, that is on
        /// calls 1, 101, 201 and so on.
        /// </summary>
        private long _pinglocal = 0;

        /// <summary>
        /// Callback used by the Timer, performs the set of URL checks found in the primary DataSet
        /// </summary>
        /// <param name="o">When not null, all enabled checks run regardless of their interval</param>
        public void Tick(object o)
        {
            // Returns before any file is read once the parent service reports that it has stopped.
            if (parent.Stopped) return;

            string confFile = System.IO.Path.Combine(dataPath, "smeconfig.xml");

            // Preferences are reread on every call, so changes to folders and timeouts apply
            // without a restart.
            Preferences preferences = Preferences.Load(confFile);
            SiteLog.FolderPath = preferences.logFolder;
            logPath = preferences.logFolder;
            SiteCheck.HttpTimeout = preferences.timeout;

            ActivityLog al = new ActivityLog(logPath);

            try
            {
                _pinglocal += 1;
                if ((_pinglocal - 1) % 100 == 0)
                {
                    WebClient wc = new WebClient();
                    // The response is discarded, and any error from the request is ignored.
                    wc.DownloadString("http://localhost:" + portsConfiguration.WebPort + "/SiteMonitor/ping.aspx");
                }
            }
            catch
            {
            }



            try
            {
                // The list is reloaded when none is loaded or when the last pass started or ended
                // less than 2 minutes ago. Last pass one minute ago: reload; three minutes ago:
                // the current list is kept. The new list is read into a local first, so an
                // IOException leaves urlDS unchanged.
                if (urlDS == null || lastCalled.AddMinutes(2) > DateTime.Now)
                {
                    if (System.IO.File.Exists(_URLFile))
                    {
                        urllist list = new urllist();
                        list.ReadXml(_URLFile);
                        urlDS = list;
                    }
                }
            }
            catch (IOException)
            {
                al.Close();
                return;
            }
            // Truncation runs on every call, even when the check pass below is skipped because
            // another one is running.
            TruncateLogs(preferences);
            if (tickRunning)
            {
                al.Close();
                return;
            }
            // Sets the flag and the timestamp inside the lock; the finally block clears the flag
            // on every exit path.
            lock (urlCheck)
            {
                tickRunning = true;
                lastCalled = DateTime.Now;

                #region trial and check updates
                // At most one update check a day; dtUpdate is set only after a successful call, so
                // a failed check is retried on the next pass.
                if (dtUpdate.Year < 1990 || dtUpdate.AddDays(1) < DateTime.Now)
                {
                    try
                    {
                        bool? result = Utilities.CheckUpdates(Utilities.Version, SiteMonitorE.Common.Utilities.url_checkversionS, fullVersion);
                        if (result.HasValue && result.Value)
                        {
                            al.WriteEntry("New Version Available!", ActivityLogType.Warning);
                        }
                        dtUpdate = DateTime.Now;

                    }
                    catch (Exception exUpDateCheck)
                    {
                        al.WriteEntry("Failed to check if program update exists " + exUpDateCheck.Message, ActivityLogType.Warning);
                    }
                }
                 
                #endregion
                CStatusClient wcfClient = null;
                try
                {
                    // The license is evaluated again on every pass. An expired trial writes to
                    // both logs and returns; the finally block still closes the log and clears
                    // tickRunning.
                    try
                    {
                        // is already trial?
                        if (!string.IsNullOrEmpty(preferences.unlock))
                        {
                            String s0 = KeyDE.DecodeKey(preferences.unlock);
                            fullVersion = KeyDE.CheckKey(s0);
                        }
                    }
                    catch
                    {
                        fullVersion = false;
                    }
                    if (!fullVersion)
                    {
                        // check if not trial
                        bool trialExpired = false;
                        FileInfo fi = new FileInfo(confFile);
                        if (DateTime.Now > fi.CreationTime.AddDays(30))
                        {
                            trialExpired = true;
                        }
                        if (Trial.TrialExpired())
                        {
                            trialExpired = true;
                        }
                        if (trialExpired)
                        {
                            eventLog.WriteEntry("Trial Version Expired Functionality Not Available", EventLogEntryType.Error);
                            al.WriteEntry("Trial Version Expired!", ActivityLogType.Warning);
                            tickRunning = false;
                            return;
                        }
                    }

                    // Collects the FAILED and NoMatch lines of this pass for notifymsg.log.
                    StringBuilder notifyMsg = new StringBuilder();
                    SiteLog sl = null;
                    // With one shared log, a single SiteLog serves the whole pass and is closed
                    // after the loop; with individual logs, each row opens and closes its own log.
                    if (!preferences.individualLog)
                    {
                        sl = new SiteLog("SiteMonitorE", true, preferences.csvLogs);
                    }

                    emt = new EmailNotificationTemplate(dataPath);

                    string curstatFile = Path.Combine(dataPath, "currentstatus.xml");
                    // Existing entries are updated in place, new URLs are appended, and the whole
                    // list is saved after the loop.
                    List<CurrentStatus> cslist = CurrentStatus.Load(curstatFile);
                    Maintenance maintenance = Maintenance.Load(Path.Combine(dataPath, Maintenance.MaintenanceFileName));

                    // checkRun means both that a status client exists for this pass and that the
                    // Checking line was logged. It turns true only once a row is actually checked,
                    // so until then each due row builds a new client.
                    bool checkRun = false;
                    bool logged = false;
                    foreach (DataRow dr in urlDS.Tables[0].Rows)
                    {
                        try
                        {
                            int interval = Convert.ToInt32(dr["interval"]);
                            string url = (string)dr["url"];
                            if (url == "dummy") continue;
                            // A null argument is the timer path. A row checked 3 minutes ago with
                            // interval 5 is skipped; one checked 6 minutes ago runs. Disabled rows
                            // never enter urlCheck, so they reach the enabled test on every pass.
                            if (o == null)
                            {
                                // do not run if still waiting for interval
                                if (urlCheck.ContainsKey(url))
                                {
                                    if (urlCheck[url].AddMinutes(interval) > DateTime.Now)
                                    {
                                        continue; // no need to check now!
                                    }
                                }
                            }
                            if (wcfClient != null)
                            {
                                // A faulted client is replaced by clearing checkRun, which
                                // rebuilds it below.
                                if (wcfClient.State == CommunicationState.Faulted)
                                {
                                    checkRun = false;
                                }
                            }
                            try
                            {
                                if (!checkRun)
                                {
                                    WSHttpBinding bind = new WSHttpBinding(SecurityMode.None);
                                    bind.MaxReceivedMessageSize = 9999999;
                                    bind.SendTimeout = new TimeSpan(0, 10, 0);
                                    bind.ReceiveTimeout = new TimeSpan(0, 10, 0);
                                    bind.OpenTimeout = new TimeSpan(0, 3, 0);
                                    EndpointAddress remoteAddress = new EndpointAddress("http://" + portsConfiguration.GetHost() + ":" + portsConfiguration.RemotingPort + "/Status");
                                    wcfClient = new CStatusClient(bind, remoteAddress);
                                    // A newly built client is in the Created state; any other
                                    // state drops it, and the pass continues without pushing
                                    // statuses.
                                    if (wcfClient.State != CommunicationState.Created &&
                                        wcfClient.State != CommunicationState.Opened &&
                                        wcfClient.State != CommunicationState.Opening)
                                    {
                                        wcfClient = null;
                                    }
                                }
                                if (wcfClient != null)
                                {
                                    wcfClient.SetLogsFolder(logPath);
                                }
                            }
                            catch (ThreadAbortException)
                            {
                                return;
                            }
                            catch (Exception ex)
                            {
                                // A failure to reach the status service is logged and the client
                                // is dropped, but this row is still checked and logged locally.
                                if (parent.Stopped)
                                {
                                    return;
                                }
                                al.WriteEntry("Remote: " + ex.Message, ActivityLogType.Error);
                                wcfClient = null;
                            }

                            // The status entry is found by a case-insensitive URL match.
                            CurrentStatus cs = null;
                            foreach (CurrentStatus c in cslist)
                            {
                                if (string.Equals(c.URL, url, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    cs = c;
                                    break;
                                }
                            }
                            if (cs == null)
                            {
                                cs = new CurrentStatus();
                                cslist.Add(cs);
                                cs.URL = url;
                            }
                            cs.Check = Convert.ToBoolean(dr["enabled"]);
                            cs.FriendlyName = dr["name"].ToString();
                            cs.Match = dr["txt"].ToString();
                            // The result is reset to NA before any skip, so disabled rows and rows
                            // in a maintenance window are saved with NA.
                            cs.wcr = WebCheckResult.NA;
                            cs.Enabled = Convert.ToBoolean(dr["enabled"]);
                            cs.Group = dr["group"].ToString();
                            cs.StatusCodeMatch = Utilities._readStringDR(dr, "scmatch");
                            if (!cs.Enabled)
                            {
                                continue;
                            }
                            // A maintenance window for the row's group skips the check entirely;
                            // DoesApplyNotify further down only suppresses notifications for a row
                            // that was checked.
                            if (maintenance.Windows.Any(w => w.DoesApply(cs.Group)))
                            {
                                al.WriteEntry("Check [" + dr["name"] + "] skipped: maintenance window");
                                continue;
                            }

                            if (!checkRun)
                            {
                                al.WriteEntry("Checking Sites/Hosts...");
                                checkRun = true;
                            }
                            TimeSpan duration;
                            int StatusCode = -1;
                            string content = null;
                            WebCheckResult wcr = WebCheckResult.NA;
                            // An exception from the check counts as ERROR with zero duration, and
                            // StatusCode keeps its initial -1.
                            try
                            {
                                wcr = CheckRow(dr, preferences, out duration, out StatusCode, out content);
                            }
                            catch (Exception ex)
                            {
                                wcr = WebCheckResult.ERROR;
                                duration = new TimeSpan();
                                al.WriteEntry("Check Error: " + ex.Message, ActivityLogType.Error);
                            }
                            cs.wcr = wcr;
                            cs.Response = duration;
                            cs.LastCheck = DateTime.Now;
                            cs.StatusCode = StatusCode;

                            bool sendSuccess = false;
                            bool reFailure = false;
                            // The first check of a URL only records the result, so neither flag
                            // can be set. ERROR followed by OK sets sendSuccess; Timeout followed
                            // by NoMatch sets reFailure.
                            if (urlCheck.ContainsKey(url))
                            {
                                urlCheck[url] = DateTime.Now;
                                if (urlCheckLastStatus[url] != WebCheckResult.OK && wcr == WebCheckResult.OK)
                                {
                                    sendSuccess = true;
                                }
                                if (urlCheckLastStatus[url] != WebCheckResult.OK && wcr != WebCheckResult.OK)
                                {
                                    reFailure = true;
                                }
                                urlCheckLastStatus[url] = wcr;
                            }
                            else
                            {
                                urlCheck.Add(url, DateTime.Now);
                                urlCheckLastStatus.Add(url, wcr);
                            }

                            // ERROR and Timeout are logged as FAILED and NoMatch as a warning;
                            // every other result, including NA, gets the OK line.
                            if (wcr == WebCheckResult.ERROR || wcr == WebCheckResult.Timeout)
                            {
                                string msg = "Check [" + dr["name"] + "] FAILED " + StatusCode;
                                al.WriteEntry(msg, ActivityLogType.Error);
                                notifyMsg.AppendLine(msg);
                            }
                            else if (wcr == WebCheckResult.NoMatch)
                            {
                                string msg = "Check [" + dr["name"] + "] NoMatch " + StatusCode;
                                al.WriteEntry(msg, ActivityLogType.Warning);
                                notifyMsg.AppendLine(msg);
                            }
                            else
                                al.WriteEntry("Check [" + dr["name"] + "] OK " + StatusCode);

                            // RunNotifications also keeps the failure counters, so during a
                            // notify-suppression window failures are not counted toward
                            // failureAfter.
                            if (!maintenance.Windows.Any(w => w.DoesApplyNotify(cs.Group)))
                                RunNotifications(wcr, preferences, dr, al, sendSuccess, reFailure);


                            logged = true;
                            // A per-row SiteLog is named after the row, written once and closed
                            // immediately.
                            if (preferences.individualLog)
                            {
                                sl = new SiteLog(dr["name"] as string, preferences.csvLogs);
                                sl.Write(wcr, duration.TotalMilliseconds, StatusCode);
                                sl.Close();
                                sl.Dispose();
                            }
                            else
                            {
                                sl.Write(dr["name"] as string, wcr, duration.TotalMilliseconds, StatusCode);
                            }

                            // The status and the fetched content go to the service only when a
                            // usable client exists.
                            if (wcfClient != null)
                            {
                                wcfClient.AddStatus(cs);
                                wcfClient.SetContent(url, content);
                            }

                        }
                        catch (Exception exr)
                        {
                            // Catching per row keeps one bad row from stopping the checks of the
                            // rows after it.
                            al.WriteEntry("Check Notificaiton Error: " + exr.Message, ActivityLogType.Error);
                        }
                    }

                    if (wcfClient != null)
                    {
                        wcfClient.Close();
                    }
                    if (logged)
                    {
                        al.WriteEntry("Check Completed.");
                    }

                    // Closes the shared SiteLog opened before the loop.
                    if (!preferences.individualLog)
                    {
                        sl.Close();
                        sl.Dispose();
                    }

                    // The file is replaced only when this pass had a failure or NoMatch, with a
                    // timestamp line first; a pass with none leaves the previous file in place.
                    if (notifyMsg.Length > 0)
                    {
                        string msgFile = Path.Combine(logPath, "notifymsg.log");
                        if (System.IO.File.Exists(msgFile))
                        {
                            System.IO.File.Delete(msgFile);
                        }
                        using (StreamWriter sw = new StreamWriter(msgFile))
                        {
                            sw.Write(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "\r\n");
                            sw.Write(notifyMsg.ToString());
                        }
                    }

                    // The list is saved only if the old file could be removed; if it stays locked
                    // through every retry, this pass's statuses are not written.
                    SafeDeleteFile(curstatFile);
                    if (!System.IO.File.Exists(curstatFile))
                    {
                        CurrentStatus.Save(curstatFile, cslist);
                    }
                }
                catch (System.ServiceModel.CommunicationException ce)
                {
                    // Communication and timeout failures abort the client, because Close would
                    // throw on a faulted channel, and are reported to both the event log and the
                    // activity log.
                    if (wcfClient != null) wcfClient.Abort();
                    eventLog.WriteEntry("SiteMonitor Enterprise Communication Failed: " + ce.Message);
                    al.WriteEntry("Communication Failed: " + ce.Message, ActivityLogType.Error);
                }
                catch (System.TimeoutException te)
                {
                    if (wcfClient != null) wcfClient.Abort();
                    eventLog.WriteEntry("SiteMonitor Enterprise Timeout: " + te.Message);
                    al.WriteEntry("Timeout: " + te.Message, ActivityLogType.Error);
                }
                catch (ThreadAbortException)
                {
                    return;
                }
                catch (Exception ex)
                {
                    // Errors raised while the service is stopping are not logged.
                    if (parent.Stopped)
                    {
                        return;
                    }
                    if (wcfClient != null) wcfClient.Abort();
                    eventLog.WriteEntry("SiteMonitor Enterprise failed: " + ex.Message);
                    al.WriteEntry(ex.Message, ActivityLogType.Error);
                }
                finally
                {
                    lastCalled = DateTime.Now;
                    al.Close();
                    al.Dispose();
                    tickRunning = false;
                }
            }
        }

        /// <summary>
        /// Checks one row with its HTTP settings and decrypted password, the preferences' headers,
        /// proxy and both timeouts.
        /// </summary>
        private static WebCheckResult CheckRow(DataRow dr, Preferences preferences, out TimeSpan duration, out int statusCode, out string content)
        {
            // These timeouts are static fields on SiteCheck, so each call resets them for every
            // check in the process.
            SiteCheck.HttpTimeout = preferences.timeout;
            SiteCheck.TcpTimeout = preferences.tcptimeout;
            // A stored password for the row is decrypted before it is passed to the check.
            string epass = Utilities._readStringDR(dr, "epass");
            if (!string.IsNullOrEmpty(epass))
                epass = EncDec.decrypt(epass, "ENCRYPTION_KEY_PLACEHOLDER");
            // An empty or missing verb falls back to GET.
            string verb = Utilities._readStringDR(dr, "verb");
            ReturnParameters rp;
            WebCheckResult wcr = SiteCheck.CheckWebsiteHost((string)dr["url"], dr["txt"] as string, Preferences.GetProxySettings(preferences),
                Utilities._readBooleanDR(dr, "ecred"), Utilities._readStringDR(dr, "euser"), epass, preferences.customHttpHeaders,
                Utilities._readStringDR(dr, "scmatch"), string.IsNullOrEmpty(verb) ? "GET" : verb, Utilities._readStringDR(dr, "contenttype"),
                Utilities._readStringDR(dr, "headers"), Utilities._readStringDR(dr, "senddata"), Utilities._readBooleanDRNeg(dr, "allowredirect"), out rp);
            // TimeSpan.MinValue marks a check that recorded no time
            duration = rp.TimeTaken == TimeSpan.MinValue ? TimeSpan.Zero : rp.TimeTaken;
            // The status code and content come from the same ReturnParameters as the timing; Tick
            // pushes the content to the status service.
            statusCode = rp.StatusCode;
            content = rp.Content;
            return wcr;
        }

        /// <summary>
        /// Tries to delete the file until it is gone, waiting 5 seconds after each failed attempt.
        /// It stops after 11 attempts, about 55 seconds at most, and returns silently, so callers
        /// must check whether the file still exists.
        /// </summary>
        private static void SafeDeleteFile(string fname)
        {
            int attempt = 0;
            while (System.IO.File.Exists(fname))
            {
                try
                {
                    System.IO.File.Delete(fname);
                }
                catch
                {
                    Thread.Sleep(5000);
                }
                attempt += 1;
                if (attempt > 10) return;
            }
        }

        /// <summary>
        /// Run Notification if necessary
        /// </summary>
        private void RunNotifications(WebCheckResult wcr, Preferences preferences, DataRow dr, ActivityLog al, bool sendSuccess, bool reFailure)
        {
            // Failure state is keyed by URL, so rows that share a URL share their counters.
            string url = (string)dr["url"];
            try
            {
                if (wcr != WebCheckResult.OK)
                {
                    if (preferences.beepFailure) System.Console.Beep();
                    // Both dictionaries get an entry before the count is incremented, so the
                    // lookups below cannot miss.
                    if (!urlFailures.ContainsKey(url))
                    {
                        urlFailures.Add(url, 0);
                    }
                    if (!sentEmailFailures.ContainsKey(url))
                    {
                        sentEmailFailures.Add(url, false);
                    }
                    urlFailures[url] = urlFailures[url] + 1;

                    #region Check If Needs Notifications
                    // Every failure from the failureAfter-th one on triggers notifications again.
                    // With failureAfter 3, failures 1 and 2 do nothing and failures 3, 4 and later
                    // each run the application, try SMS and try email.
                    if (urlFailures[url] >= preferences.failureAfter)
                    {
                        // Run Application
                        try
                        {
                            if (!string.IsNullOrEmpty(preferences.exec))
                            {
                                al.WriteEntry("Executing Application...");
                                // The row name is sent as a single quoted argument with its inner
                                // quotes escaped: My "Site" becomes "My \"Site\"".
                                string param = "\"" + dr["name"].ToString().Replace("\"", "\\\"") + "\"";
                                Process.Start(preferences.exec, param);
                            }
                        }
                        catch (Exception exr)
                        {
                            al.WriteEntry("Failed to Execute Application " + exr.Message, ActivityLogType.Error);
                            Trace.WriteLine("Failed to start process: " + exr.Message);
                        }
                        if (!fullVersion)
                        {
                            SiteMonitorE.Common.Trial.TrialExpired();
                        }

                        // SMS
                        try
                        {
                            NotificationsSMS(preferences, dr, al, wcr, "is down");
                        }
                        catch (Exception exr)
                        {
                            al.WriteEntry("SMS Failed " + exr.Message, ActivityLogType.Error);
                        }

                        // EMAIL
                        if (reFailure && preferences.oneFailureEmail && sentEmailFailures[url])
                        {
                            al.WriteEntry("Email Skipped");
                        }
                        else
                        {
                            try
                            {
                                NotificationEMAIL(url, preferences, dr, al, wcr, "is down");
                                // The flag is set whenever NotificationEMAIL returns without
                                // throwing, including when it sends nothing.
                                sentEmailFailures[url] = true;
                            }
                            catch (Exception exr)
                            {
                                al.WriteEntry("Email Failed " + exr.Message, ActivityLogType.Error);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    // An OK result resets the counter and clears the sent flag, so the next outage
                    // is counted from zero and emails again.
                    if (!urlFailures.ContainsKey(url))
                    {
                        urlFailures.Add(url, 0);
                    }
                    else
                        urlFailures[url] = 0;
                    if (sentEmailFailures.ContainsKey(url))
                    {
                        sentEmailFailures.Remove(url);
                    }
                    // Recovery messages go only on a non-OK to OK change; SMS and email share one
                    // try, so an SMS exception also skips the email.
                    if (sendSuccess)
                    {
                        try
                        {
                            if (preferences.onReSuccessSMS)
                            {
                                NotificationsSMS(preferences, dr, al, wcr, "is up");
                            }
                            if (preferences.onReSuccessEmail)
                            {
                                NotificationEMAIL(url, preferences, dr, al, wcr, "is up again");
                            }
                        }
                        catch (Exception exr)
                        {
                            al.WriteEntry("SMS/Email On Success Send Failed " + exr.Message, ActivityLogType.Error);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                al.WriteEntry("Notification Error: " + e.Message, ActivityLogType.Error);
            }
        }
        #region sms and email notifications
        private void NotificationsSMS(Preferences preferences, DataRow dr, ActivityLog al, WebCheckResult wcr, string msgSnippet)
        {
            // Both the global SMS switch and the row's own sms column must be on.
            if (!preferences.sms) return;
            if (!Utilities._readBooleanDR(dr, "sms")) return; // check if send sms enabled.
            bool sendSMS = true;
            string name = (string)dr["name"];
            // lastSMS is shared through SMSGateway, so access is locked. It is keyed by row name
            // and suppresses a second SMS within an hour; an older entry is removed so the Add
            // calls below cannot hit a duplicate key.
            lock (SMSGateway.lastSMS)
            {
                if (SMSGateway.lastSMS.ContainsKey(name))
                {
                    if (DateTime.Now.Subtract(new TimeSpan(1, 0, 0)) < SMSGateway.lastSMS[name])
                    {
                        // less than 1 hour don't resend!
                        sendSMS = false;
                    }
                    else
                    {
                        SMSGateway.lastSMS.Remove(name);
                    }
                }
                if (sendSMS)
                {
                    ISMSGateway gateway = SMSGateway.ConstructGateway(preferences);
                    al.WriteEntry("Sending SMS using " + gateway.SMSGatewayName);

                    // For a row named Shop that timed out this gives: Shop is down: Timeout.
                    // SiteMonitor
                    string message = string.Format("{0} {2}: {1}. SiteMonitor", name, wcr.ToString(), msgSnippet);
                    #region sms command

                    string[] tmp_s = null;
                    // Recipients are preferences.smsTo plus the row's smsadditional, split on
                    // semicolons with empty entries dropped.
                    if (!string.IsNullOrEmpty(preferences.smsTo))
                    {
                        if (dr.Table.Columns.Contains("smsadditional"))
                        {
                            string _sms = Utilities._readStringDR(dr, "smsadditional");
                            if (!string.IsNullOrEmpty(_sms))
                            {
                                string nos = preferences.smsTo + ";" + _sms;
                                tmp_s = nos.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            else
                                tmp_s = preferences.smsTo.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        else
                            tmp_s = preferences.smsTo.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        if (dr.Table.Columns.Contains("smsadditional"))
                        {
                            string _sms = Utilities._readStringDR(dr, "smsadditional");
                            tmp_s = _sms.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        }
                    }
                    // With no recipient numbers nothing is sent and no rate-limit entry is
                    // recorded.
                    if (tmp_s == null) return;
                    if (tmp_s.Length == 0) return;
                    // remove duplicates
                    if (tmp_s.Length > 1)
                    {
                        // Distinct removes only exact duplicate strings. The time is recorded only
                        // if at least one number succeeded, so a fully failed attempt can retry on
                        // the next failure.
                        tmp_s = tmp_s.Distinct().ToArray();
                        bool anySMS = false;
                        foreach (string no in tmp_s)
                        {
                            bool sms_sent = SMSGateway.SendSMS(gateway, preferences, message, no);
                            if (sms_sent) anySMS = true;
                            else al.WriteEntry("SMS Failed for [" + no + "]", ActivityLogType.Error);
                        }
                        if (anySMS)
                        {
                            SMSGateway.lastSMS.Add(name, DateTime.Now);
                            al.WriteEntry("SMSes Sent.");
                        }
                    }
                    else
                    {
                        bool anySMS = SMSGateway.SendSMS(gateway, preferences, message, tmp_s[0]);
                        if (anySMS)
                        {
                            SMSGateway.lastSMS.Add(name, DateTime.Now);
                            al.WriteEntry("SMS Sent.");
                        }
                        else
                        {
                            al.WriteEntry("SMS Failed", ActivityLogType.Error);
                        }
                    }
                    #endregion
                }
            }
        }
        private void NotificationEMAIL(string url, Preferences preferences, DataRow dr, ActivityLog al, WebCheckResult wcr, string msgSnippet)
        {
            // Only the row's email column is checked here; there is no global email switch in this
            // method.
            if (!Utilities._readBooleanDR(dr, "email")) return; // check if send email enabled.

            al.WriteEntry("Sending Email(s)");

            // Subject and body both come from the template loaded from dataPath.
            string body = emt.GetMessageText(DateTime.Now, dr["name"].ToString(), url, wcr, msgSnippet, dr["group"].ToString());

            string subject = emt.GetSubjectText(DateTime.Now, dr["name"].ToString(), url, wcr, msgSnippet, dr["group"].ToString());

            string emailTo = preferences.emailAddrTo;
            // When the row adds addresses, both lists are merged, split on semicolons,
            // deduplicated and rejoined: ops;dev plus dev gives ops;dev. Without additional
            // addresses, emailAddrTo is used as it is.
            if (dr.Table.Columns.Contains("emailadditional"))
            {
                string _email = Utilities._readStringDR(dr, "emailadditional");
                if (!string.IsNullOrEmpty(_email))
                {
                    emailTo = emailTo + ";" + _email;
                    string[] emailCheck = emailTo.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries); // remove duplicated
                    emailCheck = emailCheck.Distinct().ToArray<string>();
                    emailTo = string.Empty;
                    foreach (string c in emailCheck)
                    {
                        emailTo = emailTo + ";" + c;
                    }
                    emailTo = emailTo.Trim(new char[] { ';' });
                }
            }
            if (string.IsNullOrEmpty(emailTo))
            {
                al.WriteEntry("No Email to Sending Email To.", ActivityLogType.Warning);
                return;
            }
            // VANILLA needs a server and a sender; AUTHENTICATED also decrypts the stored password
            // and passes the user name; GMAIL needs the user and the password. Missing settings
            // skip sending without an error, while an unknown mode throws to the caller's catch.
            switch ((EmailPorto)preferences.emailporto)
            {
                case EmailPorto.VANILLA:
                    if (!string.IsNullOrEmpty(preferences.smtpServer) && !string.IsNullOrEmpty(preferences.emailAddrFrom))
                    {
                        Utilities.SendEmail(body, preferences.smtpServer, emailTo, preferences.emailAddrFrom, subject);
                    }
                    break;
                case EmailPorto.AUTHENTICATED:
                    if (!string.IsNullOrEmpty(preferences.smtpServer) && !string.IsNullOrEmpty(preferences.emailAddrFrom))
                    {
                        string pass = EncDec.decrypt(preferences.emailpass, "<EMAIL_PASSWORD_KEY>");
                        Utilities.SendEmail(body, preferences.smtpServer, emailTo, preferences.emailAddrFrom, preferences.emailuser, pass, subject);
                    }
                    break;
                case EmailPorto.GMAIL:
                    if (!string.IsNullOrEmpty(preferences.emailuser) && !string.IsNullOrEmpty(preferences.emailpass))
                    {
                        string pass = EncDec.decrypt(preferences.emailpass, "<EMAIL_PASSWORD_KEY>");
                        GMailSender.SendEmail(preferences.emailuser, pass, emailTo, subject, body);
                    }
                    break;
                default:
                    throw new Exception("Unknown EmailPorto");
            }
        }
        #endregion
        /// <summary>
        /// Log files larger than preferences.truncate megabytes are renamed to .bak, replacing any
        /// earlier .bak, so each log keeps at most one backup. With truncate 5 the limit is
        /// 5,242,880 bytes.
        /// </summary>
        private void TruncateLogs(Preferences preferences)
        {
            try
            {
                if (preferences.truncate > 0)
                {
                    // The extension test is case-sensitive, and .bak files are never touched. Any
                    // error ends the whole scan silently.
                    string[] files = System.IO.Directory.GetFiles(preferences.logFolder);
                    foreach (string f in files)
                    {
                        string ext = Path.GetExtension(f);
                        if (ext == ".csv" || ext == ".log")
                        {
                            FileInfo fi = new FileInfo(f);
                            if (fi.Length > preferences.truncate * 1024 * 1024)
                            {
                                if (System.IO.File.Exists(f + ".bak"))
                                {
                                    System.IO.File.Delete(f + ".bak");
                                }
                                System.IO.File.Move(f, f + ".bak");
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
        #region Stop
        /// <summary>
        /// Stop and perform cleanup.
        /// </summary>
        public void Stop()
        {
            // Stopping only writes a log entry, to the log folder set last by Start or Tick.
            ActivityLog al = new ActivityLog(logPath);
            al.WriteEntry("SiteMonitor Enterprise Service Stopped.");
            al.Close();
        }
        #endregion
    }
}
