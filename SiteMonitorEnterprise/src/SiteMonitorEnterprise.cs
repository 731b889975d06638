/*
 * Runs as a Windows service that hosts a single-instance status store, and can also install or
 * uninstall itself from the command line. Main either hands control to the installer routine or
 * registers a certificate check and starts the service. CStatus holds the latest and last
 * successful check result per URL, plus the last content per URL, in dictionaries shared by all
 * callers under one lock. It also reads CSV reports and an activity log from a folder set through
 * SetLogsFolder, returning at most the final 150 KB of each file.
 */
using System;
using System.ServiceProcess;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Configuration.Install;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using System.ServiceModel;
using System.ServiceModel.Description;
using SiteMonitorE.Web;
using SiteMonitorE.Common;
using System.Collections.Generic;
using System.Globalization;


namespace SiteMonitorEnterprise
{
   static class Program
   {
      private static void Main(string[] args)
      {
        Console.WriteLine("SiteMonitor Enterprise Service");
        Console.WriteLine("======================================================\r\n");
        if (args != null)
        {
            // Arguments are scanned in order and the first recognised switch decides the action;
            // unknown arguments are ignored, and with no match the process falls through to
            // running as a service.
            foreach (string command in args)
            {
                switch (command)
                {
                    case "/i":
                    case "-i":
                    case "-install":
                        // The full argument array is passed on so the installer context can read
                        // its own options from it.
                        Install(false, args);
                        return;
                    case "/u":
                    case "-u":
                    case "-uninstall":
                        Install(true, args);
                        return;
                    case "-h":
                    case "-help":
                    case "-?":
                    case "/?":
                    case "/h":
                    case "/help":
                        Console.WriteLine("-i : Install");
                        Console.WriteLine("-u: Unintall");
                        return;
               }
           }
        }
        // The callback is registered before the service starts so every HTTPS request made through
        // ServicePointManager in this process uses it.
        ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(ValidateRemoteCertificate);

       ServiceBase[] ServicesToRun = new ServiceBase[] { new SiteMonitorEnterpriseService()};
       ServiceBase.Run(ServicesToRun);
      }
      private static bool ValidateRemoteCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
      {
          // A certificate is accepted only when the platform reports no policy errors; a name
          // mismatch or an untrusted chain rejects the connection.
          return policyErrors == SslPolicyErrors.None;
      }

      static void Install(bool undo, string[] args)
      {
          try
          {
              Console.WriteLine(undo ? "Uninstalling...." : "Installing....");
              using (AssemblyInstaller inst = new AssemblyInstaller(typeof(Program).Assembly, args))
              {
                  // The same state dictionary is shared by Install, Commit and Rollback so a
                  // rollback can undo what Install recorded.
                  IDictionary state = new Hashtable();
                  inst.UseNewContext = true;
                  try
                  {
                      if (undo)
                      {
                          inst.Uninstall(state);
                      }
                      else
                      {
                          // Commit runs only after Install succeeds; any exception from either
                          // jumps to the rollback handler below.
                          inst.Install(state);
                          inst.Commit(state);
                          try
                          {
                              // The service key is opened writable so its Type value can be
                              // changed after the installer has created it.
                              RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Services\SiteMonitorEnterprise", true);
                              if (regKey != null)
                              {
                                  if (regKey.GetValue("Type") != null)
                                  {
                                      // Type is a DWORD, so the value casts to int; OR-ing keeps
                                      // the existing service type bits and only sets the extra
                                      // flag.
                                      int currentValue = (int)regKey.GetValue("Type");
                                      // add the interactive flag
                                      regKey.SetValue("Type", currentValue | 0x00000100);
                                  }
                                  regKey.Close();
                              }
                          }
                          catch (Exception ex)
                          {
                              // A failure here is only reported; the service stays installed and
                              // committed.
                              Console.WriteLine("Interact with Desktop Failed: " + ex.Message);
                          }
                      }
                  }
                  catch
                  {
                      try
                      {
                          // Rollback errors are swallowed so the original installation exception
                          // is the one rethrown to the outer handler, which prints its message.
                          inst.Rollback(state);
                      }
                      catch { }
                      throw;
                  }
              }
          }
          catch (Exception ex)
          {
              Console.WriteLine(ex.Message);
          }
      }
   }

