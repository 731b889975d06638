// Stand-in for the Cassini web server that the service starts for its web interface. It serves
// the ASP.NET pages of a folder at http://*:port/virtualPath through System.Web's ApplicationHost;
// Cassini.dll must sit in the folder's bin/ too.
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Web.Hosting;

namespace Cassini
{
    public class Server
    {
        private readonly int port;
        private readonly string virtualPath;
        private readonly string physicalPath;
        private Host host;

        public Server(int port, string virtualPath, string physicalPath)
        {
            this.port = port;
            this.virtualPath = virtualPath;
            this.physicalPath = Path.GetFullPath(physicalPath);
        }

        public void Start()
        {
            host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), virtualPath, physicalPath);
            host.Start(port, virtualPath, physicalPath);
        }

        public void Stop()
        {
            if (host != null)
                host.Stop();
            host = null;
        }
    }

    /// <summary>
    /// Lives in the pages' application domain: takes the requests from an HttpListener and hands
    /// each to HttpRuntime.
    /// </summary>
    public class Host : MarshalByRefObject
    {
        private HttpListener listener;

        public override object InitializeLifetimeService()
        {
            return null;
        }

        public void Start(int port, string virtualPath, string physicalPath)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + virtualPath.TrimEnd('/') + "/");
            listener.Start();
            HttpListener l = listener;
            new Thread(() =>
            {
                while (l.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = l.GetContext(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(_ => Process(ctx, virtualPath));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private static void Process(HttpListenerContext ctx, string virtualPath)
        {
            try
            {
                string page = ctx.Request.Url.AbsolutePath.Substring(Math.Min(virtualPath.Length, ctx.Request.Url.AbsolutePath.Length)).TrimStart('/');
                if (page.Length == 0)
                    page = "Default.aspx";
                HttpRuntime.ProcessRequest(new ListenerWorkerRequest(ctx, page));
            }
            catch
            {
                ctx.Response.StatusCode = 500;
                ctx.Response.Close();
            }
        }
    }

    class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext ctx;

        public ListenerWorkerRequest(HttpListenerContext ctx, string page)
            : base(page, ctx.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.ctx = ctx;
        }

        public override string GetHttpVerbName() { return ctx.Request.HttpMethod; }
        public override string GetKnownRequestHeader(int index) { return ctx.Request.Headers[GetKnownRequestHeaderName(index)]; }
        public override string GetUnknownRequestHeader(string name) { return ctx.Request.Headers[name]; }
        public override string GetRemoteAddress() { return ctx.Request.RemoteEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return ctx.Request.LocalEndPoint.Port; }
        public override void SendStatus(int statusCode, string statusDescription) { ctx.Response.StatusCode = statusCode; }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
                return;
            if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                ctx.Response.ContentType = value;
            else
                ctx.Response.Headers[name] = value;
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            ctx.Response.OutputStream.Write(data, 0, length);
        }

        public override void FlushResponse(bool finalFlush)
        {
            ctx.Response.OutputStream.Flush();
        }

        public override void EndOfRequest()
        {
            ctx.Response.Close();
        }
    }
}
