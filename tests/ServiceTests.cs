/*
 * Tests the service side of the program. CStatus is the in-memory store of check results, page
 * content and reports; CConfig edits the Data folder's settings and maintenance windows; SitesWork
 * is the loop that checks sites, writes logs and sends mail. SitesWorkFixture builds one complete
 * setup and then starts SitesWork: a local page, a refused address, a local SMTP server, a Status
 * host, and a Data folder holding preferences, sites, maintenance windows and an email template.
 * The two SitesWorkTests tests share that fixture and read results back through CStatus calls and
 * the files SitesWork writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using SiteMonitorE.Common;
using SiteMonitorEnterprise;
using Xunit;

namespace SiteMonitorE.Tests
{
    public class StatusServiceTests
    {
        static CurrentStatus Status(string url, string name, WebCheckResult wcr)
        {
            // Sets only the fields these tests compare.
            return new CurrentStatus { URL = url, FriendlyName = name, wcr = wcr };
        }

        [Fact]
        public void StatusKeepsStatusesNamesContentAndLastOK()
        {
            CStatus s = new CStatus();
            s.AddStatus(Status("http://a", "A", WebCheckResult.OK));
            s.AddStatus(Status("http://b", "B", WebCheckResult.OK));
            // A second status for the same URL replaces b's entry instead of adding one, so three
            // adds leave two entries.
            s.AddStatus(Status("http://b", "B", WebCheckResult.Failed));
            s.SetContent("http://a", "page a");

            Assert.Equal(2, s.GetStatus().Length);
            // The last-OK list still holds b as OK, although b's latest status failed.
            Assert.Equal(2, s.GetLastOKStatus().Count(c => c.wcr == WebCheckResult.OK));
            Assert.True(s.UpdateStatusName("http://a", "A2"));
            Assert.False(s.UpdateStatusName("http://none", "X"));
            Assert.Equal("A2", s.GetStatus().Single(c => c.URL == "http://a").FriendlyName);
            Assert.Equal("page a", s.GetLastContent("http://a"));
            // Content exists only where SetContent was called.
            Assert.Null(s.GetLastContent("http://b"));
            Assert.True(s.RemoveStatus("http://a"));
            Assert.False(s.RemoveStatus("http://a"));
            // Removing a status also drops its stored content.
            Assert.Null(s.GetLastContent("http://a"));
        }

        [Fact]
        public void ReportsAndActivityLogComeFromTheLogsFolder()
        {
            CStatus s = new CStatus();
            // With no logs folder set, no reports are listed.
            Assert.Empty(s.GetReportsAvailable());
            string logs = LocalServers.TempDir();
            // FolderPath is static and decides where SiteLog writes; here it is the same folder
            // handed to CStatus below.
            SiteLog.FolderPath = logs;
            using (SiteLog sl = new SiteLog("Shop", true))
            {
                // The result, time taken and status code written here are read back below as
                // Result, TimeTaken and StatusCodeRange.
                sl.Write(WebCheckResult.OK, 12.5, 200);
                sl.Write(WebCheckResult.Failed, 3, 503);
            }
            using (ActivityLog al = new ActivityLog(logs))
                al.WriteEntry("Check Completed.");
            s.SetLogsFolder(logs);

            // The report file is named after the lower-cased site name plus .csv.
            Assert.Equal(new[] { "shop.csv" }, s.GetReportsAvailable());
            ReportLine[] lines = s.GetReportLines("shop.csv", 0, 100);
            Assert.Equal(2, lines.Length);
            Assert.Equal("OK", lines[0].Result);
            Assert.Equal(12.5, lines[0].TimeTaken);
            // 503 is reported by its class, 5xx.
            Assert.Equal("5xx", lines[1].StatusCodeRange);
            Assert.True((DateTime.Now - lines[1].DT).TotalMinutes < 5);
            // An unknown report gives an empty array rather than an error.
            Assert.Empty(s.GetReportLines("missing.csv", 0, 100));
            Assert.Contains(s.GetActivityLog(), l => l.EndsWith("Check Completed."));

            // Each path or wildcard character becomes an underscore: Shop\Sale?* lower-cases to
            // shop\sale?* and then becomes shop_sale__.
            new SiteLog("Shop\\Sale?*", true).Dispose();
            Assert.Contains("shop_sale__.csv", s.GetReportsAvailable());
        }
    }

    public class ConfigServiceTests
    {
        /// <summary>
        /// Gives each test its own root with an empty Data folder beneath it, which is the folder
        /// CConfig reads and writes after Start.
        /// </summary>
        static CConfig Config(out string data)
        {
            string root = LocalServers.TempDir();
            data = Path.Combine(root, "Data");
            Directory.CreateDirectory(data);
            CConfig c = new CConfig();
            c.Start(root);
            return c;
        }

        [Fact]
        public void SectionsAreWrittenToSmeconfigAndReadBack()
        {
            string data;
            CConfig c = Config(out data);
            GeneralConfig gc = c.GetGeneralConfig();
            gc.CheckInterval = 7;
            gc.CustomHttpHeaders = "X-A: 1";
            // SetAllConfig writes all four sections; SetSMSConfig then replaces the whole SMS
            // section, so the SmsTo set here is gone afterwards and the provider becomes 2.
            c.SetAllConfig(gc, new ProxyConfig { UseProxy = true, ProxyAddress = "http://127.0.0.1:3128" },
                new EmailConfig { SmtpServer = "127.0.0.1:25", Emailporto = 1 }, new SMSConfig { SmsProvider = 3, SmsTo = "+100" });
            c.SetSMSConfig(new SMSConfig { SmsProvider = 2 });

            // Reads the preferences file directly, to show the sections reached the disk and not
            // only CConfig's memory.
            Preferences p = Preferences.Load(Path.Combine(data, Preferences.PrefFileName));
            Assert.Equal(7, p.checkInterval);
            Assert.Equal("X-A: 1", p.customHttpHeaders);
            Assert.True(p.useProxy);
            Assert.Equal("127.0.0.1:25", p.smtpServer);
            Assert.Equal(1, p.emailporto);
            Assert.Equal(2, p.smsProvider);
            Assert.True(string.IsNullOrEmpty(c.GetSMSConfig().SmsTo));
            Assert.Equal("http://127.0.0.1:3128", c.GetProxyConfig().ProxyAddress);
            Assert.Equal(7, c.GetGeneralConfig().CheckInterval);
        }

        [Fact]
        public void MaintenanceWindowsAreAddedListedUpdatedAndDeleted()
        {
            string data;
            CConfig c = Config(out data);
            // Every weekday is set and the window runs from now until tomorrow, so it is in force
            // when the saved copy is checked below.
            Assert.True(c.AddMaintenanceWindow(new MaintenanceConfig { Name = "Night", Group = "Web", WindowStart = DateTime.Now, WindowEnd = DateTime.Now.AddDays(1),
                AppliesToMonday = true, AppliesToTuesday = true, AppliesToWednesday = true, AppliesToThursday = true,
                AppliesToFriday = true, AppliesToSaturday = true, AppliesToSunday = true }));
            MaintenanceConfig mc = c.GetMaintenanceConfig().Single();
            // Adding assigns a non-empty ID, which update, lookup and delete then use.
            Assert.False(string.IsNullOrEmpty(mc.ID));
            mc.CheckButNoNotif = true;
            Assert.True(c.UpdateMaintenanceConfig(mc));
            Assert.True(c.GetMaintenanceWindow(mc.ID).CheckButNoNotif);
            // The file on disk holds the update: a window that only mutes notifications still
            // applies to notifying for group web, matched without regard to case.
            Assert.True(Maintenance.Load(Path.Combine(data, Maintenance.MaintenanceFileName)).Windows.Single().DoesApplyNotify("web"));
            // Unknown IDs make update and delete return false rather than throw.
            Assert.False(c.UpdateMaintenanceConfig(new MaintenanceConfig { ID = "none" }));
            Assert.False(c.DeleteMaintenanceConfig("none"));
            Assert.True(c.DeleteMaintenanceConfig(mc.ID));
            Assert.Null(c.GetMaintenanceWindow(mc.ID));
        }

        [Fact]
        public void ConnectionAndEmailTestsReportTheirErrors()
        {
            string data;
            CConfig c = Config(out data);
            HttpListener l;
            string url = LocalServers.Http(ctx => LocalServers.Reply(ctx, 200, "up"), out l);
            List<string> mails = new List<string>();
            TcpListener smtp = LocalServers.Smtp(mails);
            try
            {
                string error;
                // Success leaves error null, while a refused connection returns false with a
                // message.
                Assert.True(c.TestConnection(url, out error));
                Assert.Null(error);
                Assert.False(c.TestConnection("http://127.0.0.1:" + LocalServers.FreePort() + "/", out error));
                Assert.False(string.IsNullOrEmpty(error));

                EmailConfig ec = new EmailConfig { SmtpServer = "127.0.0.1:" + LocalServers.Port(smtp), EmailAddrFrom = "sme@test", EmailAddrTo = "ops@test" };
                // Sends through the local SMTP server, which stores each message's text with its
                // headers, so the subject line can be searched.
                Assert.True(c.SendTestEmail(EmailPorto.SMTP, ec, out error));
                Assert.Contains(mails, m => m.Contains("Subject: SiteMonitor Enterprise Test Email"));
                // Pointing at a port nobody listens on makes the send fail and report an error.
                ec.SmtpServer = "127.0.0.1:" + LocalServers.FreePort();
                Assert.False(c.SendTestEmail(EmailPorto.SMTP, ec, out error));
                Assert.False(string.IsNullOrEmpty(error));
            }
            finally { l.Close(); smtp.Stop(); }
        }
    }

    /// <summary>
    /// One SitesWork over the program folder's Data (the test host's folder), reporting to a Status
    /// host on 127.0.0.1, checking a local HTTP server and notifying a local SMTP server.
    /// </summary>
    public class SitesWorkFixture : IDisposable
    {
        public readonly CStatus Status = new CStatus();
        public readonly List<string> Mails = new List<string>();
        public readonly List<string> Hits = new List<string>();
        public readonly string Url, DownUrl, DataPath, LogPath;
        public readonly SitesWork Work;
        private readonly ServiceHost host;
        private readonly HttpListener http;
        private readonly TcpListener smtp;

        public SitesWorkFixture()
        {
            // Every request path is recorded in Hits, so a test can show that a site was never
            // fetched.
            Url = LocalServers.Http(ctx => { lock (Hits) Hits.Add(ctx.Request.Url.AbsolutePath); LocalServers.Reply(ctx, 200, "hello page"); }, out http);
            // Nothing listens on this address, so checks of Down and Quiet are refused.
            DownUrl = "http://127.0.0.1:" + LocalServers.FreePort() + "/";
            smtp = LocalServers.Smtp(Mails);
            // SitesWork receives this same PortConf, and the Status host listens on its
            // RemotingPort.
            PortConf ports = new PortConf { RemotingPort = LocalServers.FreePort(), WebPort = LocalServers.FreePort() };
            host = LocalServers.StatusHost(Status, ports.RemotingPort);

            // SitesWork reads the Data folder beside the test binaries; it is wiped and rebuilt so
            // that no file from an earlier run is read.
            DataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data");
            LogPath = LocalServers.TempDir();
            if (Directory.Exists(DataPath))
                Directory.Delete(DataPath, true);
            Directory.CreateDirectory(DataPath);
            Preferences p = new Preferences();
            p.logFolder = LogPath;
            // With truncate set to 1, a tick is expected to rename old.csv, which is one byte over
            // 1 MiB (1048577 bytes), to old.csv.bak.
            p.truncate = 1;
            File.WriteAllBytes(Path.Combine(LogPath, "old.csv"), new byte[1024 * 1024 + 1]);
            p.smtpServer = "127.0.0.1:" + LocalServers.Port(smtp);
            p.emailAddrFrom = "sme@test";
            p.emailAddrTo = "ops@test";
            Preferences.Save(Path.Combine(DataPath, Preferences.PrefFileName), p);

            urllist sites = new urllist();
            // Up must contain hello and answer 200, and Down is refused; Paused and Quiet sit in
            // groups covered by the windows below.
            AddSite(sites, "Up", Url, "hello", "Web", "200");
            AddSite(sites, "Down", DownUrl, "", "Web", "");
            AddSite(sites, "Paused", Url + "paused", "", "Maint", "");
            AddSite(sites, "Quiet", DownUrl + "quiet", "", "NoNotify", "");
            sites.WriteXml(Path.Combine(DataPath, "SME_sites.xml"));

            Maintenance m = new Maintenance();
            // This window leaves its days at their defaults and covers now, so checks of sites in
            // group Maint are skipped.
            m.Windows.Add(new MaintenanceWindow { Group = "Maint", WindowStart = DateTime.Now.AddDays(-1), WindowEnd = DateTime.Now.AddDays(1) });
            // CheckButNoNotif keeps NoNotify sites checked but sends no mail for their failures.
            m.Windows.Add(new MaintenanceWindow { Group = "NoNotify", WindowStart = DateTime.Now.AddDays(-1), WindowEnd = DateTime.Now.AddDays(1), CheckButNoNotif = true });
            Maintenance.Save(Path.Combine(DataPath, Maintenance.MaintenanceFileName), m);
            // The first line, with #NAME#, #GROUP# and #WCR# filled in, is expected to become the
            // subject, and the rest the body.
            File.WriteAllText(Path.Combine(DataPath, EmailNotificationTemplate.FNAME), "#NAME# of #GROUP# is #WCR#\nRESOURCE NAME: #NAME# GROUP: #GROUP#");

            Work = new SitesWork(new EventLog(), ports, new SiteMonitorEnterpriseService());
            // Start runs before PreInit; the check-file test later gets its answer without calling
            // Tick, from the work started here.
            Work.Start();
            Work.PreInit();
        }

        internal static void AddSite(urllist sites, string name, string url, string txt, string group, string scmatch)
        {
            System.Data.DataRow dr = sites.Tables[0].NewRow();
            // Every site gets an interval of 1, with email on and SMS off.
            dr["name"] = name; dr["url"] = url; dr["txt"] = txt; dr["group"] = group; dr["interval"] = 1;
            dr["enabled"] = true; dr["email"] = true; dr["sms"] = false; dr["scmatch"] = scmatch;
            sites.Tables[0].Rows.Add(dr);
        }

        public void Dispose()
        {
            // Abort closes the WCF host at once, without waiting for calls in progress.
            host.Abort();
            http.Close();
            smtp.Stop();
        }
    }

    public class SitesWorkTests : IClassFixture<SitesWorkFixture>
    {
        private readonly SitesWorkFixture f;

        public SitesWorkTests(SitesWorkFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void TickChecksReportsLogsAndNotifiesOutsideMaintenance()
        {
            // The assertions read results straight after this call, so the pass over all sites has
            // finished by the time Tick returns.
            f.Work.Tick("ALL");

            CurrentStatus[] st = f.Status.GetStatus();
            CurrentStatus up = st.Single(s => s.FriendlyName == "Up");
            Assert.Equal(WebCheckResult.OK, up.wcr);
            Assert.Equal("200", up.StatusCodeMatch);
            Assert.Equal("hello page", f.Status.GetLastContent(f.Url));
            Assert.Equal(WebCheckResult.Failed, st.Single(s => s.FriendlyName == "Down").wcr);
            Assert.Equal(WebCheckResult.Failed, st.Single(s => s.FriendlyName == "Quiet").wcr);
            // Paused is not fetched at all: its status is NA, and the server never saw /paused.
            Assert.Equal(WebCheckResult.NA, st.Single(s => s.FriendlyName == "Paused").wcr);
            Assert.DoesNotContain("/paused", f.Hits);

            Assert.Contains("Up", File.ReadAllText(Path.Combine(f.DataPath, CurrentStatus.FName)));
            // Each line of a site's report starts with the date as yyyy-MM-dd.
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), File.ReadAllText(Path.Combine(f.LogPath, "up.csv")));
            Assert.Contains("Check [Down] FAILED", File.ReadAllText(Path.Combine(f.LogPath, "notifymsg.log")));
            // Only Down sends mail: Up passed, Paused was skipped, and Quiet failed inside a
            // window that mutes notifications.
            string mail = Assert.Single(f.Mails);
            // The template's first line, once filled in, is the subject.
            Assert.Contains("Subject: Down of Web is Failed", mail);
            Assert.Contains("RESOURCE NAME: Down GROUP: Web", mail);
            Assert.True(File.Exists(Path.Combine(f.LogPath, "old.csv.bak")));
        }

        [Fact]
        public void CheckRequestFileGetsItsResult()
        {
            string check = Path.Combine(f.DataPath, "check.txt");
            File.WriteAllText(check, f.Url);
            // Polls for up to 40 × 250 ms = 10 s until the answer file appears.
            for (int i = 0; i < 40 && !File.Exists(check + ".res"); i++)
                Thread.Sleep(250);
            // The answer names the site, then the URL in quotes and the result in brackets; the
            // request file is removed.
            Assert.StartsWith("Result for Up \"" + f.Url + "\" [OK] in ", File.ReadAllText(check + ".res"));
            Assert.False(File.Exists(check));

            File.Delete(check + ".res");
            File.WriteAllText(check, "http://not.monitored/");
            // For a URL that is not monitored, waits up to 20 × 250 ms = 5 s for the request file
            // to go, then expects no answer file.
            for (int i = 0; i < 20 && File.Exists(check); i++)
                Thread.Sleep(250);
            Assert.False(File.Exists(check + ".res"));
        }
    }
}
