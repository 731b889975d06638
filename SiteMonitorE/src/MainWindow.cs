/*
 * Hosts the desktop window that manages the list of monitored sites and hosts, which is kept in an
 * XML file under the Data folder, and shows the latest results reported by a separate Windows
 * service over WCF. A background thread polls the service's status endpoint every 20 seconds and
 * stores the returned array in currentStatus. It then refreshes the cached service state and
 * marshals UpdateUI onto the UI thread, which merges that array with the local site table into the
 * grouped list view and appends new activity-log text. Add, edit, remove, CSV import and check-box
 * changes each re-read the XML file, change it, write it back after a timestamped backup, and
 * rebuild the list. Service start, pause and stop go through a ServiceController, settings and the
 * licence key go to the service through its config endpoint, and one-off checks are handed over
 * through a request file whose result file the window waits for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using System.Windows.Forms;
using SiteMonitorE.Common;
using System.Text;
using System.Data;
using System.ServiceProcess;
using SiteMonitorE.SiteMonitorEConfig;
using SiteMonitorE.SiteMonitorEStatus;
using SiteMonitorE.SiteMonitorEURLDs;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using System.ComponentModel;


namespace SiteMonitorE
{
    /// <summary>
    /// Form whose fields are shared by the UI thread and the polling thread started in the
    /// constructor: currentStatus and _quit are written on one thread and read on the other, and
    /// serviceStatus is written from both.
    /// </summary>
    public class MainWindow : System.Windows.Forms.Form
    {
        #region Delegates

        /// <summary>
        /// Signature used with Control.Invoke so the polling thread can run UpdateUI on the UI
        /// thread; the poller passes the form itself as sender, which UpdateUI treats as a timed
        /// refresh rather than a forced one.
        /// </summary>
        private delegate void UpdateUIDelegate(object sender);

        /// <summary>
        /// Signature used to marshal the update prompt from the update-check thread onto the UI
        /// thread, carrying the version number the check reported.
        /// </summary>
        private delegate void UpdateAvailableDelegate(double newVer);

        #endregion
        #region Fields
                
        /// <summary>
        /// Static so the static client factories below can locate portconfig.xml without an
        /// instance; it is set in the constructor before the polling thread starts, and every path
        /// under Data is built from it.
        /// </summary>
        private static string dataPath;
        /// <summary>
        /// Comparer installed as the list view's item sorter; listViewCS_ColumnClick changes its
        /// column and direction and then asks the list to re-sort with them.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;

        /// <summary>
        /// Settings loaded from smeconfig.xml in MainWindow_Load and replaced wholesale by the
        /// preferences dialog; read for timeouts, group sorting, log folder, licence key, HTTPS
        /// flags and the update check.
        /// </summary>
        private Preferences prefs;
        /// <summary>
        /// Window height, width and the seven column widths, loaded in MainWindow_Load and written
        /// back to EPref.xml when the form closes.
        /// </summary>
        private EPreferences eprefs;
        /// <summary>
        /// Key under which ToolStripManager stores and restores toolbar layout; LoadSettings in the
        /// constructor and SaveSettings in FormClosing use the same key so the saved layout is
        /// found again.
        /// </summary>
        private const string _smesettings = "smesettings";
        /// <summary>
        /// Folder for the activity log and notifymsg.log; defaults to Logs beside the executable
        /// and is replaced by prefs.logFolder whenever that setting is not empty.
        /// </summary>
        private string logPath;
        /// <summary>
        /// XML file holding the monitored site rows; every read and write of the list goes through
        /// ReadURLList and SaveURLList using this path.
        /// </summary>
        private string URLFile;
        private string activityLogFName;
        /// <summary>
        /// Becomes true only after a licence key decodes and passes KeyDE.CheckKey; while false,
        /// UpdateUI shows the evaluation text and keeps the buy links visible.
        /// </summary>
        private bool unlocked = false;
        private Thread _backgroundWorkThread;
        /// <summary>
        /// Set in MainWindow_Load when the data folder, log folder or site file had to be created,
        /// or when the service was missing; together with Program.FirstTime it triggers the
        /// prerequisite checks in MainWindow_Shown.
        /// </summary>
        private bool firstTime;
        private Thread updateThread;
        /// <summary>
        /// Counts UpdateUI calls so the licence and trial text is refreshed only on every tenth
        /// call; incremented inside an unchecked block, so wrapping at the ulong limit is silent.
        /// </summary>
        private ulong timerCount = 0;
        private object timerObj = new object();
        /// <summary>
        /// Byte offset in the activity log up to which text has already been appended to the
        /// Activity tab; set back to zero when the file becomes shorter than this offset.
        /// </summary>
        private long activityLogPos = 0;
        /// <summary>
        /// Text of the last failure balloon shown, so the same notifymsg.log contents do not raise
        /// a balloon again on every refresh.
        /// </summary>
        private string oldNotifyMsg = string.Empty;
        /// <summary>
        /// Stop flag read by the polling thread twice in each pass; volatile so the write made by
        /// FormClosing on the UI thread is seen by the other thread without a lock.
        /// </summary>
        private volatile bool _quit = false;
        /// <summary>
        /// Latest status array from the service, replaced by the polling thread and read by
        /// UpdateSitesList on the UI thread; null before the first successful poll and after a
        /// failed one, in which case the list shows only blank rows built from the local table.
        /// </summary>
        private CurrentStatus[] currentStatus = null;
        /// <summary>
        /// Cached copy of the site table, set by every successful ReadURLList and SaveURLList;
        /// UpdateSitesList(false) reuses it instead of parsing the file again on each timed
        /// refresh.
        /// </summary>
        private urllist _urlDS;
        /// <summary>
        /// Last known service state, written by servicestartstop_fetch on the polling thread and by
        /// servicestartstop_display on the UI thread, and turned into button states by
        /// servicesstartstop_update.
        /// </summary>
        private ServiceControllerStatus serviceStatus = ServiceControllerStatus.Stopped;
        #endregion

        #region Constructors

        /// <summary>
        /// Sets up paths, the toolbar layout and the polling thread before the form is shown;
        /// dataPath must be assigned before the thread starts, because its first pass already
        /// prunes backups in that folder and loads portconfig.xml from it.
        /// </summary>
        public MainWindow()
        {
            // Designer controls must exist before anything below touches the list view, toolbars
            // or service controller.
            InitializeComponent();

            string curPath = AppDomain.CurrentDomain.BaseDirectory;
            dataPath = Path.Combine(curPath, "Data");
            try
            {
                // A throwaway call to the status endpoint; any failure, including a null client
                // from the factory, is swallowed so the window still opens while the service is
                // unreachable.
                SiteMonitorE.SiteMonitorEStatus.CStatusClient status = _GetStatusClientStatus();
                status.Test();
                status.Close();
            }
            catch { }



            // The sorter is installed before any rows are added, so each later Sort call orders
            // rows by the column and direction it holds.
            lvwColumnSorter = new ListViewColumnSorter();
            this.listViewCS.ListViewItemSorter = lvwColumnSorter;

            // Both toolbars are removed from the top panel and re-added in a fixed order at
            // explicit positions, giving a known layout before any saved layout is applied over
            // it.
            tscontainerSME.TopToolStripPanel.Controls.Clear();
            tscontainerSME.TopToolStripPanel.Controls.Add(tstripSME1a);
            tscontainerSME.TopToolStripPanel.Controls.Add(tstripSME2);
            tstripSME1a.Location = new Point(3, 0);
            tstripSME2.Location = new Point(414, 0);

            // Restores the toolbar positions and visibility saved under _smesettings when the form
            // last closed.
            ToolStripManager.LoadSettings(this, _smesettings);

            // If the restored settings left the menu strip hidden, the menu and both toolbars are
            // forced visible so the toolbar toggles in the Edit menu stay reachable.
            if (!menuStrip2.Visible)
            {
                menuStrip2.Visible = true;
                tstripSME1a.Visible = true;
                tstripSME2.Visible = true;
            }

            // Default log location, used until MainWindow_Load replaces it with prefs.logFolder
            // when that setting is filled in.
            logPath = Path.Combine(curPath, "Logs");
            activityLogFName = Path.Combine(logPath, "sme_activity.log");                      
            URLFile = Path.Combine(dataPath, "SME_sites.xml");

            // Marked as a background thread so it does not keep the process alive once the form
            // has closed; it polls the service every 20 seconds until _quit is set or it is
            // aborted.
            _backgroundWorkThread = new Thread(DoBackgroundWork);
            _backgroundWorkThread.IsBackground = true;
            _backgroundWorkThread.Start();
            this.serviceController1.ServiceName = "SiteMonitorEnterprise";
        }
        
        #endregion
        #region Methods
                
        /// <summary>
        /// Loads both settings files, sizes the window and columns from saved values, makes sure
        /// the data folder, log folder and site file exist, applies the licence key and the HTTPS
        /// protocol choice, offers to start the service, and then draws the list once. Any folder
        /// or file that has to be created here marks the run as a first run.
        /// </summary>
        private void MainWindow_Load(object sender, EventArgs e)
        {
            if (!Directory.Exists(dataPath))
            {
                firstTime = true;
                Directory.CreateDirectory(dataPath);
            }
            prefs = Preferences.LoadWithRetry(Path.Combine(dataPath, "smeconfig.xml"));
            // EPref.xml holds only layout values: column widths and window size.
            eprefs = EPreferences.Load(Path.Combine(dataPath, "EPref.xml"));            

            // Saved widths apply only when greater than 1, so an unset or zero value keeps the
            // designer width; Column1 to Column7 map to the seven list columns in order.
            if (eprefs.Column1 > 1)
                this.listViewCS.Columns[0].Width = eprefs.Column1;
            if (eprefs.Column2 > 1)
                this.listViewCS.Columns[1].Width = eprefs.Column2;
            if (eprefs.Column3 > 1)
                this.listViewCS.Columns[2].Width = eprefs.Column3;
            if (eprefs.Column4 > 1)
                this.listViewCS.Columns[3].Width = eprefs.Column4;
            if (eprefs.Column5 > 1)
                this.listViewCS.Columns[4].Width = eprefs.Column5;
            if (eprefs.Column6 > 1)
                this.listViewCS.Columns[5].Width = eprefs.Column6;
            if (eprefs.Column7 > 1)
                this.listViewCS.Columns[6].Width = eprefs.Column7;

            // The saved size is applied only when greater than 1, so a zero value left by a first
            // run keeps the designer size.
            if (eprefs.WinHeight > 1)
                this.Height = eprefs.WinHeight;
            if (eprefs.WinWidth > 1)
                this.Width = eprefs.WinWidth;
                       
            // The configured HTTP and TCP timeouts are copied into the static SiteCheck settings
            // so checks made from this process use them.
            SiteCheck.HttpTimeout = prefs.timeout;
            SiteCheck.TcpTimeout = prefs.tcptimeout;

            // An empty logFolder setting is filled with the default so it is stored on the next
            // save; a non-empty setting wins, and the activity log path below is rebuilt from
            // whichever folder results.
            if (string.IsNullOrEmpty(prefs.logFolder))
                prefs.logFolder = logPath;
            else
                logPath = prefs.logFolder;
            activityLogFName = Path.Combine(logPath, "sme_activity.log");

            // A missing log folder is created up front so the activity log, notifymsg.log and
            // Clear Logs all have a folder to work in.
            if (!Directory.Exists(logPath))
            {
                firstTime = true;
                Directory.CreateDirectory(logPath);
            }

            SiteCheck.HttpTimeout = prefs.timeout;
            SiteCheck.TcpTimeout = prefs.tcptimeout;

            // A missing site file is seeded with Utilities.constDS, so ReadURLList always has a
            // file to parse on a first run.
            if (!File.Exists(URLFile))
            {
                firstTime = true;
                StreamWriter sw = new StreamWriter(URLFile);
                sw.Write(Utilities.constDS);
                sw.Close(); 
            }
            
            // The saved key is decoded and validated again on every start; an empty key leaves
            // unlocked false.
            if (!string.IsNullOrEmpty(prefs.unlock))
            {
                string sKey = KeyDE.DecodeKey(prefs.unlock);
                unlocked = KeyDE.CheckKey(sKey);
            }
            // Applies the enabled HTTPS protocol flags process-wide before any request made from
            // this window.
            SetHttpsProtocol(prefs);
            
            this.toolStripStatusLbStatus.Text = "Welcome...";

            #region Start_Service?

            try
            {

                // Only a Stopped service triggers the prompt; running, paused and pending states
                // are left alone. Refresh makes the controller re-read its status after Start.
                if (serviceController1.Status == ServiceControllerStatus.Stopped)
                {
                    if (System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Service is stopped. Unless you start it you cannot monitor sites/hosts. \r\nDo you want to start it?", "SiteMonitor Enterprise", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        serviceController1.Start();
                        serviceController1.Refresh();
                    }
                }
                
            }
            catch (System.InvalidOperationException)
            {
                
                // ServiceController throws InvalidOperationException when the named service is not
                // installed, so that case runs the service executable with -i and marks this as a
                // first run.
                Trace.WriteLine("Missing Service ..Installing");
                System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Service is not installed. \r\nSiteMonitor Service will now be installed...", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Process.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteMonitorEnterprise.exe"), "-i");     
                this.firstTime = true;
            }
            #endregion
            // Passing null forces a full refresh even when auto refresh is switched off.
            UpdateUI(null);

            // The update check gets its own thread because it begins with a five-second sleep and
            // then waits on CheckUpdates; it reports back through Invoke.
            if (prefs.checkUpdates)
            {
                updateThread = new Thread(checkUpdate);
                updateThread.Start();
            }
            this.statusStrip1.Visible = true;
        }

        #region CleanBackupFiles
        /// <summary>
        /// Prunes the *.bak copies SaveURLList leaves in the data folder, but only once more than
        /// 30 exist. Files are deleted in the order Directory.GetFiles returns them; after each
        /// file the count is compared and then decremented, and the loop stops once the compared
        /// value reaches 10, so nine remain. Example: with 35 backups, 26 are deleted. A failed
        /// delete still counts toward the total.
        /// </summary>
        private void CleanBackupFiles()
        {
                try
                {
                    string[] files = Directory.GetFiles(dataPath, "*.bak");
                    int count = files.Length;
                    if (files.Length > 30)
                    {
                        foreach (string f in files)
                        {
                            try
                            {
                                File.Delete(f);
                            }
                            catch { }
                            if (count-- <= 10)
                                break;

                        }
                    }
                }
                catch { }
        }
        #endregion

        /// <summary>
        /// Runs after the form first appears: puts the service toolbar just right of the main one,
        /// minimizes (and so hides to the tray) when Program.Startup is set, and on a first run
        /// checks the required components before fetching the service state and refreshing.
        /// </summary>
        private void MainWindow_Shown(object sender, EventArgs e)
        {
            // Mono draws the main toolbar wider than Windows: the service toolbar goes after it
            tstripSME2.Location = new Point(tstripSME1a.Right + 1, 0);
            if (Program.Startup)
            {
                this.WindowState = FormWindowState.Minimized;
            }
            Trace.WriteLine("Start");
            if (Program.FirstTime || firstTime)
            {
                Trace.WriteLine("First Time!");
                try
                {

                    #region PreReq Checks
                    bool dbMissing;
                    bool reportViewMissing;
                    bool aspnetMissing;
                    // CheckRequirements reports three missing components through out flags; the
                    // third one is first installed automatically and re-checked, so a successful
                    // install clears its flag before the message choice below.
                    PreReqForm.CheckRequirements(out dbMissing, out reportViewMissing, out aspnetMissing);
                    
                    if (aspnetMissing)
                    {
                        Trace.WriteLine("Auto Install ASPNET");
                        if (PreReqForm.TryInstallASPNET())
                        {
                            aspnetMissing = PreReqForm.CheckASPNET();
                        }
                    }

                    // The combined dialog opens when at least two of the three flags are set; with
                    // exactly one set, the else branch shows a message for that component and
                    // opens a download or help page, and with none set it shows nothing.
                    bool showBox = false;
                    if (dbMissing && reportViewMissing && aspnetMissing)
                        showBox = true;
                    else if (dbMissing && reportViewMissing)
                        showBox = true;
                    else if (reportViewMissing && aspnetMissing)
                        showBox = true;
                    else if (dbMissing && aspnetMissing)
                        showBox = true;

                    if (showBox)
                    {
                        Trace.WriteLine("Show PreReq Auto First");
                        System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise detected missing components. Please install them for SiteMonitor Enterprise to work correctly.", "SiteMonitor Enterprise | Missing Components", MessageBoxButtons.OK, MessageBoxIcon.Information);                        
                        PreReqForm pf = new PreReqForm();
                        pf.ShowDialog();
                    }
                    else
                    {
                        Trace.WriteLine("Show Message");
                        if (dbMissing)
                        {
                            System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise detected that you have a missing component (Microsoft Sql Server CE). Do you wish to download?\r\n Once downloaded please install and reboot for SiteMonitor Enterprise to work correctly.", "SiteMonitor Enterprise | Missing Component", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // The message offers only OK, so the download page opens whatever the
                            // user clicks.
                            MainWindow.OpenURL("http://www.microsoft.com/en-us/download/details.aspx?id=17876");
                        }
                        if (reportViewMissing)
                        {
                            System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise detected that you have a missing component (Microsoft Report Viewer). Do you wish to download?\r\n Once downloaded please install and reboot for SiteMonitor Enterprise to work correctly.", "SiteMonitor Enterprise | Missing Component", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            MainWindow.OpenURL("http://www.microsoft.com/en-us/download/details.aspx?id=35747");
                        }
                        if (aspnetMissing)
                        {
                            // For this component Yes attempts the automatic install again, while
                            // any other answer opens a help page instead.
                            if (System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise detected that you have a missing component (Microsoft ASP.NET 4.5). Please enable it from IIS Configuration or Windows Features. Do you want to enable it now?", "SiteMonitor Enterprise | Missing Component", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information) == DialogResult.Yes)
                            {
                                if (PreReqForm.TryInstallASPNET())
                                {
                                    System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Successfully enabled Microsoft ASP.NET 4.5");
                                }
                            }
                            else
                            {
                                MainWindow.OpenURL("http://support.microsoft.com/kb/2736284");
                            }
                        }
                    }                    
                    #endregion

                    
                }
                catch
                {
                    // Any exception from the checks or their dialogs ends up here; the window
                    // carries on after the warning.
                    Trace.WriteLine("error:PreReq Failed");
                    System.Windows.Forms.MessageBox.Show(this, "Failed to check Required Components. Please ensure that missing components are installed for SiteMonitor Enterprise to work correctly.", "Error | SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                            
            }
            // Fetches the service state on the UI thread so UpdateUI can set the start, pause and
            // stop buttons at once rather than waiting for the first poll.
            servicestartstop_fetch();
            UpdateUI(null);
        }


        /// <summary>
        /// Body of updateThread: waits five seconds after start-up, then asks CheckUpdates about
        /// the current version and licence state. A null result means the check could not decide
        /// and false means no update; only true marshals UpdateAvailable onto the UI thread with
        /// the reported version.
        /// </summary>
        private void checkUpdate()
        {            
            Thread.Sleep(5000);
            double newVer;
            bool? ret = CheckUpdates.CheckUpdate(Utilities.Version, unlocked, out newVer);
            if (ret.HasValue)
            {
                if (ret.Value)
                {
                    this.Invoke(new UpdateAvailableDelegate(UpdateAvailable), newVer);
                }
            }          
            
        }

        private void UpdateAvailable(double newVer)
        {
            if (System.Windows.Forms.MessageBox.Show(this, "A New Update is Available. \r\nDo you want to download it?", "SiteMonitor Enterprise | Update", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                // Versions of 5.0 and above open a separate upgrade page; anything lower opens the
                // download URL from CheckUpdates. Example: 4.2 goes to
                // CheckUpdates.url_downloadurl, 5.0 to the upgrade page.
                if (newVer >= 5.0)
                {
                    MainWindow.OpenURL("http://www.vendor-product.example/Enterprise/majorupgrade.php");
                }
                else
                {
                    MainWindow.OpenURL(CheckUpdates.url_downloadurl);
                }
            }            
        }        
              

        

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox ab = new AboutBox();
            ab.ShowDialog();
        }

        private void helpToolStripMenuItem1_Click(object sender, EventArgs e)
        {

            MainWindow.OpenURL("http://www.vendor-product.example/Enterprise/help.php");
        }
        
        #region UpdateUI

        /// <summary>
        /// Shared refresh used by the polling thread, which passes the form as sender, and by menu
        /// and button handlers, which pass null. The licence text is redrawn on every tenth call,
        /// the site list and activity log when sender is null or auto refresh is on, and the
        /// service buttons on every call. Every exception is swallowed, so one bad refresh does not
        /// stop later ones.
        /// </summary>
        private void UpdateUI(object sender)
        {
            try
            {               
                unchecked
                {
                    // The post-increment means the first call (count 0) and then calls 10, 20 and
                    // so on take this branch; with the 20-second poll alone that is about every
                    // 200 seconds, and manual refreshes bring it sooner.
                    if (this.timerCount++ % 10 == 0)
                    {
                        this.toolStripStatusLabel2.Text = string.Empty;
                        if (!unlocked)
                        {
                            // Trial state is checked only while no valid key is present; otherwise
                            // the label stays empty.
                            if (Common.Trial.TrialExpired())
                            {                                
                                this.toolStripStatusLabel2.Text = "   Evaluation Expired";
                            }
                            else
                            {                                
                                int daysleft = Common.Trial.DaysLeft();
                                this.toolStripStatusLabel2.Text = "   Evaluation Version " + daysleft.ToString() + " days left";
                                
                            }
                        }

                        // The buy menu item, its separator and the status-bar link are shown
                        // exactly while the product is not unlocked.
                        this.buyToolStripMenuItem.Visible = !unlocked;
                        this.toolStripMenuItemBuy2.Visible = !unlocked;
                        this.toolStripStatusLbBuy.Visible = !unlocked;
                    }

                    // A null sender is a manual refresh and always goes through; the polling
                    // thread passes the form, so with auto refresh unchecked only the button
                    // states below change.
                    if (sender == null || tStipBtnAutoRefresh.CheckState == CheckState.Checked)
                    {
                        this.toolStripStatusLbStatus.Text = string.Empty;
                        lock (timerObj)
                        {
                            try
                            {
                                #region Sites Section
                                // false reuses the cached site table rather than parsing the XML
                                // file, so timed refreshes only re-merge the latest status array.
                                this.UpdateSitesList(false);

                                // Group order is reapplied after every rebuild, because the
                                // rebuild recreates groups in order of first use.
                                if (prefs.sortGroups)
                                {
                                    SortListViewCSGroups(prefs.sortGroupsAsc);
                                }

                                #endregion
                            }
                            catch { }

                            // Activity Section
                            try
                            {
                                if (System.IO.File.Exists(this.activityLogFName))
                                {
                                    // Opened read-only with ReadWrite sharing so the file can stay
                                    // open for writing elsewhere while it is read.
                                    FileStream fsActivityLog = new FileStream(this.activityLogFName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1024);
                                    // A file shorter than the saved offset has been truncated or
                                    // replaced, so reading starts over from the top; otherwise
                                    // only bytes added since the last refresh are read. Example:
                                    // offset 5000 with a 3000-byte file resets to 0 and re-reads
                                    // all 3000 bytes.
                                    if (this.activityLogPos > fsActivityLog.Length)
                                        this.activityLogPos = 0;

                                    fsActivityLog.Seek(this.activityLogPos, SeekOrigin.Begin);

                                    StreamReader srActivityLog = new StreamReader(fsActivityLog);
                                    StringBuilder sb = new StringBuilder(100);
                                    string line = string.Empty;
                                    while (line != null)
                                    {
                                        line = srActivityLog.ReadLine();
                                        if (line != null)
                                            sb.AppendLine(line);
                                    }
                                    // The length read here becomes the starting offset for the
                                    // next refresh.
                                    long pos = fsActivityLog.Length;
                                    srActivityLog.Close();
                                    fsActivityLog.Dispose();

                                    // New text is appended and scrolled into view rather than
                                    // replacing the box, so earlier lines stay until the Clear
                                    // button empties it.
                                    this.richTBoxActivity.AppendText(sb.ToString());
                                    this.activityLogPos = pos;
                                    this.richTBoxActivity.ScrollToCaret();
                                }
                            }
                            catch (IOException)
                            {
                            }
                        }
                    }
                    else
                    {
                        // The poller still calls in every 20 seconds while this is shown; only the
                        // button update below runs.
                        this.toolStripStatusLbStatus.Text = "Auto Refresh Disabled!";
                    }

                    this.servicesstartstop_update();
                }
            }
            catch { }
        }

        #endregion

       
        /// <summary>
        /// Builds a WCF client for the service's Status endpoint at the host and remoting port read
        /// from portconfig.xml, using a WSHttpBinding with SecurityMode.None, maximum message
        /// sizes, 10-minute send and receive timeouts and a 3-minute open timeout. Returns null
        /// when the proxy is not in Created, Opening or Opened state or when anything throws, so
        /// callers must check for null; each call creates a new proxy that the caller must Close or
        /// Abort.
        /// </summary>
        internal static CStatusClient _GetStatusClientStatus()
        {

            try
            {
                SiteMonitorE.Common.PortConf pc = SiteMonitorE.Common.PortConf.Load(Path.Combine(dataPath, "portconfig.xml"));
                WSHttpBinding myBinding = new WSHttpBinding(SecurityMode.None);
                myBinding.MaxReceivedMessageSize = int.MaxValue;

                myBinding.MaxBufferPoolSize = int.MaxValue;
                myBinding.SendTimeout = new TimeSpan(0, 10, 0);
                myBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
                myBinding.OpenTimeout = new TimeSpan(0, 3, 0);

                // The address is http, the host from GetHost, the remoting port, and then /Status;
                // the other two factories differ only in this last segment.
                EndpointAddress myEndpoint = new EndpointAddress("http://" + pc.GetHost() + ":" + pc.RemotingPort + "/Status");
                // and create a client proxy to talk to the server
                CStatusClient client = new CStatusClient(myBinding, myEndpoint);
                if (client.State != CommunicationState.Created && client.State != CommunicationState.Opened && client.State != CommunicationState.Opening)
                    client = null;

                myBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                myBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                return client;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same construction as _GetStatusClientStatus but for the Config endpoint, which this
        /// window uses to read and write general settings, push all preferences and test outbound
        /// connectivity; null on failure.
        /// </summary>
        internal static CConfigClient _GetConfigClientStatus()
        {

            try
            {
                SiteMonitorE.Common.PortConf pc = SiteMonitorE.Common.PortConf.Load(Path.Combine(dataPath, "portconfig.xml"));
                WSHttpBinding myBinding = new WSHttpBinding(SecurityMode.None);
                myBinding.MaxReceivedMessageSize = int.MaxValue;
                myBinding.MaxBufferPoolSize = int.MaxValue;                
                
                myBinding.SendTimeout = new TimeSpan(0, 10, 0);
                myBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
                myBinding.OpenTimeout = new TimeSpan(0, 3, 0);

                EndpointAddress myEndpoint = new EndpointAddress("http://" + pc.GetHost() + ":" + pc.RemotingPort + "/Config");
                // and create a client proxy to talk to the server
                CConfigClient client = new CConfigClient(myBinding, myEndpoint);
                if (client.State != CommunicationState.Created && client.State != CommunicationState.Opened && client.State != CommunicationState.Opening)
                    client = null;

                myBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                myBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                return client;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Same construction again for the URLDS endpoint, returning a CUrlDSClient or null when
        /// building it fails.
        /// </summary>
        internal static CUrlDSClient _GetURLDsClientStatus()
        {
            try
            {
                SiteMonitorE.Common.PortConf pc = SiteMonitorE.Common.PortConf.Load(Path.Combine(dataPath, "portconfig.xml"));
                WSHttpBinding myBinding = new WSHttpBinding(SecurityMode.None);
                myBinding.MaxReceivedMessageSize = int.MaxValue;
                myBinding.MaxBufferPoolSize = int.MaxValue;                
                
                myBinding.SendTimeout = new TimeSpan(0, 10, 0);
                myBinding.ReceiveTimeout = new TimeSpan(0, 10, 0);
                myBinding.OpenTimeout = new TimeSpan(0, 3, 0);

                EndpointAddress myEndpoint = new EndpointAddress("http://" + pc.GetHost() + ":" + pc.RemotingPort + "/URLDS");
                // and create a client proxy to talk to the server
                CUrlDSClient client = new CUrlDSClient(myBinding, myEndpoint);
                if (client.State != CommunicationState.Created && client.State != CommunicationState.Opened && client.State != CommunicationState.Opening)
                    client = null;

                myBinding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                myBinding.ReaderQuotas.MaxArrayLength = int.MaxValue;
                return client;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region Background Thread
        /// <summary>
        /// Body of the polling thread. It first refreshes the service state and prunes backups,
        /// then loops: fetch the status array, refresh the service state, redraw on the UI thread,
        /// sleep 20 seconds, and prune backups every 1000 passes (about 5.5 hours of sleep time).
        /// Failures inside a pass are swallowed so the loop continues, while an exception that
        /// escapes the loop, such as one thrown by Invoke, ends the thread.
        /// </summary>
        private void DoBackgroundWork()
        {
            try
            {
                #region Try Start Service and Clear Backup Files
                try
                {
                    this.servicestartstop_fetch();
                    CleanBackupFiles();
                }
                catch { }
                #endregion

                // Pass counter that drives the periodic backup pruning below.
                long i = 0;
                while (true)
                {
                    i++;
                    // _quit is checked before and after the service call, which can block for
                    // minutes under the binding's timeouts, so a closing form is noticed without
                    // finishing the whole pass.
                    if (_quit)
                    {
                        return;
                    }
                    #region Get Current Status from Service

                    try
                    {                        
                        CStatusClient client = _GetStatusClientStatus();
                        if (client != null)
                        {
                            CurrentStatus[] csarr = null;
                            try
                            {

                                // Communication and timeout failures abort the proxy and leave
                                // csarr null, so currentStatus is cleared and the list falls back
                                // to blank local rows; any other exception also aborts, is
                                // rethrown and is swallowed by the surrounding catch, leaving
                                // currentStatus at its previous value.
                                csarr = client.GetStatus();                                
                                client.Close();

                            }
                            catch (System.ServiceModel.CommunicationException)
                            {
                                csarr = null;
                                client.Abort();
                            }
                            catch (System.TimeoutException)
                            {
                                csarr = null;
                                client.Abort();

                            }
                            catch (System.Exception)
                            {
                                csarr = null;
                                client.Abort();
                                throw;
                            }
                            // A single reference assignment, so the UI thread sees either the old
                            // array or the new one and never a partly filled one.
                            currentStatus = csarr;
                        }
                    }
                    catch
                    {

                    }
                    #endregion

                    if (_quit)
                    {
                        return;
                    }

                    #region Start Service
                    // Refreshes serviceStatus off the UI thread so the redraw below only maps it
                    // onto buttons.
                    this.servicestartstop_fetch();
                    #endregion

                    #region Refresh Window
                    // Invoke blocks until UpdateUI has finished on the UI thread; the handle check
                    // skips redrawing until the window exists, which matters because the
                    // constructor starts this thread before the form is shown.
                    if (this.IsHandleCreated)
                        this.Invoke(new UpdateUIDelegate(this.UpdateUI), this);
                    #endregion

                    // Fixed 20-second gap between passes; total cycle time is this plus however
                    // long the service call and the redraw take.
                    Thread.Sleep(20000);

                    #region Clear Backup Files
                    try
                    {
                        // i is 1 on the first pass, so the first in-loop prune comes on pass 1000;
                        // the call before the loop covers start-up.
                        if (i % 1000 == 0)
                        {
                            CleanBackupFiles();
                        }
                    }
                    catch { }
                    #endregion
                }
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Ctrl+F5 rebuilds the list after re-reading the site file from disk and reports the key
        /// as handled; plain F5 is the Refresh menu shortcut, which calls UpdateUI(null) and reuses
        /// the cached table.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == (Keys.F5 | Keys.Control))
            {                
                this.UpdateSitesList(true);
                return true;
            }            
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Overload used after edits and imports: always re-reads the site file so the list
        /// reflects what was just saved.
        /// </summary>
        private void UpdateSitesList()
        {
            this.UpdateSitesList(true);
        }
        #region UpdateSitesList
        /// <summary>
        /// Rebuilds the grouped list view from two sources: the service's status array and the
        /// local site table. Status entries whose lower-cased URL is in the table become rows with
        /// the service's result, response time, last-check time and status code; table rows that no
        /// entry covered are then added as blank rows. It also tracks the newest check time for the
        /// status bar and whether any enabled row failed, which drives the tray balloon and icon.
        /// </summary>
        private void UpdateSitesList(bool reload)
        {
            // Sentinel date; the status bar shows a time only when some entry checked later than
            // this, so an empty or missing status array leaves the label as UpdateUI left it.
            DateTime lastCheckDT = new DateTime(1990, 1, 1);
            bool anyFailed = false;

            urllist urlDS = null;
            
            // reload forces a file read; otherwise the cached table is used, and the file is read
            // only when nothing has been cached yet. With the file missing and nothing cached,
            // urlDS stays null.
            if (reload || this._urlDS == null)
            {
                if (File.Exists(URLFile))
                    ReadURLList(out urlDS);
            }
            else
                urlDS = this._urlDS;

            Dictionary<string, ListViewGroup> temp = new Dictionary<string, ListViewGroup>();
            

            try
            {
                // The check-box handler is detached during the rebuild so setting lvi.Checked does
                // not write the site file back once per row; the finally block reattaches it.
                this.listViewCS.ItemChecked -= new ItemCheckedEventHandler(listViewCS_ItemChecked);
                this.listViewCS.SuspendLayout();
                this.listViewCS.BeginUpdate();
                if (currentStatus != null)
                {
                    CurrentStatus[] csarr = currentStatus;
                    
                    // Items and groups are cleared together, since every group is recreated below
                    // from the rows that use it.
                    this.listViewCS.Items.Clear();
                    this.listViewCS.Groups.Clear();
                    // Both lookups are keyed by the lower-cased URL so status entries match table
                    // rows regardless of case. Dictionary.Add throws when two table rows have URLs
                    // that differ only by case, which ends the rebuild and passes the exception to
                    // the caller.
                    Dictionary<string, bool> _enabled = new Dictionary<string, bool>();
                    Dictionary<string, DataRow> _urlMatch = new Dictionary<string, DataRow>();
                    foreach (DataRow dr in urlDS.Tables[0].Rows)
                    {
                        string url = dr["url"] as string;
                        url = url.ToLowerInvariant();
                        _enabled.Add(url, Convert.ToBoolean(dr["enabled"]));                        
                        _urlMatch.Add(url, dr);
                    }
                    foreach (CurrentStatus curStatus in csarr)
                    {
                        // Tracks the newest LastCheck across all entries, including those filtered
                        // out of view or skipped below.
                        if (curStatus.LastCheck > lastCheckDT)
                        {
                            lastCheckDT = curStatus.LastCheck;
                        }
                        bool enabled = false;
                        string scurl = curStatus.URL.ToLowerInvariant();
                        // Status entries for URLs that are no longer in the table are skipped, so
                        // removed sites vanish from the list even while the service still reports
                        // them.
                        if (_enabled.ContainsKey(scurl))
                        {
                            enabled = _enabled[scurl];
                            string match = curStatus.Match;
                            WebCheckResult result = curStatus.wcr;
                            string fName = curStatus.FriendlyName;
                            // On a reload the table's match text and name take precedence over the
                            // service's copy; if the match text was changed locally, the result
                            // shows Unknown until a check with the new text comes back. Example:
                            // the service still has 'Welcome' while the table now says 'Login', so
                            // the row shows Unknown.
                            if (reload && _urlMatch.ContainsKey(scurl))
                            {
                                match = _urlMatch[scurl]["txt"] as string;
                                if (match != curStatus.Match)
                                    result = WebCheckResult.Unknown;
                                fName = _urlMatch[scurl]["name"] as string;
                            }
                            // The status-code match, when set, is shown in brackets after the text
                            // match, for example 'Login [200]'.
                            string pMatch = match;
                            if (!string.IsNullOrWhiteSpace(curStatus.StatusCodeMatch))                            
                                pMatch = pMatch + " [" + curStatus.StatusCodeMatch + "]";                            

                                        

                            // Values follow the seven designer columns: result, friendly name,
                            // URL, match, response in milliseconds, last check and status code.
                            ListViewItem lvi = new ListViewItem(new string[] { result.ToString(), fName, curStatus.URL, pMatch, curStatus.Response.TotalMilliseconds.ToString() + "ms", curStatus.LastCheck.ToString(), curStatus.StatusCode.ToString() });
                            lvi.Checked = enabled;
                            // Disabled sites are drawn in grey so they stand out from enabled ones
                            // at a glance.
                            if (lvi.Checked)
                                lvi.ForeColor = Color.Black;
                            else
                                lvi.ForeColor = Color.Gray;
                            // temp maps each group name to its ListViewGroup so all rows of a
                            // group share one header; groups are created in order of first use.
                            if (temp.ContainsKey(curStatus.Group))
                            {
                                lvi.Group = temp[curStatus.Group];
                            }
                            else
                            {
                                ListViewGroup lvgg = new ListViewGroup(curStatus.Group);
                                this.listViewCS.Groups.Add(lvgg);
                                lvi.Group = lvgg;
                                temp.Add(curStatus.Group, lvgg);
                            }

                            // The Tag holds the URL exactly as the service reported it; edit,
                            // remove, check, open and the check-box handler all look rows up by
                            // this value.
                            lvi.Tag = curStatus.URL;
                            // Image indices follow imageListStatus: 0 white for unknown, 1 green
                            // for success, and 3 red for both failure and warning. Only enabled
                            // rows that failed or warned set anyFailed.
                            switch (result)
                            {
                                case WebCheckResult.Failed:
                                    {
                                        lvi.ImageIndex = 3;

                                        if (lvi.Checked)
                                            anyFailed = true;                                                                                                                                        
                                    }
                                    break;
                                case WebCheckResult.Success:
                                    lvi.ImageIndex = 1;
                                    break;
                                case WebCheckResult.Warning:
                                    lvi.ImageIndex = 3;

                                    if (lvi.Checked)
                                        anyFailed = true;
                                    break;
                                default:
                                    lvi.ImageIndex = 0;
                                    break;
                            }

                            // Filter tags come from the drop-down items: null or 0 shows all, 1
                            // failed, 2 warning, 3 success and 4 unknown. Rows for filtered-out
                            // entries are built but never added.
                            if (this.tsDDFilter.Tag == null || this.tsDDFilter.Tag.ToString() == "0")
                                this.listViewCS.Items.Add(lvi);
                            else
                            {
                                if (this.tsDDFilter.Tag.ToString() == "1" && result == WebCheckResult.Failed)
                                {
                                    this.listViewCS.Items.Add(lvi);
                                }
                                else if (this.tsDDFilter.Tag.ToString() == "2" && result == WebCheckResult.Warning)
                                {
                                    this.listViewCS.Items.Add(lvi);
                                }
                                else if (this.tsDDFilter.Tag.ToString() == "3" && result == WebCheckResult.Success)
                                {
                                    this.listViewCS.Items.Add(lvi);
                                }
                                else if (this.tsDDFilter.Tag.ToString() == "4" && result == WebCheckResult.Unknown)
                                {
                                    this.listViewCS.Items.Add(lvi);
                                }
                            }
                        }
                    }

                }
                else
                {
                    // Without a status array the list starts empty, and the section below fills it
                    // with blank rows from the table.
                    this.listViewCS.Items.Clear();
                    this.listViewCS.Groups.Clear();
                }

                #region Update Disabled
                // The URLs already shown are collected lower-cased and sorted so BinarySearch can
                // test membership; the sort and the search both use the default string comparer,
                // which keeps them consistent.
                List<string> scurlsdisabled = new List<string>();
                foreach (ListViewItem lvi in this.listViewCS.Items)
                {
                    string cururl = (string)lvi.Tag;
                    scurlsdisabled.Add(cururl.ToLowerInvariant());
                }
                scurlsdisabled.Sort();
                // urlDS is null only when no file could be read and nothing was cached, in which
                // case no blank rows are added.
                if (urlDS != null)
                {
                    foreach (DataRow dr in urlDS.Tables[0].Rows)
                    {
                        string cururl = (string)dr["url"];

                        // Table rows with no shown status row get a blank row with the white
                        // image, except the placeholder URL dummy; unlike status rows they appear
                        // only under the All filter.
                        if (cururl != "dummy" && scurlsdisabled.BinarySearch(cururl.ToLowerInvariant()) < 0)
                        {

                            // With no status for this site, every column comes from the table row
                            // and the result, response, time and code columns stay empty.
                            string scmatch = Utilities._readStringDR(dr, "scmatch");
                            string match = dr["txt"] as string;
                            if (!string.IsNullOrWhiteSpace(scmatch))                            
                                match = match + " [" + scmatch + "]";



                            ListViewItem lvi = new ListViewItem(new string[] { string.Empty, dr["name"] as string, dr["url"] as string, match, string.Empty, string.Empty, string.Empty });
                            lvi.Tag = dr["url"];
                            lvi.Checked = Utilities._readBooleanDR(dr, "enabled");
                            if (lvi.Checked)
                                lvi.ForeColor = Color.Black;
                            else
                                lvi.ForeColor = Color.Gray;
                            lvi.ImageIndex = 0;
                            // Groups are shared with the status rows above through temp, so a site
                            // without status still lands under the same header as its group mates.
                            string sGroup = dr["group"] as string;
                            if (temp.ContainsKey(sGroup))
                            {
                                lvi.Group = temp[sGroup];
                            }
                            else
                            {
                                ListViewGroup lvg2 = new ListViewGroup(sGroup);
                                this.listViewCS.Groups.Add(lvg2);
                                lvi.Group = lvg2;
                                temp.Add(sGroup, lvg2);
                            }

                            if (this.tsDDFilter.Tag == null || this.tsDDFilter.Tag.ToString() == "0")                            
                                this.listViewCS.Items.Add(lvi);                            
                        }
                    }
                }                

                #endregion


            }
            finally
            {
                this.listViewCS.ResumeLayout();
                this.listViewCS.EndUpdate();
                this.listViewCS.ItemChecked += new ItemCheckedEventHandler(listViewCS_ItemChecked);
            }

            if (lastCheckDT.Year > 1990)
            {
                this.toolStripStatusLbStatus.Text = lastCheckDT.ToString();
            }

            // A balloon appears only when an enabled row failed or warned and notifymsg.log exists
            // with text that differs, by ordinal comparison, from the last balloon; the failure
            // icon is set only together with such a new balloon. When nothing failed the normal
            // icon comes back and oldNotifyMsg is kept, so an identical message after recovery
            // raises no second balloon.
            if (anyFailed)
            {
                string strNotifyMessage = null;

                string notifymsg = Path.Combine(logPath, "notifymsg.log");
                if (File.Exists(notifymsg))
                {

                    using (StreamReader sr = new StreamReader(notifymsg))
                    {
                        strNotifyMessage = sr.ReadToEnd();
                    }

                    if (!String.Equals(strNotifyMessage, oldNotifyMsg, StringComparison.Ordinal))
                    {
                        // 5000 is the balloon timeout in milliseconds.
                        this.notifyIcon1.ShowBalloonTip(5000,
                            "SiteMonitor Enterprise Sites/Hosts Failed", strNotifyMessage,
                            ToolTipIcon.Warning);
                        this.oldNotifyMsg = strNotifyMessage;
                        this.notifyIcon1.Icon = global::SiteMonitorE.Properties.Resources.Fail;


                    }
                }





            }
            else
            {
                this.notifyIcon1.Icon = global::SiteMonitorE.Properties.Resources.App;
            }
        }
        #endregion

        /// <summary>
        /// Starts a stopped service or resumes a paused one, then refreshes and redraws the
        /// buttons; InvalidOperationException, which ServiceController throws when the service is
        /// missing or cannot carry out the request, is ignored.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // Start                        
            try
            {
                // States other than Stopped and Paused make no request, and the refresh below only
                // redraws the current state.
                if (serviceController1.Status == ServiceControllerStatus.Stopped)
                {
                    serviceController1.Start();
                }
                else if (serviceController1.Status == ServiceControllerStatus.Paused)
                {
                    serviceController1.Continue();
                }
                serviceController1.Refresh();
                this.servicestartstop_display();
            }
            catch (System.InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Pauses the service; if the controller throws InvalidOperationException the error is
        /// ignored and the buttons keep their previous states.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            //Pause
            try
            {
                serviceController1.Pause();
                serviceController1.Refresh();
                this.servicestartstop_display();
            }
            catch (System.InvalidOperationException)
            {
            }
        }
        
        /// <summary>
        /// Stops the service; the call returns without waiting for the stop to finish, so the
        /// refreshed state is often a pending one that leaves all three buttons disabled.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            //Stop
            try
            {
                serviceController1.Stop();
                serviceController1.Refresh();
                this.servicestartstop_display();
            }
            catch (System.InvalidOperationException)
            {
            }
        }
        /// <summary>
        /// Reads the current service state into serviceStatus without touching any control, so the
        /// polling thread can call it; a missing service reads as Stopped.
        /// </summary>
        private void servicestartstop_fetch()
        {
            bool serviceStop = false;
            try
            {
                serviceController1.Refresh();
                this.serviceStatus = serviceController1.Status;
            }
            catch (System.InvalidOperationException)
            {
                serviceStop = true;
            }
            if (serviceStop)
            {
                this.serviceStatus = ServiceControllerStatus.Stopped;
            }
        }
        /// <summary>
        /// Maps serviceStatus onto the buttons: Stopped enables Start, Paused enables Start and
        /// Stop, Running enables Pause and Stop. Pending states leave all three disabled, which
        /// ShowServiceStopped reads as starting or stopping.
        /// </summary>
        private void servicesstartstop_update()
        {
            this.tsbtnStart.Enabled = false;
            this.tsbtnPause.Enabled = false;
            this.tsbtnStop.Enabled = false;
            if (this.serviceStatus == ServiceControllerStatus.Stopped)
            {
                this.tsbtnStart.Enabled = true;
            }
            else if (this.serviceStatus == ServiceControllerStatus.Paused)
            {
                this.tsbtnStart.Enabled = true;
                this.tsbtnStop.Enabled = true;
            }
            else if (this.serviceStatus == ServiceControllerStatus.Running)
            {
                this.tsbtnPause.Enabled = true;
                this.tsbtnStop.Enabled = true;
            }                        
        }

        /// <summary>
        /// UI-thread combination of fetch and update: re-reads the state, sets the buttons the same
        /// way, and also enables the list only while the service runs. If reading the state throws,
        /// all three buttons stay disabled and serviceStatus keeps its old value.
        /// </summary>
        private void servicestartstop_display()
        {
            this.tsbtnStart.Enabled = false;
            this.tsbtnPause.Enabled = false;
            this.tsbtnStop.Enabled = false;
            try
            {
                serviceController1.Refresh();
                var status = serviceController1.Status;
                if (status == ServiceControllerStatus.Stopped)
                {
                    this.tsbtnStart.Enabled = true;
                    this.listViewCS.Enabled = false;
                }
                else if (status == ServiceControllerStatus.Paused)
                {
                    this.tsbtnStart.Enabled = true;
                    this.tsbtnStop.Enabled = true;
                    this.listViewCS.Enabled = false;
                }
                else if (status == ServiceControllerStatus.Running)
                {
                    this.tsbtnPause.Enabled = true;
                    this.tsbtnStop.Enabled = true;
                    this.listViewCS.Enabled = true;
                }
                this.serviceStatus = status;
            }
            catch (System.InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Add: collects the existing group names for the dialog, pre-fills a blank site with the
        /// default interval and GET, and on OK appends it to the site file. The service warning
        /// from ShowServiceStopped is shown but its result is not checked, so the dialog opens
        /// anyway.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            ShowServiceStopped();

            // Group names come from the headers currently in the list, so a filter that hides
            // every row of a group also hides that group from the dialog.
            List<GROUP> groups = new List<GROUP>();
            foreach (ListViewGroup lvg in listViewCS.Groups)
            {
                groups.Add(new GROUP(lvg.Header));
            }

            string sname = string.Empty,
                sburl = string.Empty,
                smtext = string.Empty,
                sscmatch = string.Empty,
                sgroup = string.Empty;
            // New sites start with the global check interval from preferences.
            int iInterval = prefs.checkInterval;
            string sEmailAdd = string.Empty;
            string sSMSAdd = string.Empty;
            bool bEmail = true;
            bool bSMS = true;
            bool bECred = false;
            string sUser = string.Empty;
            string sPass = string.Empty;
            string sVerb = "GET";
            string sContentType = string.Empty;
            string sHeaders = string.Empty;
            string sSendData = string.Empty;
            bool sAllowRedirect = true;

            if (AddSite.ShowAddDialog(groups.ToArray(),ref sname, ref sburl, ref smtext, ref iInterval, ref sgroup, ref sEmailAdd, ref sSMSAdd, ref bEmail, ref bSMS,ref bECred, ref sUser, ref sPass, ref sscmatch,ref sVerb , ref sContentType,ref sHeaders,ref sSendData,ref sAllowRedirect, prefs) == DialogResult.OK)
            {
                urllist urlDS = new urllist();
                // The file is re-read rather than using the cache so the duplicate test and the
                // write see the latest contents; comparison ignores case, so a URL differing only
                // in case is refused.
                if (File.Exists(URLFile))
                    ReadURLList(out urlDS);   
                foreach (DataRow dr in urlDS.Tables[0].Rows)
                {
                    if (String.Equals(dr["url"].ToString(), sburl,StringComparison.InvariantCultureIgnoreCase))
                    {
                        System.Windows.Forms.MessageBox.Show(this, "Cannot Add Duplicates", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                #region Add new item

                {

                    DataRow newdr = urlDS.Tables[0].NewRow();
                    newdr["name"] = sname;
                    newdr["url"] = sburl;
                    newdr["txt"] = smtext;
                    newdr["group"] = sgroup;
                    newdr["interval"] = iInterval;
                    // New sites start enabled; the password is stored only in encrypted form, and
                    // an empty password is stored as an empty string.
                    newdr["enabled"] = true;
                    newdr["email"] = bEmail;
                    newdr["sms"] = bSMS;
                    newdr["emailadditional"] = sEmailAdd;
                    newdr["smsadditional"] = sSMSAdd;
                    
                        newdr["ecred"] = bECred;
                        newdr["euser"] = sUser;
                        if (!string.IsNullOrEmpty(sPass))
                            newdr["epass"] = EncDec.encrypt(sPass, "ENCRYPTION_KEY_PLACEHOLDER");                            
                        else
                            newdr["epass"] = string.Empty;
                    

                    //httpcheck
                    newdr["scmatch"] = sscmatch;
                    newdr["verb"] = sVerb;
                    newdr["contenttype"] = sContentType;
                    newdr["headers"] = sHeaders;
                    newdr["senddata"] = sSendData;
                    newdr["allowredirect"] = sAllowRedirect;

                    // Each new row gets a fresh GUID string as its id.
                    newdr["id"] = System.Guid.NewGuid().ToString();
                    urlDS.Tables[0].Rows.Add(newdr);

                    // Saves with a backup and then reloads, so the new site appears at once as a
                    // blank row until the service reports on it.
                    this.SaveURLList(urlDS, URLFile);


                    this.UpdateSitesList();

                }
                #endregion
            }
        }        

        #region Read URL List
        /// <summary>
        /// Tries up to four times with 200 ms between attempts, since the file may be in the middle
        /// of being written. urlDS is created before the first attempt, so after four failures the
        /// caller still gets a non-null urllist and _urlDS keeps its previous value.
        /// </summary>
        private void ReadURLList(out urllist urlDS)
        {
            urlDS = new urllist();
            int count = 0;
            while (count < 4)
            {
                count++;
                try
                {
                    urlDS.ReadXml(URLFile);
                    this._urlDS = urlDS;
                }
                catch
                {
                    Thread.Sleep(200);
                    continue;
                }
                break;
            } 
        }
        #endregion

        #region Save URL List
        /// <summary>
        /// Copies the current file to a backup whose name is the file name plus the current tick
        /// count plus .bak, for example SME_sites.xml637000000000000000.bak, ignoring copy
        /// failures. It then writes the table, retrying up to four times 300 ms apart on
        /// IOException; other exceptions reach the caller. A successful write also refreshes the
        /// _urlDS cache.
        /// </summary>
        private void SaveURLList(urllist urlDS, string URLFile)
        {
            try
            {
                File.Copy(URLFile, URLFile + System.DateTime.Now.Ticks.ToString() + ".bak");
            }
            catch { }
            int count = 0;
            while (count < 4)
            {
                count++;
                try
                {
                    urlDS.WriteXml(URLFile);
                    this._urlDS = urlDS;
                }
                catch (IOException)
                {
                    Thread.Sleep(300);
                    continue;
                }
                break;
            } 
        }
        #endregion


        #region Edit
        /// <summary>
        /// Edit: finds the table row for the first selected list row by its URL Tag, fills the
        /// shared add/edit dialog from it, and on OK writes the changes back, refusing a URL
        /// already used by another row. Saving an edit always re-enables the site.
        /// </summary>
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            ShowServiceStopped();


            // Only the first selected row is edited when several are selected.
            if (this.listViewCS.SelectedItems == null || this.listViewCS.SelectedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please select a Site/Host from the list.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            List<GROUP> groups = new List<GROUP>();
            foreach (ListViewGroup lvg in listViewCS.Groups)
            {
                groups.Add(new GROUP(lvg.Header));
            }

            urllist urlDS = null;
            ReadURLList(out urlDS);
            DataRow selectedRow = null;
            // The lookup ignores case because the Tag holds the service's spelling of the URL,
            // which may differ in case from the table's.
            string origUrl = this.listViewCS.SelectedItems[0].Tag as string;
            for (int i = 0; i < urlDS.Tables[0].Rows.Count; ++i)
            {
                DataRow dr = urlDS.Tables[0].Rows[i];
                if (String.Equals(dr["url"].ToString(), origUrl, StringComparison.InvariantCultureIgnoreCase))
                {
                    selectedRow = dr;
                    break;
                }
            }
            // Reached when the site was removed from the file after the list was drawn.
            if (selectedRow == null)
            {
                MessageBox.Show("Fatal Error: Could not find URL in DataSource!");
                return;
            }

            string sname = selectedRow["name"] as string;
            string sburl = this.listViewCS.SelectedItems[0].Tag as string;
            string smtext = selectedRow["txt"] as string;
            string sgroup = selectedRow["group"] as string;
            // Convert.ToInt32 throws on a missing or non-numeric interval, and nothing here
            // catches it.
            int iInterval = Convert.ToInt32(selectedRow["interval"]);            
            
            string sscmatch = Utilities._readStringDR(selectedRow, "scmatch");
            string sEmailAdd = Utilities._readStringDR(selectedRow, "emailadditional");
            string sSMSAdd = Utilities._readStringDR(selectedRow, "smsadditional");
            bool bEmail = Utilities._readBooleanDR(selectedRow, "email");
            bool bSMS = Utilities._readBooleanDR(selectedRow, "sms");
            bool bECred = Utilities._readBooleanDR(selectedRow, "ecred");
            string sUser = Utilities._readStringDR(selectedRow, "euser");
            // The stored password is decrypted for the dialog; if decryption fails, user and
            // password are both blanked, so the dialog shows no credentials and saving writes them
            // back empty.
            string sPass = Utilities._readStringDR(selectedRow, "epass");
            try
            {
                    if (!string.IsNullOrEmpty(sPass))
                        sPass = EncDec.decrypt(sPass, "ENCRYPTION_KEY_PLACEHOLDER");

            }
            catch
            {
                sUser = string.Empty;
                sPass = string.Empty;
            }


            string sVerb = Utilities._readStringDR(selectedRow, "verb");
            string sContentType = Utilities._readStringDR(selectedRow, "contenttype");
            string sHeaders = Utilities._readStringDR(selectedRow, "headers");
            string sSendData = Utilities._readStringDR(selectedRow, "senddata");
            bool sAllowRedirect = Utilities._readBooleanDRNeg(selectedRow, "allowredirect");


            if (AddSite.ShowAddDialog(groups.ToArray(), ref sname, ref sburl, ref smtext, ref iInterval, ref sgroup,ref sEmailAdd, ref sSMSAdd, ref bEmail, ref bSMS,ref bECred, ref sUser, ref sPass,ref sscmatch, ref sVerb, ref sContentType, ref sHeaders, ref sSendData, ref sAllowRedirect, prefs) == DialogResult.OK)
            {
                #region Edit Item

                foreach (DataRow dr in urlDS.Tables[0].Rows)
                {
                    // ReferenceEquals excludes the row being edited, so keeping the same URL does
                    // not count as a duplicate.
                    if (!Object.ReferenceEquals(selectedRow,dr) && String.Equals(dr["url"].ToString(), sburl,StringComparison.InvariantCultureIgnoreCase))
                    {
                        System.Windows.Forms.MessageBox.Show(this, "URL already present. You cannot add duplicates", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
                
                {
                    string origName = selectedRow["name"] as string;

                    selectedRow["name"] = sname;
                    selectedRow["url"] = sburl;
                    selectedRow["txt"] = smtext;
                    selectedRow["scmatch"] = sscmatch;
                    selectedRow["group"] = sgroup;
                    selectedRow["interval"] = iInterval;
                    // Editing turns the site back on even if its check box was cleared before.
                    selectedRow["enabled"] = true;
                    selectedRow["email"] = bEmail;
                    selectedRow["sms"] = bSMS;
                    selectedRow["emailadditional"] = sEmailAdd;
                    selectedRow["smsadditional"] = sSMSAdd;
                    selectedRow["ecred"] = bECred;
                    selectedRow["euser"] = sUser;
                    if (!string.IsNullOrEmpty(sPass))
                        selectedRow["epass"] = EncDec.encrypt(sPass, "ENCRYPTION_KEY_PLACEHOLDER");
                    else
                        selectedRow["epass"] = string.Empty;

                    
                    // Rows without an id get a new GUID on edit; existing ids are kept so the site
                    // keeps its identity.
                    if (string.IsNullOrWhiteSpace(Utilities._readStringDR(selectedRow, "id")))
                    {
                        selectedRow["id"] = System.Guid.NewGuid().ToString();
                    }
                    
                    //httpcheck
                    selectedRow["verb"] = sVerb;
                    selectedRow["contenttype"] = sContentType;
                    selectedRow["headers"] = sHeaders;
                    selectedRow["senddata"] = sSendData;
                    selectedRow["allowredirect"] = sAllowRedirect;

                    selectedRow.AcceptChanges();

                    this.SaveURLList(urlDS, URLFile);

                    // The status service keeps its own copy of the friendly name, so a rename is
                    // sent to it; timed refreshes take the name from the service and would
                    // otherwise keep showing the old one. A null client throws inside the try and
                    // is handled by the catch.
                    if (origName != sname)
                    {
                        SiteMonitorE.SiteMonitorEStatus.CStatusClient client2 = MainWindow._GetStatusClientStatus();
                        try
                        {
                            client2.UpdateStatusName(sburl, sname);
                            client2.Close();
                        }
                        catch
                        {
                            if (client2 != null) client2.Abort();
                        }
                    }
                    this.UpdateSitesList();

                }
                #endregion
            }
        }
        #endregion

        #region Remove
        /// <summary>
        /// Remove: deletes every selected site after one confirmation. Each selected URL is matched
        /// to a table row, first as-is and then with spaces and slashes trimmed from both ends; the
        /// rows are deleted, the service is asked to drop each URL's status, and the file is saved
        /// once.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            ShowServiceStopped();

            if (this.listViewCS.SelectedItems == null || this.listViewCS.SelectedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please select a Site/Host from the list.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }            
            // The wait cursor is restored in the finally block on every exit path, including the
            // early returns.
            Cursor = Cursors.WaitCursor;
            try
            {
                                        
                urllist urlDS = null;
                ReadURLList(out urlDS);
                List<DataRow> selectedRows = new List<DataRow>();

                foreach (ListViewItem lvi in this.listViewCS.SelectedItems)
                {
                    string origUrl = lvi.Tag as string;
                    if (origUrl != null)
                    {
                        bool found = false;
                        foreach (DataRow dr in urlDS.Tables[0].Rows)
                        {
                            if (String.Equals(dr["url"].ToString(), origUrl, StringComparison.InvariantCultureIgnoreCase))
                            {
                                selectedRows.Add(dr);
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            // Example: a Tag of 'host/path/' is retried as 'host/path'; Trim
                            // touches only the ends, so slashes inside the URL stay.
                            origUrl = origUrl.Trim(new char[] { ' ', '/', '\\' });
                            foreach (DataRow dr in urlDS.Tables[0].Rows)
                            {
                                if (String.Equals(dr["url"].ToString(), origUrl, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    selectedRows.Add(dr);
                                    break;
                                }
                            }
                        }
                    }
                }

                // Reached only when no selected row matched; a single match is enough to continue,
                // and unmatched selections are skipped without a message.
                if (selectedRows.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Fatal Error - URL not Found!");
                    return;
                }

                {
                    DialogResult res = DialogResult.None;
                    // One site is confirmed by name, several by count.
                    if (selectedRows.Count == 1)
                        res = System.Windows.Forms.MessageBox.Show(this, "Sure to Delete " + selectedRows[0]["name"] + "?", "SiteMonitor Enterprise", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                    else
                        res = System.Windows.Forms.MessageBox.Show(this, "Sure to Delete " + selectedRows.Count + " sites?", "SiteMonitor Enterprise", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (res == DialogResult.Yes)
                    {
                        #region Delete Specific Item
                        foreach (DataRow selectedRow in selectedRows)
                        {
                            // The URL is read before Delete, because a deleted row's current
                            // values can no longer be read.
                            string origUrl = selectedRow["url"].ToString();
                            selectedRow.Delete();

                            try
                            {
                                // A failed service call only aborts the proxy; the local delete
                                // still goes ahead, and UpdateSitesList hides statuses whose URL
                                // is no longer in the table.
                                CStatusClient status = _GetStatusClientStatus();
                                if (status != null)
                                {
                                    try
                                    {
                                        status.RemoveStatus(origUrl);
                                        status.Close();
                                    }
                                    catch (System.ServiceModel.CommunicationException)
                                    {
                                        status.Abort();
                                    }
                                    catch (System.TimeoutException)
                                    {
                                        status.Abort();
                                    }
                                    catch (System.Exception)
                                    {
                                        status.Abort();
                                        throw;
                                    }

                                }
                            }
                            catch { }
                        }
                        #endregion
                        // Rows are saved together after the loop, so one backup covers the whole
                        // removal.
                        this.SaveURLList(urlDS, URLFile);

                        this.UpdateSitesList();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from reading, the dialog or saving end up here; the finally block still
                // restores the cursor.
                System.Windows.Forms.MessageBox.Show(this, "Error in deleting sites: " + ex.Message);
                return;

            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        #endregion

        #endregion
        private void button1_Click(object sender, EventArgs e)
        {
            // Clears only the displayed text; activityLogPos is kept, so older log lines do not
            // come back on the next refresh.
            this.richTBoxActivity.Clear();
            this.tBoxFind.Text = string.Empty;
                              
        }

        private void showHideMainToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tstripSME1a.Visible = !this.tstripSME1a.Visible;
        }

        private void showHideServiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.tstripSME2.Visible = !this.tstripSME2.Visible;
        }

        /// <summary>
        /// Stops the polling thread, then saves the toolbar layout, the column widths and, only in
        /// the normal window state, the window size, so a minimized or maximized size is never
        /// stored as the size to restore.
        /// </summary>
        private void MainWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            _quit = true;
            // Abort ends the polling thread even during its 20-second sleep, which the _quit flag
            // alone would not interrupt.
            _backgroundWorkThread.Abort();
            // Saved under the same key the constructor loads from.
            ToolStripManager.SaveSettings(this, _smesettings);
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column1 = listViewCS.Columns[0].Width;
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column2 = listViewCS.Columns[1].Width;
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column3 = listViewCS.Columns[2].Width;
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column4 = listViewCS.Columns[3].Width;
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column5 = listViewCS.Columns[4].Width;
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column6 = listViewCS.Columns[5].Width;
            if (this.listViewCS.Columns[0].Width > 1)
                this.eprefs.Column7 = listViewCS.Columns[6].Width;            
            if (this.WindowState == FormWindowState.Normal)
            {
                if (this.Height > 1)                
                    this.eprefs.WinHeight = this.Height;
                if (this.Width > 1)
                    this.eprefs.WinWidth = this.Width;
            }            
            // Only the layout file is written on close; smeconfig.xml is written by the
            // preferences path.
            EPreferences.Save(Path.Combine(dataPath, "EPref.xml"), this.eprefs);
        }


        /// <summary>
        /// Minimizing hides the window so it lives only in the tray; the tray icon handlers bring
        /// it back.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
        }

        /// <summary>
        /// Shows the window and restores it from the minimized state; a single click goes through
        /// here too, so one click is enough.
        /// </summary>
        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            this.Show();
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.Show();
            this.Focus();
            
        }

        private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
        {            
            notifyIcon1_DoubleClick(sender, null);
        }

        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Show();
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Normal;
            }
            this.Show();
            this.Focus();
        }

        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void toolStripStatusLbBuy_Click(object sender, EventArgs e)
        {
            MainWindow.OpenURL("http://www.vendor-product.example/Enterprise/buy.php");
        }

        

        /// <summary>
        /// Returns false only when the buttons show a running service. With all three disabled,
        /// meaning a pending or unreadable state, or with Start enabled, meaning stopped or paused,
        /// it warns and returns true. It reads button states, so callers that need a fresh answer
        /// call servicestartstop_display first.
        /// </summary>
        private bool ShowServiceStopped()
        {
            if (!this.tsbtnStart.Enabled && !this.tsbtnPause.Enabled && !this.tsbtnStop.Enabled)
            {
                System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Service seems to be Starting/Stopping!\r\nPlease Start it first.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return true;
            }
            if (this.tsbtnStart.Enabled)
            {
                System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Service seems to be Stopped\r\nPlease Start it first.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Hands a one-off check of the first selected URL to the service through files: it deletes
        /// any old request and result, writes the URL to check.txt in the data folder, and starts
        /// the worker that waits for check.txt.res. Both check buttons stay disabled until the
        /// worker completes.
        /// </summary>
        private void toolStripBtnCheckSite_Click(object sender, EventArgs e)
        {
            this.servicestartstop_display();
            if (this.ShowServiceStopped())
                return;
            if (this.listViewCS.SelectedItems == null || this.listViewCS.SelectedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please select a Site/Host from the list.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }


            // A BackgroundWorker throws if started while busy, so a second request is refused here
            // with a message.
            if (bkgWorkerCheckSite.IsBusy)
            {
                System.Windows.Forms.MessageBox.Show(this, "Already checking a site. Please wait for check to finish first.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string url = this.listViewCS.SelectedItems[0].Tag as string;

            string checkFName = Path.Combine(MainWindow.dataPath, "check.txt");
            string checkFNameDone = checkFName + ".res";
            // File.Delete does nothing for a missing file, so a first check needs no existence
            // test; removing the old result first keeps the worker from reading a stale answer.
            File.Delete(checkFName);
            File.Delete(checkFNameDone);

            using (StreamWriter sw = new StreamWriter(checkFName, false))
            {
                sw.WriteLine(url);
            }

            bkgWorkerCheckSite.RunWorkerAsync(checkFNameDone);
            this.toolStripBtnCheckSite.Enabled = false;
            this.toolStripBtnCheckAll.Enabled = false;
        }

        /// <summary>
        /// Runs on a worker thread: polls every 500 ms for the result file and gives up after the
        /// 41st wait, about 20.5 seconds. When the file appears it waits another 500 ms so the
        /// writer can finish before the file is read whole. Either the file text or a timeout
        /// message becomes the result shown by RunWorkerCompleted.
        /// </summary>
        private void bkgWorkerCheckSite_DoWork(object sender, DoWorkEventArgs e)
        {
            string checkFNameDone = e.Argument as string;


            int count = 0;
            while (!File.Exists(checkFNameDone))
            {
                System.Threading.Thread.Sleep(500);
                if (++count > 40)
                    break;
            }

            if (File.Exists(checkFNameDone))
            {
                System.Threading.Thread.Sleep(500);
                System.IO.StreamReader sr1 = new System.IO.StreamReader(checkFNameDone);
                string checkres = sr1.ReadToEnd();
                sr1.Close();
                sr1.Dispose();
                // ReportProgress reaches an empty handler; the text is shown only from e.Result.
                this.bkgWorkerCheckSite.ReportProgress(100, checkres);
                e.Result = checkres;
            }
            else
            {
                string checkres = "Check Failed or is taking too long.";
                this.bkgWorkerCheckSite.ReportProgress(100, checkres);
                e.Result = checkres;
            }

        }

        private void bkgWorkerCheckSite_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Runs on the UI thread: re-enables both check buttons and shows the result text, whether
        /// it came from the result file or from the timeout.
        /// </summary>
        private void bkgWorkerCheckSite_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.toolStripBtnCheckSite.Enabled = true;
            this.toolStripBtnCheckAll.Enabled = true;
            string checkres = e.Result as string;
            System.Windows.Forms.MessageBox.Show(this, checkres, "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Requests a check of every site by writing ALL to the request file and returns at once
        /// without waiting for any result; unlike the single check it does not refresh the service
        /// state first.
        /// </summary>
        private void toolStripBtnCheckAll_Click(object sender, EventArgs e)
        {
            if (ShowServiceStopped())
                return;
            string checkFName = Path.Combine(MainWindow.dataPath, "check.txt");            
            File.Delete(checkFName);

            using (StreamWriter sw = new StreamWriter(checkFName, false))
            {
                sw.WriteLine("ALL");
            }        
            System.Windows.Forms.MessageBox.Show(this, "Check is Running in the Background.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        
        /// <summary>
        /// Prompts for a key and keeps it in step with the service's general config. An empty entry
        /// clears the key locally and in the service and relocks; a key that passes KeyDE.CheckKey
        /// is stored in both; an invalid key clears only prefs.unlock. Any failure, including a
        /// null config client, relocks and shows an error, and a client that was created is closed
        /// afterwards.
        /// </summary>
        private void licenceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            servicestartstop_display();
            if (ShowServiceStopped())
                return;

            string unlockStr = prefs.unlock;
            if (InputForm.ShowInputDialog("Licence", "Enter Licence Key: ", ref unlockStr) == System.Windows.Forms.DialogResult.OK)
            {

                SiteMonitorE.SiteMonitorEConfig.CConfigClient cc = MainWindow._GetConfigClientStatus();
                try
                {
                    GeneralConfig conf = cc.GetGeneralConfig();

                    bool sKeyValid = false;
                    if (!string.IsNullOrEmpty(unlockStr))
                    {
                        // Surrounding whitespace is trimmed, and the trimmed key is what gets
                        // validated and stored.
                        unlockStr = unlockStr.Trim();
                        sKeyValid = SiteMonitorE.Common.KeyDE.CheckKey(SiteMonitorE.Common.KeyDE.DecodeKey(unlockStr));
                        unlocked = sKeyValid;
                    }
                    else
                    {
                        // The return inside the try still runs the finally block, so the client is
                        // closed on this path as well.
                        prefs.unlock = string.Empty;
                        conf.Unlock = string.Empty;
                        cc.SetGeneralConfig(conf);
                        unlocked = false;
                        return;
                    }

                    if (sKeyValid)
                    {
                        // Clearing the label hides the evaluation text now; the buy links
                        // disappear on UpdateUI's next tenth call.
                        this.toolStripStatusLabel2.Text = string.Empty;
                        prefs.unlock = unlockStr;
                        conf.Unlock = unlockStr;
                        cc.SetGeneralConfig(conf);
                        System.Windows.Forms.MessageBox.Show(this, "Valid Licence key", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Trace.WriteLine("info: Valid Licence Key");
                    }
                    else
                    {
                        prefs.unlock = string.Empty;
                        unlocked = false;
                        System.Windows.Forms.MessageBox.Show(this, "Invalid Licence key. Please enter a valid Licence key and try again.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Trace.WriteLine("info: Invalid Licence Key");
                    }
                }
                catch (Exception ex1)
                {
                    Trace.WriteLine("error: Failed Licence Key: " + ex1.Message + "\r\n" + ex1.StackTrace);
                    unlocked = false;
                    System.Windows.Forms.MessageBox.Show(this, "Failed to check Licence key. Please enter a valid Licence key and try again.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    if (cc != null)
                    {
                        try
                        {
                            cc.Close();
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// Local fallback used when the service will not take the settings: applies the timeouts
        /// and writes smeconfig.xml directly.
        /// </summary>
        private void _PreferencesSave()
        {
            SiteCheck.HttpTimeout = prefs.timeout;
            SiteCheck.TcpTimeout = prefs.tcptimeout;
            Preferences.Save(Path.Combine(dataPath, "smeconfig.xml"), this.prefs);
        }

        private void addToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButton1_Click(sender, e);
        }

        /// <summary>
        /// Reads comma-separated lines until end of file or the first empty line: url, name, match,
        /// group, interval, then optional extra email, extra SMS, user and password. Fields are
        /// split on every comma with no quoting, so a comma inside a field shifts the ones after
        /// it. Rows are added as they are read and saved once at the end, so an error such as fewer
        /// than five fields or a non-numeric interval shows the line number and writes nothing to
        /// the file.
        /// </summary>
        private void addFromCSVToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowServiceStopped();
            System.Windows.Forms.MessageBox.Show(this, "Import Hosts from CSV\r\nCSV file format should be:\r\n<url>,<name>,<match>,<group>,<check_every>,<email addresses additional>,<sms numbers additiona>,<credentials username>,<credentials password>\r\nSample:\r\nhttp://www.vendor-product.example,SitesMonitor,SiteMonitor is a tool to,SM,5\r\nNote: <email addresses additional>,<sms numbers additiona>,<credentials username>,<credentials password> are optional.", "Add Hosts from CSV Help", MessageBoxButtons.OK, MessageBoxIcon.Information);            
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "CSV File|*.csv";
            dlgOpen.DefaultExt = "csv";

            DialogResult dlgRes = dlgOpen.ShowDialog();
            
            int counter = 0;
            StreamReader sr = null;
            try
            {
                if (dlgRes == System.Windows.Forms.DialogResult.OK)
                {
                    urllist urlDS = new urllist();
                    if (File.Exists(URLFile))
                        ReadURLList(out urlDS);

                    sr = new StreamReader(dlgOpen.FileName);
                    string line = string.Empty;
                    while (line != null)
                    {
                        line = sr.ReadLine();
                        counter++;


                        // An empty line ends the import just like end of file, so anything after a
                        // blank line is ignored.
                        if (string.IsNullOrEmpty(line))
                            break;
                        string[] linearr = line.Split(new char[] { ',' });
                        string url = linearr[0];
                        string name = linearr[1];
                        string match = linearr[2];
                        string group = linearr[3];
                        string interval = linearr[4];
                        string emailadd1 = string.Empty;
                        string smsadd1 = string.Empty;
                        string euser1 = string.Empty;
                        string epass1 = string.Empty;
                        try
                        {
                            // With six fields the extra email is kept and the missing SMS index
                            // throws into the empty catch, leaving SMS empty; the credentials
                            // catch below instead blanks both user and password when only the user
                            // is present.
                            if (linearr.Length > 5)
                            {
                                emailadd1 = linearr[5];
                                smsadd1 = linearr[6];
                            }
                        }
                        catch { }

                        try
                        {
                            if (linearr.Length > 7)
                            {
                                euser1 = linearr[7];
                                epass1 = linearr[8];
                            }
                        }
                        catch { euser1 = string.Empty; epass1 = string.Empty; }

                        bool bExists = false;
                        // Duplicates are checked against the table including rows added earlier in
                        // this import, so a URL repeated in the file is added once; each duplicate
                        // shows its own message.
                        foreach (DataRow dr in urlDS.Tables[0].Rows)
                        {
                            if (String.Equals(dr["url"].ToString(), url, StringComparison.InvariantCultureIgnoreCase))
                            {
                                System.Windows.Forms.MessageBox.Show(this, "Cannot Add Duplicates [" + url + "]", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                bExists = true;
                            }
                        }

                        if (!bExists)
                        {
                            DataRow newdr2 = urlDS.Tables[0].NewRow();
                            newdr2["name"] = name;
                            newdr2["url"] = url;
                            newdr2["txt"] = match;
                            newdr2["group"] = group;
                            newdr2["interval"] = Convert.ToInt32(interval);
                            newdr2["enabled"] = true;
                            newdr2["email"] = true;
                            newdr2["sms"] = true;
                            newdr2["emailadditional"] = emailadd1;
                            newdr2["smsadditional"] = smsadd1;

                            // Credentials are enabled only when a non-blank password is given; a
                            // user name without a password is dropped.
                            if (!string.IsNullOrWhiteSpace(epass1))
                            {
                                newdr2["ecred"] = true;
                                newdr2["euser"] = euser1;
                                newdr2["epass"] = EncDec.encrypt(epass1, "ENCRYPTION_KEY_PLACEHOLDER");
                            }
                            else
                            {
                                newdr2["ecred"] = false;
                                newdr2["euser"] = string.Empty;
                                newdr2["epass"] = string.Empty;
                            }
                            urlDS.Tables[0].Rows.Add(newdr2);                            
                        }
                    }
                    sr.Close();
                    sr.Dispose();

                    // One save, and so one backup, covers the whole import.
                    this.SaveURLList(urlDS, URLFile);                    
                    this.UpdateSitesList();

                    System.Windows.Forms.MessageBox.Show(this, "Import Complete", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                if (sr != null) sr.Close();
                System.Windows.Forms.MessageBox.Show(this, "Error at line: " + counter.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Trace.WriteLine("Import from CSV " + ex.ToString());
            }
        }

        /// <summary>
        /// Re-reads smeconfig.xml, shows the dialog, and on OK converts the settings into general,
        /// proxy, email and SMS configs and sends them to the service in one call, then applies the
        /// HTTPS flags. If that fails the settings are saved locally instead, and the timeouts are
        /// applied either way.
        /// </summary>
        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            servicestartstop_display();
            if (ShowServiceStopped())
                return;
            

            if (!unlocked)
            {
                Common.Trial.TrialExpired();
            }

            // The file is reloaded so the dialog starts from what is stored rather than from any
            // in-memory changes.
            prefs = Preferences.Load(Path.Combine(dataPath, "smeconfig.xml"));
            if (Pref.ShowPrefs(ref prefs, dataPath))
            {
                try
                {
                    SiteMonitorE.SiteMonitorEConfig.CConfigClient cc = MainWindow._GetConfigClientStatus();
                    GeneralConfig conf = null;
                    ProxyConfig proxyConf = null;                    
                    EmailConfig emailConf = null;
                    SMSConfig smsconf = null;


                    // The service receives the settings as four separate objects; SetAllConfig
                    // takes them in general, proxy, email, SMS order, which differs from the order
                    // Convert returns them in.
                    PreferencesWrapper.Convert(prefs, out conf, out proxyConf, out smsconf, out emailConf);
                    cc.SetAllConfig(conf, proxyConf, emailConf, smsconf);
                    cc.Close();

                    this.SetHttpsProtocol(prefs);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("error:preferencesToolStripMenuItem_Click " + ex.Message);
                    System.Windows.Forms.MessageBox.Show(this, "Failed to Save Configuration. Please make sure that the SiteMonitor Enterprise Configuration is running...", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    // A null client also lands here, through the exception thrown by the first
                    // call on it.
                    this._PreferencesSave();
                }

                SiteCheck.HttpTimeout = prefs.timeout;
                SiteCheck.TcpTimeout = prefs.tcptimeout;
            }
        }

        private void checkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripBtnCheckSite_Click(sender, e);
        }

        /// <summary>
        /// Opens the first selected URL with the shell only when it starts with http, which covers
        /// https as well; other monitor types get a message.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listViewCS.SelectedItems == null || this.listViewCS.SelectedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please select a Site/Host from the list.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string sUrl = this.listViewCS.SelectedItems[0].Tag as string;
            if (string.IsNullOrEmpty(sUrl))
                return;
            if (sUrl.StartsWith("http"))
            {
                MainWindow.OpenURL(sUrl);
            }
            
            else
            {
                 System.Windows.Forms.MessageBox.Show(this, "Error Cannot Open this URL type.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void editToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            this.toolStripButton2_Click(sender, e);
        }

        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.toolStripButton3_Click(sender, e);
        }

        private void toolStripButton4_Click_1(object sender, EventArgs e)
        {
            preferencesToolStripMenuItem_Click(sender, e);
        }

        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.UpdateUI(null);
        }

        /// <summary>
        /// Deletes every file in the log folder, trying each up to five times 500 ms apart in case
        /// it is locked; setting i to 6 ends the retry loop after a success. Files still locked
        /// after five tries are left, and once a new activity log is shorter than the saved offset
        /// UpdateUI reads it from the top.
        /// </summary>
        private void clearLogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (System.Windows.Forms.MessageBox.Show(this, "Sure to Clear Logs?", "SiteMonitor Enterprise", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string[] files = Directory.GetFiles(logPath);
                foreach (string file in files)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        try
                        {
                            File.Delete(file);
                            i = 6;
                        }
                        catch 
                        {
                            System.Threading.Thread.Sleep(500);
                        }
                    }
                }                                
            }                     
        }

        /// <summary>
        /// Opens a URL through the shell; if that throws Win32Exception, it launches iexplore.exe
        /// from the Program Files folder through Common.SafeProcess, with the URL wrapped in quotes
        /// and any double quote replaced by %22 so it stays a single argument. A message box
        /// reports when that also fails.
        /// </summary>
        public static void OpenURL(string url)
            {
                try
                {
                    System.Diagnostics.Process.Start(url);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                    try
                    {
                        Common.SafeProcess.CreateSaferProcess(Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles), "Internet Explorer"), "iexplore.exe"), " \"" + url.Replace("\"", "%22") + "\"", SaferLevel.FullyTrusted);
                    }
                    catch
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to Open Internet Explorer");
                    }
                }
        }

        private void openLogsFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The shell opens the folder in the file browser; a missing folder throws here,
            // uncaught.
            System.Diagnostics.Process.Start(logPath);
        }

        private void buyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MainWindow.OpenURL("http://www.vendor-product.example/Enterprise/buynow.php");
        }

        /// <summary>
        /// Builds the web interface address from portconfig.xml as the http scheme, the remote
        /// host, a colon, the web port and the site name; for instance host h, port 8080 and site
        /// name /monitor join into h:8080/monitor. Unlike the WCF clients it uses GetRemoteHost
        /// rather than GetHost.
        /// </summary>
        private void toolStripBtnWeb_Click(object sender, EventArgs e)
        {
            if (ShowServiceStopped())
                return;

            SiteMonitorE.Common.PortConf pc = SiteMonitorE.Common.PortConf.Load(Path.Combine(dataPath, "portconfig.xml"));
            string uri = "http://" + pc.GetRemoteHost() + ":" + pc.WebPort + pc.SiteName;

            MainWindow.OpenURL(uri);

        }
        /// <summary>
        /// Persists a check-box change: re-reads the site file, finds the row by URL ignoring case,
        /// and saves only when the enabled value really changed, which avoids a write and a backup
        /// for no-op events. A URL missing from the file only recolours the row.
        /// </summary>
        private void listViewCS_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            string url = (string)e.Item.Tag;
            urllist urlDS = null;
            ReadURLList(out urlDS);
            if (e.Item.Checked)
                e.Item.ForeColor = Color.Black;
            else
                e.Item.ForeColor = Color.Gray;
            
            DataRow d = null;
            foreach (DataRow dr in urlDS.Tables[0].Rows)
            {
                if (String.Equals((string)dr["url"], url, StringComparison.InvariantCultureIgnoreCase))
                {
                    d = dr;
                    break;
                }
            }
            if (d == null)
                return;
            if (Convert.ToBoolean(d["enabled"]) != e.Item.Checked)
            {
                d["enabled"] = e.Item.Checked;
                d.AcceptChanges();
                this.SaveURLList(urlDS, URLFile);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            UpdateUI(null);
        }

        private void emailTemplateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EmailTemplateEditor.ShowEmailTemplateEditor(dataPath);
        }

        /// <summary>
        /// Clicking the current sort column flips the direction; clicking a different column sorts
        /// it ascending.
        /// </summary>
        private void listViewCS_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == this.lvwColumnSorter.SortColumn)
            {
                if (this.lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    this.lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    this.lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                this.lvwColumnSorter.SortColumn = e.Column;
                this.lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.listViewCS.Sort();
        }

        /// <summary>
        /// CheckOnClick has already flipped the state when this runs, so the label reports the new
        /// setting.
        /// </summary>
        private void tStipBtnAutoRefresh_Click(object sender, EventArgs e)
        {
            if (tStipBtnAutoRefresh.CheckState == CheckState.Checked)
            {
                this.toolStripStatusLbStatus.Text = "Auto Refresh Enabled!";
            }
            else
            {
                this.toolStripStatusLbStatus.Text = "Auto Refresh Disabled!";
            }
        }

        /// <summary>
        /// The group editor gets the freshly read table by ref and may change it; the result is
        /// saved and the list rebuilt only on OK.
        /// </summary>
        private void renameGroupsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SiteMonitorE.Common.urllist urlDS = null;
            ReadURLList(out urlDS);
            if (EditGroup.ShowEditGroup(ref urlDS) == DialogResult.OK)
            {
                this.SaveURLList(urlDS, this.URLFile);
                UpdateSitesList();
            }
        }

        

        private void toolStripMenuItem7_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Manual Troubleshooting");
            PreReqForm pf = new PreReqForm();
            pf.ShowDialog();
        }

        /// <summary>
        /// Shared by all five filter items: the clicked item's Tag, 0 to 4, becomes the active
        /// filter and its text the button label, and the list is rebuilt from the cached table.
        /// </summary>
        private void allToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                tsDDFilter.Tag = tsmi.Tag;
                tsDDFilter.Text = tsmi.Text;
                this.UpdateSitesList(false);
            }
        }

        /// <summary>
        /// Asks the service, through the config endpoint, to test an outbound connection; a true
        /// result clears any error text, and a thrown exception, including one from a null client,
        /// becomes the error that is shown.
        /// </summary>
        private void testServiceConnectivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowServiceStopped();

            string errString = null;
            try
            {
                // The cursor is reset in the finally block whether the test succeeds, fails or
                // throws.
                Cursor = Cursors.WaitCursor;
                SiteMonitorE.SiteMonitorEConfig.CConfigClient cc = MainWindow._GetConfigClientStatus();
                
                if (cc.TestConnection(out errString, "http://www.vendor-product.example"))
                    errString = null;

                cc.Close();
            }
            catch (Exception ex)
            {                
                errString = ex.Message;
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            if (!string.IsNullOrWhiteSpace(errString))
            {
                Trace.WriteLine("warn:Failed Internet");
                System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Service failed to connect to the Internet \r\n" + errString, "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Trace.WriteLine("Internet OK");
                System.Windows.Forms.MessageBox.Show(this, "SiteMonitor Enterprise Service managed to connect to the Internet", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            
            if (ShowServiceStopped())
                return;

            SiteMonitorE.Common.PortConf pc = SiteMonitorE.Common.PortConf.Load(Path.Combine(dataPath, "portconfig.xml"));
            string uri = "http://" + pc.GetRemoteHost() + ":" + pc.WebPort + pc.SiteName + "/ListReports.aspx";

            MainWindow.OpenURL(uri);
        }

        private void webInterfacToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ShowServiceStopped())
                return;

            SiteMonitorE.Common.PortConf pc = SiteMonitorE.Common.PortConf.Load(Path.Combine(dataPath, "portconfig.xml"));
            string uri = "http://" + pc.GetRemoteHost() + ":" + pc.WebPort + pc.SiteName;

            MainWindow.OpenURL(uri);
        }

        /// <summary>
        /// Regex.Escape makes the search text literal, so characters such as '.' or '(' match
        /// themselves; every match is highlighted white on blue, and the last match stays selected.
        /// Highlights from earlier searches remain until btnFindClear resets the colours.
        /// </summary>
        private void btnFind_Click(object sender, EventArgs e)
        {
            richTBoxActivity.DeselectAll();
            if (tBoxFind.Text.Length > 0)
            {
                try
                {
                    this.richTBoxActivity.SuspendLayout();
                    this.Cursor = Cursors.WaitCursor;
                    MatchCollection mc = Regex.Matches(richTBoxActivity.Text, Regex.Escape(tBoxFind.Text));
                    if (mc.Count <= 0)
                    {
                        this.Cursor = Cursors.Default;
                        System.Windows.Forms.MessageBox.Show(this, "Search string not found!", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    foreach (Match m in mc)
                    {
                        richTBoxActivity.Select(m.Index, m.Length);
                        richTBoxActivity.SelectionColor = Color.White;
                        richTBoxActivity.SelectionBackColor = Color.Blue;
                    }
                }
                finally
                {
                    this.richTBoxActivity.ResumeLayout();
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Resets every character to black on a transparent background, which removes all
        /// highlights left by btnFind_Click, and clears the search box.
        /// </summary>
        private void btnFindClear_Click(object sender, EventArgs e)
        {
            tBoxFind.Text = string.Empty;
            richTBoxActivity.SelectAll();
            richTBoxActivity.SelectionColor = Color.Black;
            richTBoxActivity.SelectionBackColor = Color.Transparent;
            richTBoxActivity.Select(0, richTBoxActivity.TextLength);
            richTBoxActivity.DeselectAll();
            richTBoxActivity.Refresh();
        }

        /// <summary>
        /// Both sort items share this handler and the sender decides the direction. The choice is
        /// kept in prefs so UpdateUI re-sorts after every rebuild.
        /// </summary>
        private void sortGroupsAscToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool asc = false;
            if (sender == sortGroupsAscToolStripMenuItem1)            
                asc = true;
            
            prefs.sortGroups = true;
            prefs.sortGroupsAsc = asc;
            SortListViewCSGroups(prefs.sortGroupsAsc);
        }
                
        /// <summary>
        /// Turns group sorting off and redraws, which brings back the first-use group order.
        /// </summary>
        private void disableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            prefs.sortGroups = false;
            UpdateUI(null);
        }

        #region GroupComparer
        /// <summary>
        /// Orders ListViewGroup objects by header using string.CompareTo, which is
        /// culture-sensitive, multiplied by 1 or -1 for the direction.
        /// </summary>
        private class GroupComparer : IComparer
        {
            private int asc = 1;

            public GroupComparer(bool ascending)
            {
                if (ascending)
                    this.asc = 1;
                else
                    this.asc = -1;
            }

            public int Compare(object objA, object objB)
            {                
                return ((ListViewGroup)objA).Header.CompareTo(((ListViewGroup)objB).Header) * asc;                                
            }
        }
        #endregion

        /// <summary>
        /// The group collection has no sort of its own, so the groups are copied out, sorted,
        /// cleared and re-added inside one BeginUpdate/EndUpdate pair.
        /// </summary>
        private void SortListViewCSGroups(bool asc)
        {
            ListViewGroup[] groupArr = new ListViewGroup[listViewCS.Groups.Count];
            listViewCS.Groups.CopyTo(groupArr, 0);

            Array.Sort(groupArr, new GroupComparer(asc));
            listViewCS.BeginUpdate();
            listViewCS.Groups.Clear();
            listViewCS.Groups.AddRange(groupArr);
            listViewCS.EndUpdate();
        }

        /// <summary>
        /// The first four checks replace the process-wide setting with the last enabled flag,
        /// discarding what was there before; the ORs below then add every enabled flag. Example:
        /// Tls and Tls12 enabled give Tls12 after the first pass and Tls | Tls12 after the second.
        /// With no flag enabled the setting is left as it was.
        /// </summary>
        private void SetHttpsProtocol(SiteMonitorE.Common.Preferences p)
        {
            //https
            if (p.HttpsProtSsl3)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Ssl3;
            if (p.HttpsProtTls)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls;
            if (p.HttpsProtTls11)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls11;
            if (p.HttpsProtTls12)
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            if (p.HttpsProtSsl3)
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Ssl3;
            if (p.HttpsProtTls)
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls;
            if (p.HttpsProtTls11)
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls11;
            if (p.HttpsProtTls12)
                System.Net.ServicePointManager.SecurityProtocol |= System.Net.SecurityProtocolType.Tls12;
        }

        private void openWebInterfaceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.webInterfacToolStripMenuItem_Click(sender, e);
        }
        
        /// <summary>
        /// Fetches the content the service last received for the first selected URL and shows it; a
        /// null client or failed call leaves the content empty, which produces the no-content
        /// message.
        /// </summary>
        private void lastReturnedContentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            servicestartstop_display();
            if (ShowServiceStopped())
                return;
            if (this.listViewCS.SelectedItems.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show(this, "Please select a Site/Host from the list.", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string url = this.listViewCS.SelectedItems[0].Tag as string;
            if (url == null)
                return;

            SiteMonitorE.SiteMonitorEStatus.CStatusClient status = MainWindow._GetStatusClientStatus();
            string content = null;
            try
            {
                content = status.GetLastContent(url);
                status.Close();
            }
            catch
            {
                if (status != null) status.Abort();
            }

            if (string.IsNullOrWhiteSpace(content))
            {
                System.Windows.Forms.MessageBox.Show(this, "No Content available for this monitor", "SiteMonitor Enterprise", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ViewContent.ShowViewContent(content);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Container owning the designer components; disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripContainer tscontainerSME;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageSH;
        /// <summary>
        /// CheckBoxes are on, and each row's check mirrors its site's enabled flag.
        /// </summary>
        private System.Windows.Forms.ListView listViewCS;
        private System.Windows.Forms.TabPage tabPageActivity;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RichTextBox richTBoxActivity;
        private System.Windows.Forms.ToolStrip tstripSME1a;
        /// <summary>
        /// Tray icon whose image UpdateSitesList swaps between the failure and normal icons;
        /// clicking or double-clicking it restores the window.
        /// </summary>
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        /// <summary>
        /// ServiceName is assigned in the constructor, not by the designer.
        /// </summary>
        private System.ServiceProcess.ServiceController serviceController1;
        private System.Windows.Forms.ToolStrip tstripSME2;
        private System.Windows.Forms.ToolStripButton tsbtnStart;
        private System.Windows.Forms.ToolStripButton tsbtnPause;
        private System.Windows.Forms.ToolStripButton tsbtnStop;
        private System.Windows.Forms.ToolStripMenuItem addToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem licenceToolStripMenuItem;
        /// <summary>
        /// Images 0 to 3 are keyed white, green, yellow and red; UpdateSitesList uses indices 0, 1
        /// and 3.
        /// </summary>
        private System.Windows.Forms.ImageList imageListStatus;
        private System.Windows.Forms.ToolStripMenuItem toolbarsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideMainToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showHideServiceToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMSNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem1;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLbStatus;
        /// <summary>
        /// Spring label that takes up the spare width and shows the trial text.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLbBuy;
        private System.Windows.Forms.ToolStripButton toolStripBtnCheckSite;
        private System.Windows.Forms.ToolStripButton toolStripBtnCheckAll;
        private System.Windows.Forms.ContextMenuStrip contextMenuStriplistivew;
        private System.Windows.Forms.ToolStripMenuItem checkToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripBtnPrefs;
        private System.Windows.Forms.ToolStripMenuItem refreshToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem clearLogsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem openLogsFolderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem buyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItemBuy2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton toolStripBtnWeb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        /// <summary>
        /// Reports progress, so the ReportProgress calls in DoWork do not throw.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bkgWorkerCheckSite;
        private System.Windows.Forms.ToolStripMenuItem addFromCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem emailTemplateToolStripMenuItem;
        /// <summary>
        /// Starts checked and toggles on click; UpdateUI reads its CheckState on each timed
        /// refresh.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tStipBtnAutoRefresh;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem renameGroupsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem7;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        /// <summary>
        /// Its Tag holds the active filter code read by UpdateSitesList; the designer sets it to 0.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton tsDDFilter;
        private System.Windows.Forms.ToolStripMenuItem allToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem failedOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem warningToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem okOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testServiceConnectivityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem webInterfacToolStripMenuItem;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.TextBox tBoxFind;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnFindClear;
        private System.Windows.Forms.ToolStripMenuItem sortGroupsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disableToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sortGroupsAscToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem sortGroupsDescToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openWebInterfaceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem timeoutOnlyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lastReturnedContentToolStripMenuItem;

        /// <summary>
        /// Disposes the designer components; the polling thread is stopped earlier, in FormClosing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menus, toolbars, status strip, tab pages and list view, and wires each
        /// handler in this class to its control; the filter items carry tags 0 to 4, and F5 is the
        /// Refresh shortcut.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
            this.menuStrip2 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFromCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.openLogsFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearLogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.sortGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sortGroupsAscToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.sortGroupsDescToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.renameGroupsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolbarsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideMainToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showHideServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.webInterfacToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.buyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBuy2 = new System.Windows.Forms.ToolStripSeparator();
            this.testServiceConnectivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.licenceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLbStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLbBuy = new System.Windows.Forms.ToolStripStatusLabel();
            this.tscontainerSME = new System.Windows.Forms.ToolStripContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageSH = new System.Windows.Forms.TabPage();
            this.listViewCS = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStriplistivew = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.checkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.editToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListStatus = new System.Windows.Forms.ImageList(this.components);
            this.tabPageActivity = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnFindClear = new System.Windows.Forms.Button();
            this.tBoxFind = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.richTBoxActivity = new System.Windows.Forms.RichTextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tstripSME2 = new System.Windows.Forms.ToolStrip();
            this.tsbtnStart = new System.Windows.Forms.ToolStripButton();
            this.tsbtnPause = new System.Windows.Forms.ToolStripButton();
            this.tsbtnStop = new System.Windows.Forms.ToolStripButton();
            this.tstripSME1a = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripBtnCheckSite = new System.Windows.Forms.ToolStripButton();
            this.toolStripBtnCheckAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsDDFilter = new System.Windows.Forms.ToolStripDropDownButton();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.failedOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.warningToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.okOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.timeoutOnlyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tStipBtnAutoRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnPrefs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtnWeb = new System.Windows.Forms.ToolStripButton();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMSNotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openWebInterfaceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.serviceController1 = new System.ServiceProcess.ServiceController();
            this.bkgWorkerCheckSite = new System.ComponentModel.BackgroundWorker();
            this.lastReturnedContentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip2.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tscontainerSME.ContentPanel.SuspendLayout();
            this.tscontainerSME.TopToolStripPanel.SuspendLayout();
            this.tscontainerSME.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageSH.SuspendLayout();
            this.contextMenuStriplistivew.SuspendLayout();
            this.tabPageActivity.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tstripSME2.SuspendLayout();
            this.tstripSME1a.SuspendLayout();
            this.contextMSNotifyIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip2
            // 
            this.menuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip2.Location = new System.Drawing.Point(0, 0);
            this.menuStrip2.Name = "menuStrip2";
            this.menuStrip2.Size = new System.Drawing.Size(651, 24);
            this.menuStrip2.TabIndex = 0;
            this.menuStrip2.Text = "menuStrip2";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addToolStripMenuItem,
            this.addFromCSVToolStripMenuItem,
            this.toolStripMenuItem2,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // addToolStripMenuItem
            // 
            this.addToolStripMenuItem.Name = "addToolStripMenuItem";
            this.addToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.addToolStripMenuItem.Text = "&Add";
            this.addToolStripMenuItem.Click += new System.EventHandler(this.addToolStripMenuItem_Click);
            // 
            // addFromCSVToolStripMenuItem
            // 
            this.addFromCSVToolStripMenuItem.Name = "addFromCSVToolStripMenuItem";
            this.addFromCSVToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.addFromCSVToolStripMenuItem.Text = "Import from &CSV";
            this.addFromCSVToolStripMenuItem.Click += new System.EventHandler(this.addFromCSVToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(160, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(163, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshToolStripMenuItem,
            this.toolStripMenuItem4,
            this.openLogsFolderToolStripMenuItem,
            this.clearLogsToolStripMenuItem,
            this.toolStripMenuItem5,
            this.sortGroupsToolStripMenuItem,
            this.renameGroupsToolStripMenuItem,
            this.toolStripMenuItem6,
            this.toolbarsToolStripMenuItem,
            this.emailTemplateToolStripMenuItem,
            this.preferencesToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // refreshToolStripMenuItem
            // 
            this.refreshToolStripMenuItem.Name = "refreshToolStripMenuItem";
            this.refreshToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F5;
            this.refreshToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.refreshToolStripMenuItem.Text = "Refresh";
            this.refreshToolStripMenuItem.Click += new System.EventHandler(this.refreshToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(164, 6);
            // 
            // openLogsFolderToolStripMenuItem
            // 
            this.openLogsFolderToolStripMenuItem.Name = "openLogsFolderToolStripMenuItem";
            this.openLogsFolderToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.openLogsFolderToolStripMenuItem.Text = "&Open Logs Folder";
            this.openLogsFolderToolStripMenuItem.Click += new System.EventHandler(this.openLogsFolderToolStripMenuItem_Click);
            // 
            // clearLogsToolStripMenuItem
            // 
            this.clearLogsToolStripMenuItem.Name = "clearLogsToolStripMenuItem";
            this.clearLogsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.clearLogsToolStripMenuItem.Text = "&Clear Logs";
            this.clearLogsToolStripMenuItem.Click += new System.EventHandler(this.clearLogsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(164, 6);
            // 
            // sortGroupsToolStripMenuItem
            // 
            this.sortGroupsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.disableToolStripMenuItem,
            this.sortGroupsAscToolStripMenuItem1,
            this.sortGroupsDescToolStripMenuItem1});
            this.sortGroupsToolStripMenuItem.Name = "sortGroupsToolStripMenuItem";
            this.sortGroupsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.sortGroupsToolStripMenuItem.Text = "Sort Groups";
            // 
            // disableToolStripMenuItem
            // 
            this.disableToolStripMenuItem.Name = "disableToolStripMenuItem";
            this.disableToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.disableToolStripMenuItem.Text = "Disable";
            this.disableToolStripMenuItem.Click += new System.EventHandler(this.disableToolStripMenuItem_Click);
            // 
            // sortGroupsAscToolStripMenuItem1
            // 
            this.sortGroupsAscToolStripMenuItem1.Name = "sortGroupsAscToolStripMenuItem1";
            this.sortGroupsAscToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.sortGroupsAscToolStripMenuItem1.Text = "Sort Groups Asc";
            this.sortGroupsAscToolStripMenuItem1.Click += new System.EventHandler(this.sortGroupsAscToolStripMenuItem_Click);
            // 
            // sortGroupsDescToolStripMenuItem1
            // 
            this.sortGroupsDescToolStripMenuItem1.Name = "sortGroupsDescToolStripMenuItem1";
            this.sortGroupsDescToolStripMenuItem1.Size = new System.Drawing.Size(164, 22);
            this.sortGroupsDescToolStripMenuItem1.Text = "Sort Groups Desc";
            this.sortGroupsDescToolStripMenuItem1.Click += new System.EventHandler(this.sortGroupsAscToolStripMenuItem_Click);
            // 
            // renameGroupsToolStripMenuItem
            // 
            this.renameGroupsToolStripMenuItem.Name = "renameGroupsToolStripMenuItem";
            this.renameGroupsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.renameGroupsToolStripMenuItem.Text = "&Rename Groups";
            this.renameGroupsToolStripMenuItem.Click += new System.EventHandler(this.renameGroupsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(164, 6);
            // 
            // toolbarsToolStripMenuItem
            // 
            this.toolbarsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHideMainToolStripMenuItem,
            this.showHideServiceToolStripMenuItem});
            this.toolbarsToolStripMenuItem.Name = "toolbarsToolStripMenuItem";
            this.toolbarsToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.toolbarsToolStripMenuItem.Text = "&Toolbars";
            // 
            // showHideMainToolStripMenuItem
            // 
            this.showHideMainToolStripMenuItem.Name = "showHideMainToolStripMenuItem";
            this.showHideMainToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.showHideMainToolStripMenuItem.Text = "Show/Hide &Main";
            this.showHideMainToolStripMenuItem.Click += new System.EventHandler(this.showHideMainToolStripMenuItem_Click);
            // 
            // showHideServiceToolStripMenuItem
            // 
            this.showHideServiceToolStripMenuItem.Name = "showHideServiceToolStripMenuItem";
            this.showHideServiceToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.showHideServiceToolStripMenuItem.Text = "Show/Hide &Service";
            this.showHideServiceToolStripMenuItem.Click += new System.EventHandler(this.showHideServiceToolStripMenuItem_Click);
            // 
            // emailTemplateToolStripMenuItem
            // 
            this.emailTemplateToolStripMenuItem.Name = "emailTemplateToolStripMenuItem";
            this.emailTemplateToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.emailTemplateToolStripMenuItem.Text = "&Email Template";
            this.emailTemplateToolStripMenuItem.Click += new System.EventHandler(this.emailTemplateToolStripMenuItem_Click);
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.preferencesToolStripMenuItem.Text = "&Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reportsToolStripMenuItem,
            this.webInterfacToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // reportsToolStripMenuItem
            // 
            this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
            this.reportsToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.reportsToolStripMenuItem.Text = "&Reports";
            this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
            // 
            // webInterfacToolStripMenuItem
            // 
            this.webInterfacToolStripMenuItem.Name = "webInterfacToolStripMenuItem";
            this.webInterfacToolStripMenuItem.Size = new System.Drawing.Size(147, 22);
            this.webInterfacToolStripMenuItem.Text = "&Web Interface";
            this.webInterfacToolStripMenuItem.Click += new System.EventHandler(this.webInterfacToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem1,
            this.toolStripMenuItem1,
            this.buyToolStripMenuItem,
            this.toolStripMenuItemBuy2,
            this.testServiceConnectivityToolStripMenuItem,
            this.toolStripMenuItem7,
            this.toolStripMenuItem8,
            this.licenceToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            this.helpToolStripMenuItem1.Size = new System.Drawing.Size(205, 22);
            this.helpToolStripMenuItem1.Text = "&Help";
            this.helpToolStripMenuItem1.Click += new System.EventHandler(this.helpToolStripMenuItem1_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(202, 6);
            // 
            // buyToolStripMenuItem
            // 
            this.buyToolStripMenuItem.Name = "buyToolStripMenuItem";
            this.buyToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.buyToolStripMenuItem.Text = "&Buy";
            this.buyToolStripMenuItem.Click += new System.EventHandler(this.buyToolStripMenuItem_Click);
            // 
            // toolStripMenuItemBuy2
            // 
            this.toolStripMenuItemBuy2.Name = "toolStripMenuItemBuy2";
            this.toolStripMenuItemBuy2.Size = new System.Drawing.Size(202, 6);
            // 
            // testServiceConnectivityToolStripMenuItem
            // 
            this.testServiceConnectivityToolStripMenuItem.Name = "testServiceConnectivityToolStripMenuItem";
            this.testServiceConnectivityToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.testServiceConnectivityToolStripMenuItem.Text = "&Test Service Connectivity";
            this.testServiceConnectivityToolStripMenuItem.Click += new System.EventHandler(this.testServiceConnectivityToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(205, 22);
            this.toolStripMenuItem7.Text = "T&roubleshooting";
            this.toolStripMenuItem7.Click += new System.EventHandler(this.toolStripMenuItem7_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(202, 6);
            // 
            // licenceToolStripMenuItem
            // 
            this.licenceToolStripMenuItem.Name = "licenceToolStripMenuItem";
            this.licenceToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.licenceToolStripMenuItem.Text = "&Licence";
            this.licenceToolStripMenuItem.Click += new System.EventHandler(this.licenceToolStripMenuItem_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLbStatus,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripStatusLbBuy});
            this.statusStrip1.Location = new System.Drawing.Point(0, 430);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(651, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLbStatus
            // 
            this.toolStripStatusLbStatus.Name = "toolStripStatusLbStatus";
            this.toolStripStatusLbStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(569, 17);
            this.toolStripStatusLabel2.Spring = true;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(40, 17);
            this.toolStripStatusLabel3.Text = "welrarex";
            // 
            // toolStripStatusLbBuy
            // 
            this.toolStripStatusLbBuy.IsLink = true;
            this.toolStripStatusLbBuy.Name = "toolStripStatusLbBuy";
            this.toolStripStatusLbBuy.Size = new System.Drawing.Size(27, 17);
            this.toolStripStatusLbBuy.Text = "Buy";
            this.toolStripStatusLbBuy.Click += new System.EventHandler(this.toolStripStatusLbBuy_Click);
            // 
            // tscontainerSME
            // 
            this.tscontainerSME.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // tscontainerSME.ContentPanel
            // 
            this.tscontainerSME.ContentPanel.Controls.Add(this.tabControl1);
            this.tscontainerSME.ContentPanel.Size = new System.Drawing.Size(651, 356);
            this.tscontainerSME.Location = new System.Drawing.Point(0, 24);
            this.tscontainerSME.Name = "tscontainerSME";
            this.tscontainerSME.Size = new System.Drawing.Size(651, 406);
            this.tscontainerSME.TabIndex = 3;
            this.tscontainerSME.Text = "toolStripContainer1";
            // 
            // tscontainerSME.TopToolStripPanel
            // 
            this.tscontainerSME.TopToolStripPanel.Controls.Add(this.tstripSME2);
            this.tscontainerSME.TopToolStripPanel.Controls.Add(this.tstripSME1a);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPageSH);
            this.tabControl1.Controls.Add(this.tabPageActivity);
            this.tabControl1.Location = new System.Drawing.Point(0, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(651, 353);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageSH
            // 
            this.tabPageSH.Controls.Add(this.listViewCS);
            this.tabPageSH.Location = new System.Drawing.Point(4, 22);
            this.tabPageSH.Name = "tabPageSH";
            this.tabPageSH.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSH.Size = new System.Drawing.Size(643, 327);
            this.tabPageSH.TabIndex = 0;
            this.tabPageSH.Text = "Sites/Hosts";
            this.tabPageSH.UseVisualStyleBackColor = true;
            // 
            // listViewCS
            // 
            this.listViewCS.CheckBoxes = true;
            this.listViewCS.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listViewCS.ContextMenuStrip = this.contextMenuStriplistivew;
            this.listViewCS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewCS.FullRowSelect = true;
            this.listViewCS.Location = new System.Drawing.Point(3, 3);
            this.listViewCS.Name = "listViewCS";
            this.listViewCS.Size = new System.Drawing.Size(637, 321);
            this.listViewCS.SmallImageList = this.imageListStatus;
            this.listViewCS.TabIndex = 0;
            this.listViewCS.UseCompatibleStateImageBehavior = false;
            this.listViewCS.View = System.Windows.Forms.View.Details;
            this.listViewCS.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewCS_ColumnClick);
            this.listViewCS.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listViewCS_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Check";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Friendly Name";
            this.columnHeader2.Width = 81;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "URL";
            this.columnHeader3.Width = 124;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Match";
            this.columnHeader4.Width = 98;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Response";
            this.columnHeader5.Width = 75;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Last Checked";
            this.columnHeader6.Width = 118;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Status Code";
            this.columnHeader7.Width = 71;
            // 
            // contextMenuStriplistivew
            // 
            this.contextMenuStriplistivew.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkToolStripMenuItem,
            this.lastReturnedContentToolStripMenuItem,
            this.toolStripMenuItem9,
            this.openToolStripMenuItem,
            this.toolStripMenuItem3,
            this.editToolStripMenuItem1,
            this.removeToolStripMenuItem});
            this.contextMenuStriplistivew.Name = "contextMenuStriplistivew";
            this.contextMenuStriplistivew.Size = new System.Drawing.Size(193, 148);
            // 
            // checkToolStripMenuItem
            // 
            this.checkToolStripMenuItem.Name = "checkToolStripMenuItem";
            this.checkToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.checkToolStripMenuItem.Text = "Check";
            this.checkToolStripMenuItem.Click += new System.EventHandler(this.checkToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(189, 6);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.openToolStripMenuItem.Text = "Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(189, 6);
            // 
            // editToolStripMenuItem1
            // 
            this.editToolStripMenuItem1.Name = "editToolStripMenuItem1";
            this.editToolStripMenuItem1.Size = new System.Drawing.Size(192, 22);
            this.editToolStripMenuItem1.Text = "Edit";
            this.editToolStripMenuItem1.Click += new System.EventHandler(this.editToolStripMenuItem1_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // imageListStatus
            // 
            this.imageListStatus.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListStatus.ImageStream")));
            this.imageListStatus.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListStatus.Images.SetKeyName(0, "white.png");
            this.imageListStatus.Images.SetKeyName(1, "green.png");
            this.imageListStatus.Images.SetKeyName(2, "yellow.png");
            this.imageListStatus.Images.SetKeyName(3, "red.png");
            // 
            // tabPageActivity
            // 
            this.tabPageActivity.Controls.Add(this.panel1);
            this.tabPageActivity.Location = new System.Drawing.Point(4, 22);
            this.tabPageActivity.Name = "tabPageActivity";
            this.tabPageActivity.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageActivity.Size = new System.Drawing.Size(643, 327);
            this.tabPageActivity.TabIndex = 1;
            this.tabPageActivity.Text = "Activity";
            this.tabPageActivity.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.btnFindClear);
            this.panel1.Controls.Add(this.tBoxFind);
            this.panel1.Controls.Add(this.btnFind);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.richTBoxActivity);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Location = new System.Drawing.Point(8, 6);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(627, 315);
            this.panel1.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(95, 284);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = "Find:";
            // 
            // btnFindClear
            // 
            this.btnFindClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFindClear.Location = new System.Drawing.Point(304, 279);
            this.btnFindClear.Name = "btnFindClear";
            this.btnFindClear.Size = new System.Drawing.Size(35, 23);
            this.btnFindClear.TabIndex = 5;
            this.btnFindClear.Text = "X";
            this.btnFindClear.UseVisualStyleBackColor = true;
            this.btnFindClear.Click += new System.EventHandler(this.btnFindClear_Click);
            // 
            // tBoxFind
            // 
            this.tBoxFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tBoxFind.Location = new System.Drawing.Point(136, 282);
            this.tBoxFind.Name = "tBoxFind";
            this.tBoxFind.Size = new System.Drawing.Size(100, 22);
            this.tBoxFind.TabIndex = 3;
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnFind.Location = new System.Drawing.Point(242, 279);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(56, 23);
            this.btnFind.TabIndex = 4;
            this.btnFind.Text = "Find";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
            // 
            // button2
            // 
            this.button2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button2.Location = new System.Drawing.Point(553, 279);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(57, 23);
            this.button2.TabIndex = 2;
            this.button2.Text = "Refresh";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // richTBoxActivity
            // 
            this.richTBoxActivity.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTBoxActivity.BackColor = System.Drawing.Color.White;
            this.richTBoxActivity.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.richTBoxActivity.Location = new System.Drawing.Point(3, 12);
            this.richTBoxActivity.Name = "richTBoxActivity";
            this.richTBoxActivity.ReadOnly = true;
            this.richTBoxActivity.Size = new System.Drawing.Size(621, 261);
            this.richTBoxActivity.TabIndex = 0;
            this.richTBoxActivity.Text = "";
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.button1.Location = new System.Drawing.Point(15, 279);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(54, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "Clear";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tstripSME2
            // 
            this.tstripSME2.AllowMerge = false;
            this.tstripSME2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tstripSME2.Dock = System.Windows.Forms.DockStyle.None;
            this.tstripSME2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnStart,
            this.tsbtnPause,
            this.tsbtnStop});
            this.tstripSME2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tstripSME2.Location = new System.Drawing.Point(69, 0);
            this.tstripSME2.Name = "tstripSME2";
            this.tstripSME2.Size = new System.Drawing.Size(81, 25);
            this.tstripSME2.TabIndex = 1;
            // 
            // tsbtnStart
            // 
            this.tsbtnStart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnStart.Image = global::SiteMonitorE.Properties.Resources.play_green;
            this.tsbtnStart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnStart.Name = "tsbtnStart";
            this.tsbtnStart.Size = new System.Drawing.Size(23, 22);
            this.tsbtnStart.Text = "Start";
            this.tsbtnStart.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // tsbtnPause
            // 
            this.tsbtnPause.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnPause.Image = global::SiteMonitorE.Properties.Resources.pause;
            this.tsbtnPause.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPause.Name = "tsbtnPause";
            this.tsbtnPause.Size = new System.Drawing.Size(23, 22);
            this.tsbtnPause.Text = "Pause";
            this.tsbtnPause.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // tsbtnStop
            // 
            this.tsbtnStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnStop.Image = global::SiteMonitorE.Properties.Resources.stop_red;
            this.tsbtnStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnStop.Name = "tsbtnStop";
            this.tsbtnStop.Size = new System.Drawing.Size(23, 22);
            this.tsbtnStop.Text = "Stop";
            this.tsbtnStop.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // tstripSME1a
            // 
            this.tstripSME1a.AllowMerge = false;
            this.tstripSME1a.Dock = System.Windows.Forms.DockStyle.None;
            this.tstripSME1a.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2,
            this.toolStripButton3,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.toolStripBtnCheckSite,
            this.toolStripBtnCheckAll,
            this.toolStripSeparator2,
            this.tsDDFilter,
            this.tStipBtnAutoRefresh,
            this.toolStripSeparator4,
            this.toolStripBtnPrefs,
            this.toolStripSeparator3,
            this.toolStripBtnWeb});
            this.tstripSME1a.Location = new System.Drawing.Point(3, 25);
            this.tstripSME1a.Name = "tstripSME1a";
            this.tstripSME1a.Size = new System.Drawing.Size(484, 25);
            this.tstripSME1a.TabIndex = 1;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.Image = global::SiteMonitorE.Properties.Resources.add_16;
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(49, 22);
            this.toolStripButton1.Text = "Add";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.Image = global::SiteMonitorE.Properties.Resources.edit_16;
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(47, 22);
            this.toolStripButton2.Text = "Edit";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.Image = global::SiteMonitorE.Properties.Resources.del_16;
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(70, 22);
            this.toolStripButton3.Text = "Remove";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(40, 22);
            this.toolStripLabel1.Text = "Check";
            // 
            // toolStripBtnCheckSite
            // 
            this.toolStripBtnCheckSite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnCheckSite.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnCheckSite.Image")));
            this.toolStripBtnCheckSite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnCheckSite.Name = "toolStripBtnCheckSite";
            this.toolStripBtnCheckSite.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnCheckSite.Text = "Check Site/Host";
            this.toolStripBtnCheckSite.Click += new System.EventHandler(this.toolStripBtnCheckSite_Click);
            // 
            // toolStripBtnCheckAll
            // 
            this.toolStripBtnCheckAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnCheckAll.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnCheckAll.Image")));
            this.toolStripBtnCheckAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnCheckAll.Name = "toolStripBtnCheckAll";
            this.toolStripBtnCheckAll.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnCheckAll.Text = "Check All";
            this.toolStripBtnCheckAll.Click += new System.EventHandler(this.toolStripBtnCheckAll_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsDDFilter
            // 
            this.tsDDFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.allToolStripMenuItem,
            this.failedOnlyToolStripMenuItem,
            this.warningToolStripMenuItem,
            this.okOnlyToolStripMenuItem,
            this.timeoutOnlyToolStripMenuItem});
            this.tsDDFilter.Image = global::SiteMonitorE.Properties.Resources.funnel_16;
            this.tsDDFilter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsDDFilter.Name = "tsDDFilter";
            this.tsDDFilter.Size = new System.Drawing.Size(50, 22);
            this.tsDDFilter.Tag = "0";
            this.tsDDFilter.Text = "All";
            this.tsDDFilter.ToolTipText = "Filter";
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.allToolStripMenuItem.Tag = "0";
            this.allToolStripMenuItem.Text = "All";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // failedOnlyToolStripMenuItem
            // 
            this.failedOnlyToolStripMenuItem.Name = "failedOnlyToolStripMenuItem";
            this.failedOnlyToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.failedOnlyToolStripMenuItem.Tag = "1";
            this.failedOnlyToolStripMenuItem.Text = "Failed Only";
            this.failedOnlyToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // warningToolStripMenuItem
            // 
            this.warningToolStripMenuItem.Name = "warningToolStripMenuItem";
            this.warningToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.warningToolStripMenuItem.Tag = "2";
            this.warningToolStripMenuItem.Text = "No Match Only";
            this.warningToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // okOnlyToolStripMenuItem
            // 
            this.okOnlyToolStripMenuItem.Name = "okOnlyToolStripMenuItem";
            this.okOnlyToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.okOnlyToolStripMenuItem.Tag = "3";
            this.okOnlyToolStripMenuItem.Text = "OK Only";
            this.okOnlyToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // timeoutOnlyToolStripMenuItem
            // 
            this.timeoutOnlyToolStripMenuItem.Name = "timeoutOnlyToolStripMenuItem";
            this.timeoutOnlyToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.timeoutOnlyToolStripMenuItem.Tag = "4";
            this.timeoutOnlyToolStripMenuItem.Text = "Timeout Only";
            this.timeoutOnlyToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // tStipBtnAutoRefresh
            // 
            this.tStipBtnAutoRefresh.Checked = true;
            this.tStipBtnAutoRefresh.CheckOnClick = true;
            this.tStipBtnAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tStipBtnAutoRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tStipBtnAutoRefresh.Image = global::SiteMonitorE.Properties.Resources.refresh16;
            this.tStipBtnAutoRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tStipBtnAutoRefresh.Name = "tStipBtnAutoRefresh";
            this.tStipBtnAutoRefresh.Size = new System.Drawing.Size(23, 22);
            this.tStipBtnAutoRefresh.Text = "Auto Refresh";
            this.tStipBtnAutoRefresh.Click += new System.EventHandler(this.tStipBtnAutoRefresh_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripBtnPrefs
            // 
            this.toolStripBtnPrefs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripBtnPrefs.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnPrefs.Image")));
            this.toolStripBtnPrefs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnPrefs.Name = "toolStripBtnPrefs";
            this.toolStripBtnPrefs.Size = new System.Drawing.Size(23, 22);
            this.toolStripBtnPrefs.Text = "Preferences";
            this.toolStripBtnPrefs.Click += new System.EventHandler(this.toolStripButton4_Click_1);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripBtnWeb
            // 
            this.toolStripBtnWeb.Image = ((System.Drawing.Image)(resources.GetObject("toolStripBtnWeb.Image")));
            this.toolStripBtnWeb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtnWeb.Name = "toolStripBtnWeb";
            this.toolStripBtnWeb.Size = new System.Drawing.Size(100, 22);
            this.toolStripBtnWeb.Text = "Web Interface";
            this.toolStripBtnWeb.Click += new System.EventHandler(this.toolStripBtnWeb_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMSNotifyIcon;
            this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
            this.notifyIcon1.Text = "SiteMonitor Enterprise";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            this.notifyIcon1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseClick);
            // 
            // contextMSNotifyIcon
            // 
            this.contextMSNotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showToolStripMenuItem,
            this.openWebInterfaceToolStripMenuItem,
            this.toolStripMenuItem10,
            this.exitToolStripMenuItem1});
            this.contextMSNotifyIcon.Name = "contextMSNotifyIcon";
            this.contextMSNotifyIcon.Size = new System.Drawing.Size(180, 76);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.showToolStripMenuItem.Text = "Show";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // openWebInterfaceToolStripMenuItem
            // 
            this.openWebInterfaceToolStripMenuItem.Name = "openWebInterfaceToolStripMenuItem";
            this.openWebInterfaceToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
            this.openWebInterfaceToolStripMenuItem.Text = "Open Web Interface";
            this.openWebInterfaceToolStripMenuItem.Click += new System.EventHandler(this.openWebInterfaceToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(176, 6);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(179, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.exitToolStripMenuItem1_Click);
            // 
            // bkgWorkerCheckSite
            // 
            this.bkgWorkerCheckSite.WorkerReportsProgress = true;
            this.bkgWorkerCheckSite.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bkgWorkerCheckSite_DoWork);
            this.bkgWorkerCheckSite.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.bkgWorkerCheckSite_ProgressChanged);
            this.bkgWorkerCheckSite.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bkgWorkerCheckSite_RunWorkerCompleted);
            // 
            // lastReturnedContentToolStripMenuItem
            // 
            this.lastReturnedContentToolStripMenuItem.Name = "lastReturnedContentToolStripMenuItem";
            this.lastReturnedContentToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
            this.lastReturnedContentToolStripMenuItem.Text = "Last Returned Content";
            this.lastReturnedContentToolStripMenuItem.Click += new System.EventHandler(this.lastReturnedContentToolStripMenuItem_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(651, 452);
            this.Controls.Add(this.tscontainerSME);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip2);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip2;
            this.Name = "MainWindow";
            this.Text = "SiteMonitor Enterprise Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainWindow_FormClosing);
            this.Load += new System.EventHandler(this.MainWindow_Load);
            this.Shown += new System.EventHandler(this.MainWindow_Shown);
            this.SizeChanged += new System.EventHandler(this.MainWindow_SizeChanged);
            this.menuStrip2.ResumeLayout(false);
            this.menuStrip2.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tscontainerSME.ContentPanel.ResumeLayout(false);
            this.tscontainerSME.TopToolStripPanel.ResumeLayout(false);
            this.tscontainerSME.TopToolStripPanel.PerformLayout();
            this.tscontainerSME.ResumeLayout(false);
            this.tscontainerSME.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageSH.ResumeLayout(false);
            this.contextMenuStriplistivew.ResumeLayout(false);
            this.tabPageActivity.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tstripSME2.ResumeLayout(false);
            this.tstripSME2.PerformLayout();
            this.tstripSME1a.ResumeLayout(false);
            this.tstripSME1a.PerformLayout();
            this.contextMSNotifyIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
