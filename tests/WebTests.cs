/*
 * Runs the built web pages in a Cassini server and checks what they render from a Status host and
 * from logs prepared on disk. WebFixture copies the www folder into a temporary root and writes
 * Data/portconfig.xml with a web port and a remoting port. It also writes one report and one
 * activity entry, hosts a CStatus on the remoting port and serves the pages under /SiteMonitor on
 * the web port. The three WebTests share that fixture and compare fragments of the returned HTML.
 */
using System;
using System.IO;
using System.Net;
using System.ServiceModel;
using SiteMonitorE.Common;
using SiteMonitorEnterprise;
using Xunit;

namespace SiteMonitorE.Tests
{
    /// <summary>
    /// The built www/ folder served by Cassini.Server as the service starts it, beside a Data/
    /// whose portconfig.xml points at a Status host on 127.0.0.1.
    /// </summary>
    public class WebFixture : IDisposable
    {
        public readonly string BaseUrl;
        private readonly ServiceHost host;
        private readonly Cassini.Server server;

        public WebFixture()
        {
            string root = LocalServers.TempDir();
            string www = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "bin", "www"));
            foreach (string file in Directory.GetFiles(www, "*", SearchOption.AllDirectories))
            {
                // Keeps each file's path relative to www by dropping the www prefix and its
                // separator.
                string to = Path.Combine(root, "www", file.Substring(www.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            PortConf ports = new PortConf { RemotingPort = LocalServers.FreePort(), WebPort = LocalServers.FreePort() };
            // The remoting port saved here is the one the Status host below listens on.
            PortConf.Save(Path.Combine(root, "Data", PortConf.PortsFileName), ports);

            string logs = Path.Combine(root, "Logs");
            SiteLog.FolderPath = logs;
            using (SiteLog sl = new SiteLog("Shop", true))
                sl.Write(WebCheckResult.NoMatch, 42, 404);
            using (ActivityLog al = new ActivityLog(logs))
                al.WriteEntry("Check [Shop] NoMatch 404", ActivityLogType.Warning);

            CStatus status = new CStatus();
            status.SetLogsFolder(logs);
            status.AddStatus(new CurrentStatus { URL = "http://shop.test/", FriendlyName = "Shop", Group = "Web", wcr = WebCheckResult.NoMatch, StatusCode = 404 });
            host = LocalServers.StatusHost(status, ports.RemotingPort);

            // The pages are served under the virtual path /SiteMonitor, which BaseUrl repeats.
            server = new Cassini.Server(ports.WebPort, "/SiteMonitor", Path.Combine(root, "www"));
            server.Start();
            BaseUrl = "http://127.0.0.1:" + ports.WebPort + "/SiteMonitor/";
        }

        public string Get(string page)
        {
            // DownloadString throws a WebException on an error status, so a broken page fails the
            // test.
            using (WebClient wc = new WebClient())
                return wc.DownloadString(BaseUrl + page);
        }

        public void Dispose()
        {
            server.Stop();
            host.Abort();
        }
    }

    public class WebTests : IClassFixture<WebFixture>
    {
        private readonly WebFixture f;

        public WebTests(WebFixture f)
        {
            this.f = f;
        }

        [Fact]
        public void PingAnswers()
        {
            Assert.Equal("OK", f.Get("ping.aspx").Trim());
        }

        [Fact]
        public void RootShowsEachMonitorAndTheActivityLog()
        {
            string page = f.Get("");
            // Columns appear in the order result, name, URL, group.
            Assert.Contains("<td>NoMatch</td><td>Shop</td><td>http://shop.test/</td><td>Web</td>", page);
            Assert.Contains("WARNING: : Check [Shop] NoMatch 404", page);
        }

        [Fact]
        public void ListReportsShowsTheReportsAndAChosenReportsLines()
        {
            Assert.Contains("ListReports.aspx?report=shop.csv", f.Get("ListReports.aspx"));
            string lines = f.Get("ListReports.aspx?report=shop.csv");
            // The report row shows the result, time taken, status code and the code's class, here
            // 404 in 4xx.
            Assert.Contains("<td>NoMatch</td><td>42</td><td>404</td><td>4xx</td>", lines);
        }
    }
}