   /// <summary>
   /// Single instance mode means one CStatus object serves every WCF call, so its dictionaries are
   /// shared state and each access to them takes the lock on status.
   /// </summary>
   [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
   public class CStatus : ICStatus
   {
        /// <summary>
        /// Latest result per URL, whatever its outcome.
        /// </summary>
        private Dictionary<string, CurrentStatus> status = new Dictionary<string, CurrentStatus>();
        /// <summary>
        /// Most recent result per URL whose outcome was OK; it keeps its entry when later checks
        /// fail.
        /// </summary>
        private Dictionary<string, CurrentStatus> lastOK = new Dictionary<string, CurrentStatus>();
        /// <summary>
        /// Last content text recorded per URL through SetContent.
        /// </summary>
        private Dictionary<string, string> content = new Dictionary<string, string>();

        public string Name { get { return "Status"; } }

        public Type WCFContract { get { return typeof(ICStatus); } }

        public bool Start(string rootDir) { return true; }

        public bool Stop() { return true; }

        public void AddStatus(CurrentStatus cs)
        {
            lock (status)
            {
                // An OK result updates both maps, so after a success the two dictionaries hold the
                // same result for that URL.
                if (cs.wcr == WebCheckResult.OK)
                    lastOK[cs.URL] = cs;
                if (status.ContainsKey(cs.URL))
                {
                    status[cs.URL] = cs;
                }
                else
                {
                    status.Add(cs.URL, cs);
                }
            }
        }

        public CurrentStatus[] GetStatus()
        {
            CurrentStatus[] st = null;
            lock (status)
            {
                // The array is sized and filled inside the lock so a concurrent AddStatus cannot
                // change the count between the two steps.
                st = new CurrentStatus[status.Keys.Count];
                status.Values.CopyTo(st, 0);
            }
            return st;
        }

        public CurrentStatus[] GetLastOKStatus()
        {
            lock (status)
            {
                return new List<CurrentStatus>(lastOK.Values).ToArray();
            }
        }

        public bool RemoveStatus(string url)
        {
            lock (status)
            {
                // All three maps lose the URL, but the return value reports only whether the
                // status map had it.
                lastOK.Remove(url);
                content.Remove(url);
                if (status.ContainsKey(url))
                {
                    status.Remove(url);
                    return true;
                }
            }
            return false;
        }

        public bool UpdateStatusName(string url, string newName)
        {
            lock (status)
            {
                // The name is changed in the last OK entry even when status has no entry for the
                // URL, in which case false is returned.
                if (lastOK.ContainsKey(url))
                    lastOK[url].FriendlyName = newName;
                if (!status.ContainsKey(url))
                    return false;
                status[url].FriendlyName = newName;
                return true;
            }
        }

        public void SetContent(string url, string c)
        {
            lock (status)
            {
                content[url] = c;
            }
        }

        public string GetLastContent(string url)
        {
            lock (status)
            {
                string c;
                return content.TryGetValue(url, out c) ? c : null;
            }
        }

        public bool ClearStatuses()
        {
            lock (status)
            {
                // Only the latest statuses are emptied; lastOK and content entries stay until
                // RemoveStatus is called for their URL.
                status.Clear();
                return true;
            }
        }
        /// <summary>
        /// Logs folder set by SetLogsFolder; while null, the report and log methods return empty
        /// arrays.
        /// </summary>
        private string path;
        public string[] GetReportsAvailable()
        {
            if (path == null)
            {
                return new string[0];
            }
            List<string> ret = new List<string>();

            string[] names = Directory.GetFiles(path);
            foreach (string name in names)
            {
                if (name.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Only bare file names are returned, the form GetReportLines expects as its
                    // name argument.
                    ret.Add(Path.GetFileName(name));
                }
            }

            return ret.ToArray();
        }

        public ReportLine[] GetReportLines(string name, int start, int end)
        {
            if (path == null)
            {
                return new ReportLine[0];
            }
            // Path.GetFileName drops any directory part of the requested name, so the lookup stays
            // inside the logs folder.
            string reportName = Path.Combine(path, Path.GetFileName(name));
            if (!File.Exists(reportName))
            {
                return new ReportLine[0];
            }
            List<ReportLine> ret = new List<ReportLine>();
            try
            {

                // FileShare.ReadWrite lets the file be read while it is still open for writing
                // elsewhere.
                using (FileStream fs = new FileStream(reportName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1024, FileOptions.None))
                {
                    bool skipFirstLine = false;
                    // Only the final 153,600 bytes are read: a 200,000-byte file is opened at
                    // offset 46,400, and the first line read from there is discarded because it
                    // may start mid-line.
                    if (fs.Length > 150 * 1024)
                    {
                        fs.Seek(-150 * 1024, SeekOrigin.End);
                        skipFirstLine = true;
                    }
                    StreamReader reader = new StreamReader(fs);
                    if (skipFirstLine)
                    {
                        // read partial line
                        reader.ReadLine();
                    }
                    string line = string.Empty;
                    char[] del = new char[] { ',' };
                    long l = 0;
                    while (line != null)
                    {
                        try
                        {
                            line = reader.ReadLine();
                            if (line != null)
                            {
                                // Empty fields are dropped, so a line such as "a,,b" yields two
                                // entries and later fields shift left.
                                string[] l1 = line.Split(del, StringSplitOptions.RemoveEmptyEntries);
                                DateTime timestamp = DateTime.Parse(l1[0]);
                                double elapsed = 0;
                                // The third field has its m and s characters trimmed before
                                // parsing, so "125ms" becomes 125; a value that does not parse
                                // leaves elapsed at 0.
                                double.TryParse(l1[2].Trim(new char[] { 'm', 's' }), NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out elapsed);
                                int wh = 0;
                                if (l1.Length > 3)
                                {
                                    // The optional fourth field becomes wh, staying 0 when absent
                                    // or not an integer.
                                    int.TryParse(l1[3], out wh);
                                }

                                // The index increments only when a line reaches this point; a line
                                // with a bad timestamp or fewer than three fields throws above, is
                                // skipped by the inner catch, and uses no index.
                                ReportLine rl = new ReportLine(timestamp, l1[1], elapsed, wh, l++);
                                ret.Add(rl);
                            }
                        }
                        catch (Exception e)
                        { }
                    }
                }
                // Reaching here means the whole tail was read; an error opening or reading the
                // stream returns an empty array instead.
                return ret.ToArray();
            }
            catch (Exception e)
            {
                
                return new ReportLine[0];
            }
        }


        /// <summary>
        /// Must be called before the report and activity log methods return anything.
        /// </summary>
        public void SetLogsFolder(string path)
        {
            this.path = path;
        }

        public string[] GetActivityLog()
        {
            if (path == null)
            {
                return new string[0];
            }
            string activityLog = Path.Combine(path, "sme_activity.log");
            if (!File.Exists(activityLog))
            {
                return new string[0];
            }
            List<string> ret = new List<string>();
            try
            {

                using (FileStream fs = new FileStream(activityLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1024, FileOptions.None))
                {
                    bool skipFirstLine = false;
                   
                    // The same 150 KB tail limit as for reports applies, with the possibly partial
                    // first line dropped.
                    if (fs.Length > 150 * 1024)
                    {
                        fs.Seek(-150 * 1024, SeekOrigin.End);
                        skipFirstLine = true;
                    }
                    StreamReader reader = new StreamReader(fs);
                    if (skipFirstLine)
                    {
                        // read partial line
                        reader.ReadLine();
                    }
                   
                    string line = string.Empty;
                    while (line != null)
                    {
                        line = reader.ReadLine();
                        if (line != null)
                        {
                            ret.Add(line);
                        }
                    }
                }
            }
            catch (Exception e)
            { }
            // Lines read before any failure are still returned, since the catch leaves the list as
            // it was.
            return ret.ToArray();
        }
        public bool Test()
        {
            return true;
        }
   }


}
