/*
 * Exercises the shared check library against servers on 127.0.0.1. ProtocolCheckTests drives
 * SiteCheck.CheckWebsiteHost over HTTP, raw TCP, SMTP, ping and tcp URLs and reads the
 * WebCheckResult and ReturnParameters it returns. LibraryRulesTests covers log rotation, the
 * site-list XML, EncDec round trips and maintenance-window rules. Servers come from LocalServers
 * and are closed or stopped in finally blocks, so a failing assertion does not leave a port bound.
 * The timeout test changes the static SiteCheck.HttpTimeout and puts it back afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SiteMonitorE.Common;
using Xunit;

namespace SiteMonitorE.Tests
{
    public class ProtocolCheckTests
    {
        /// <summary>
        /// Fixes every other argument of CheckWebsiteHost, so a test varies only the URL, the text
        /// to find and the semicolon-separated status codes; the assertions show that a null text
        /// or a null code list applies no such rule.
        /// </summary>
        static WebCheckResult Check(string url, string match, string statusCodes, out ReturnParameters rp)
        {
            return SiteCheck.CheckWebsiteHost(url, match, null, false, null, null, string.Empty, statusCodes,
                "GET", string.Empty, string.Empty, string.Empty, true, out rp);
        }

        [Fact]
        public void HttpCheckMatchesTextAndStatusCodes()
        {
            HttpListener l;
            // Routes by path: /missing answers 404, /broken answers 500 and anything else answers
            // 200, all with the same body, so one server covers every case below.
            string url = LocalServers.Http(ctx => LocalServers.Reply(ctx, ctx.Request.Url.AbsolutePath == "/missing" ? 404 :
                ctx.Request.Url.AbsolutePath == "/broken" ? 500 : 200, "hello monitor"), out l);
            try
            {
                ReturnParameters rp;
                Assert.Equal(WebCheckResult.OK, Check(url, "monitor", null, out rp));
                Assert.Equal(200, rp.StatusCode);
                Assert.Equal("hello monitor", rp.Content);
                // IP holds the address the check reached, here the loopback address the URL names.
                Assert.Equal("127.0.0.1", rp.IP);
                Assert.Equal(WebCheckResult.NoMatch, Check(url, "absent", null, out rp));
                // An expected code list replaces the default rule, so a 404 listed as accepted
                // counts as OK.
                Assert.Equal(WebCheckResult.OK, Check(url + "missing", null, "404", out rp));
                // A 200 that is not in the list 201;202 gives NoMatch rather than Failed.
                Assert.Equal(WebCheckResult.NoMatch, Check(url, null, "201;202", out rp));
                // With no code list a 500 is a failure, and its status code is still reported.
                Assert.Equal(WebCheckResult.Failed, Check(url + "broken", null, null, out rp));
                Assert.Equal(500, rp.StatusCode);
            }
            finally { l.Close(); }
        }

        [Fact]
        public void HttpCheckTimesOutAndFailsWhenNothingListens()
        {
            HttpListener l;
            // Each reply waits 3000 ms, six times the 500 ms timeout set below.
            string url = LocalServers.Http(ctx => { Thread.Sleep(3000); LocalServers.Reply(ctx, 200, "late"); }, out l);
            // HttpTimeout is static and shared by every check, so the old value is restored in
            // finally.
            int old = SiteCheck.HttpTimeout;
            try
            {
                SiteCheck.HttpTimeout = 500;
                ReturnParameters rp;
                Assert.Equal(WebCheckResult.Timeout, Check(url, null, null, out rp));
                // FreePort gives a port nobody listens on, so the connection is refused and the
                // check reports Failed, not Timeout.
                Assert.Equal(WebCheckResult.Failed, Check("http://127.0.0.1:" + LocalServers.FreePort() + "/", null, null, out rp));
            }
            finally { SiteCheck.HttpTimeout = old; l.Close(); }
        }

        [Fact]
        public void HttpCheckPostsBodyWithHeadersAndCredentials()
        {
            string seen = null;
            HttpListener l;
            string url = LocalServers.Http(ctx =>
            {
                string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                seen = ctx.Request.HttpMethod + "|" + ctx.Request.ContentType + "|" + body + "|" + ctx.Request.Headers["X-One"] + "|" +
                    ctx.Request.Headers["X-Two"] + "|" + ctx.Request.Headers["Authorization"];
                LocalServers.Reply(ctx, 201, "created");
            }, out l);
            try
            {
                ReturnParameters rp;
                // The expected string below requires a POST carrying the JSON body with its
                // content type, the headers from both header arguments and Basic credentials built
                // from user:pw, although "GET" is passed; the reply code 201 is listed, and the
                // reply must contain created.
                WebCheckResult r = SiteCheck.CheckWebsiteHost(url, "created", null, true, "user", "pw", "X-One: 1", "201",
                    "GET", "application/json", "X-Two: 2", "{\"a\":1}", true, out rp);
                Assert.Equal(WebCheckResult.OK, r);
                Assert.Equal("POST|application/json|{\"a\":1}|1|2|Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes("user:pw")), seen);
            }
            finally { l.Close(); }
        }

        [Fact]
        public void TcpPortCheckConnectsAndMatchesGreeting()
        {
            // The greeting is sent as soon as a client connects, and no received log is kept.
            TcpListener l = LocalServers.Tcp("220 ready\r\n", null);
            try
            {
                string url = "tcpport://127.0.0.1:" + LocalServers.Port(l);
                ReturnParameters rp;
                // With nothing to match, an open port alone is OK; when text is given, the
                // greeting is searched for it.
                Assert.Equal(WebCheckResult.OK, Check(url, null, null, out rp));
                Assert.Equal(WebCheckResult.OK, Check(url, "220 ready", null, out rp));
                Assert.Equal(WebCheckResult.NoMatch, Check(url, "500", null, out rp));
                Assert.Equal(WebCheckResult.Failed, Check("tcpport://127.0.0.1:" + LocalServers.FreePort(), null, null, out rp));
            }
            finally { l.Stop(); }
        }

        [Fact]
        public void SmtpCheckSendsEhloAndMatchesReply()
        {
            StringBuilder received = new StringBuilder();
            TcpListener l = LocalServers.Tcp("220 mail.test ESMTP\r\n", received);
            try
            {
                ReturnParameters rp;
                Assert.Equal(WebCheckResult.OK, Check("smtp://127.0.0.1:" + LocalServers.Port(l), "ESMTP", null, out rp));
                // The upper-case scheme still reaches the SMTP branch, because the reply is
                // NoMatch rather than None.
                Assert.Equal(WebCheckResult.NoMatch, Check("SMTP://127.0.0.1:" + LocalServers.Port(l), "554", null, out rp));
                // The server thread appends the line it read on its own schedule; the pause gives
                // it time before received is read.
                Thread.Sleep(300);
                Assert.Contains("EHLO 127.0.0.1", received.ToString());
                // smtps:// reaches the TLS branch: a plain server fails the handshake
                Assert.Equal(WebCheckResult.Failed, Check("smtps://127.0.0.1:" + LocalServers.Port(l), null, null, out rp));
            }
            finally { l.Stop(); }
        }

        [Fact]
        public void PingAndTcpChecksReachLoopback()
        {
            ReturnParameters rp;
            Assert.Equal(WebCheckResult.OK, Check("ping://127.0.0.1", null, null, out rp));
            Assert.Equal(WebCheckResult.OK, Check("tcp://127.0.0.1", null, null, out rp));
            // An unknown scheme gives None instead of Failed.
            Assert.Equal(WebCheckResult.None, Check("gopher://127.0.0.1", null, null, out rp));
        }
    }

    public class LibraryRulesTests
    {
        [Fact]
        public void FileStreamWithBackupKeepsAtMostMaxBackups()
        {
            string dir = LocalServers.TempDir();
            string path = Path.Combine(dir, "t.log");
            // The limit is 100 bytes with two backups, and no two 80-byte writes fit together:
            // after writing a, b, c and then d, a has been dropped, b is in .2, c is in .1 and d
            // is in the live file.
            using (FileStreamWithBackup fs = new FileStreamWithBackup(path, 100, 2, FileMode.Append))
            {
                for (int i = 0; i < 4; i++)
                {
                    byte[] b = Encoding.ASCII.GetBytes(new string((char)('a' + i), 80));
                    fs.Write(b, 0, b.Length);
                    fs.Flush();
                }
            }
            Assert.Equal(new string('d', 80), File.ReadAllText(path));
            Assert.Equal(new string('c', 80), File.ReadAllText(path + ".1"));
            Assert.Equal(new string('b', 80), File.ReadAllText(path + ".2"));
            Assert.False(File.Exists(path + ".3"));
        }

        [Fact]
        public void ActivityLogMovesALargeLogAsideAndWritesLevels()
        {
            string dir = LocalServers.TempDir();
            string log = Path.Combine(dir, ActivityLog.FName);
            // 5242881 bytes is 5 MiB plus one; opening the log is expected to move this file whole
            // to .1 and start a new one.
            File.WriteAllBytes(log, new byte[5242881]);
            using (ActivityLog al = new ActivityLog(dir))
            {
                al.WriteEntry("started");
                al.WriteEntry("broken", ActivityLogType.Error);
            }
            Assert.Equal(5242881, new FileInfo(log + ".1").Length);
            string text = File.ReadAllText(log);
            // Each entry carries an upper-case level, then ": : " before the text.
            Assert.Contains("INFO: : started", text);
            Assert.Contains("ERROR: : broken", text);
        }

        [Fact]
        public void NewSiteListReadsBackWithItsColumns()
        {
            string file = Path.Combine(LocalServers.TempDir(), "SME_sites.xml");
            // constDS holds an empty site list whose schema ReadXml loads, so the columns exist
            // before any row is added.
            File.WriteAllText(file, Utilities.constDS);
            urllist ds = new urllist();
            ds.ReadXml(file);
            Assert.Equal(0, ds.Tables[0].Rows.Count);
            System.Data.DataRow dr = ds.Tables[0].NewRow();
            dr["name"] = "n"; dr["url"] = "http://a"; dr["interval"] = 5; dr["enabled"] = true; dr["allowredirect"] = false;
            ds.Tables[0].Rows.Add(dr);
            ds.WriteXml(file);
            urllist back = new urllist();
            back.ReadXml(file);
            // Comparing with an int shows that interval survives the XML round trip as an int, not
            // as a string.
            Assert.Equal(5, back.Tables[0].Rows[0]["interval"]);
            Assert.True(Utilities._readBooleanDR(back.Tables[0].Rows[0], "enabled"));
            Assert.False(Utilities._readBooleanDRNeg(back.Tables[0].Rows[0], "allowredirect"));
            // The Neg reader returns true for email, which was never set on the row.
            Assert.True(Utilities._readBooleanDRNeg(back.Tables[0].Rows[0], "email"));
        }

        [Fact]
        public void EncDecRoundTripsOnlyWithItsKey()
        {
            // Encrypting changes the text; decrypting needs the same key, and a different key
            // throws.
            string c = EncDec.encrypt("s3cret", "ENCRYPTION_KEY_PLACEHOLDER");
            Assert.NotEqual("s3cret", c);
            Assert.Equal("s3cret", EncDec.decrypt(c, "ENCRYPTION_KEY_PLACEHOLDER"));
            Assert.ThrowsAny<Exception>(() => EncDec.decrypt(c, "another key"));
        }

        [Fact]
        public void MaintenanceWindowPausesChecksOrOnlyNotifications()
        {
            MaintenanceWindow w = new MaintenanceWindow();
            w.Group = "Web";
            w.WindowStart = DateTime.Now.AddHours(-1);
            w.WindowEnd = DateTime.Now.AddHours(1);
            // Group matching ignores case; a new window already applies on every weekday, since no
            // day is set before these pass.
            Assert.True(w.DoesApply("web"));
            Assert.True(w.DoesApplyNotify("WEB"));
            Assert.False(w.DoesApply("Mail"));

            // CheckButNoNotif keeps checks running inside the window but still silences
            // notifications.
            w.CheckButNoNotif = true;
            Assert.False(w.DoesApply("Web"));
            Assert.True(w.DoesApplyNotify("Web"));

            w.CheckButNoNotif = false;
            // With every day cleared, the window no longer pauses checks, even though its time
            // range covers now.
            w.AppliesToMonday = w.AppliesToTuesday = w.AppliesToWednesday = w.AppliesToThursday =
                w.AppliesToFriday = w.AppliesToSaturday = w.AppliesToSunday = false;
            Assert.False(w.DoesApply("Web"));

            w = new MaintenanceWindow();
            w.Group = "Web";
            // A window that starts tomorrow silences nothing today.
            w.WindowStart = DateTime.Now.AddDays(1);
            w.WindowEnd = DateTime.Now.AddDays(2);
            Assert.False(w.DoesApplyNotify("Web"));
        }
    }
}
