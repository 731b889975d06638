/*
 * Starts short-lived servers on the loopback address for the tests. There is an HTTP listener that
 * hands each request to a callback, TCP servers that either greet a client and record one line or
 * speak a minimal SMTP dialogue, and a WCF host that exposes a status object. Each server runs its
 * accept loop on a background thread and returns the listener for the caller to close or stop;
 * closing makes the blocking accept throw, which ends the loop. FreePort and TempDir supply unused
 * ports and unique folders so tests do not collide.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

// The tests share static timeouts and the program's Data folder: they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SiteMonitorE.Tests
{
    /// <summary>Servers on 127.0.0.1 that the tests start and stop.</summary>
    static class LocalServers
    {
        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped at once, so the
            // number can be bound by the caller or used as an address where nothing listens.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>An HTTP server answering each request through handle; returns its base URL.</summary>
        public static string Http(Action<HttpListenerContext> handle, out HttpListener listener)
        {
            int port = FreePort();
            string prefix = "http://127.0.0.1:" + port + "/";
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // An out parameter cannot be captured by a lambda, so the loop uses this local copy.
            HttpListener l = listener;
            new Thread(() =>
            {
                while (l.IsListening)
                {
                    try
                    {
                        // GetContext throws once the listener is closed, and the catch below then
                        // ends this thread.
                        HttpListenerContext ctx = l.GetContext();
                        // Requests run on the thread pool, so a slow handler such as the sleeping
                        // one in the timeout test does not block the next request; closing the
                        // response sends it, and handler errors are dropped.
                        ThreadPool.QueueUserWorkItem(_ => { try { handle(ctx); ctx.Response.Close(); } catch { } });
                    }
                    catch { return; }
                }
            }) { IsBackground = true }.Start();
            return prefix;
        }

        public static void Reply(HttpListenerContext ctx, int status, string body)
        {
            // The status must be set before the first write, because writing sends the headers.
            ctx.Response.StatusCode = status;
            byte[] b = Encoding.UTF8.GetBytes(body);
            ctx.Response.OutputStream.Write(b, 0, b.Length);
        }

        /// <summary>A TCP server on 127.0.0.1 that hands each connection, on its own thread, to
        /// handle, and closes it after.</summary>
        static TcpListener Serve(Action<TcpClient> handle)
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient c;
                    // Stopping the listener makes AcceptTcpClient throw, which ends the loop.
                    try { c = l.AcceptTcpClient(); } catch { return; }
                    new Thread(() =>
                    {
                        try
                        {
                            using (c)
                                handle(c);
                        }
                        catch { }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
            return l;
        }

        /// <summary>A TCP server that greets every connection with greeting and records the
        /// first line it is sent into received.</summary>
        public static TcpListener Tcp(string greeting, StringBuilder received)
        {
            return Serve(c =>
            {
                NetworkStream s = c.GetStream();
                byte[] g = Encoding.ASCII.GetBytes(greeting);
                s.Write(g, 0, g.Length);
                // The read waits at most 2 seconds for the client's first line.
                s.ReadTimeout = 2000;
                string line = new StreamReader(s).ReadLine();
                if (received != null) lock (received) received.AppendLine(line);
                // Holds the connection open for 200 ms before Serve disposes the client.
                Thread.Sleep(200);
            });
        }

        /// <summary>An SMTP server that keeps each message's text in messages.</summary>
        public static TcpListener Smtp(System.Collections.Generic.List<string> messages)
        {
            return Serve(c =>
            {
                StreamReader r = new StreamReader(c.GetStream());
                StreamWriter w = new StreamWriter(c.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                w.WriteLine("220 test ESMTP");
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    // Only the first four characters, upper-cased, choose the reply; shorter lines
                    // are compared whole and get 250 ok.
                    string cmd = line.Length >= 4 ? line.Substring(0, 4).ToUpperInvariant() : line;
                    if (cmd == "DATA")
                    {
                        w.WriteLine("354 go on");
                        StringBuilder m = new StringBuilder();
                        // Message lines are gathered up to the lone dot that ends DATA; the dot
                        // itself is not stored.
                        while ((line = r.ReadLine()) != null && line != ".")
                            m.AppendLine(line);
                        lock (messages) messages.Add(m.ToString());
                        w.WriteLine("250 queued");
                    }
                    else if (cmd == "QUIT")
                    {
                        w.WriteLine("221 bye");
                        return;
                    }
                    else
                        w.WriteLine("250 ok");
                }
            });
        }

        /// <summary>The service's Status endpoint for status, at http://127.0.0.1:port/Status.</summary>
        public static System.ServiceModel.ServiceHost StatusHost(object status, int port)
        {
            // The status object is the single service instance, so every call reaches the object
            // the test holds.
            System.ServiceModel.ServiceHost host = new System.ServiceModel.ServiceHost(status, new Uri("http://127.0.0.1:" + port + "/"));
            // The binding has no security, and the endpoint address is relative, which puts it at
            // /Status under the base URI.
            host.AddServiceEndpoint(typeof(SiteMonitorE.Common.ICStatus), new System.ServiceModel.WSHttpBinding(System.ServiceModel.SecurityMode.None), "Status");
            host.Open();
            return host;
        }

        public static int Port(TcpListener l)
        {
            return ((IPEndPoint)l.LocalEndpoint).Port;
        }

        public static string TempDir()
        {
            // The N format gives 32 hex digits with no hyphens, so each call gets a new, unique
            // folder.
            string d = Path.Combine(Path.GetTempPath(), "smetest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }
    }
}
