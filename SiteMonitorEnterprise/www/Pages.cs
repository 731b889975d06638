/*
 * The web interface's ASP.NET pages, which read everything they show from the service's Status
 * endpoint. SitePage writes the shared page frame and navigation links and hands the body to each
 * subclass. StatusPage and ReportsPage fetch their lists through StatusService.Call, one round
 * trip per list. Every value written into a table cell, list item or log line is HTML-encoded.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.Web;
using System.Web.UI;
using SiteMonitorE.Common;

namespace SiteMonitorE.Web
{
    /// <summary>
    /// The service's Status endpoint, whose address is in Data/portconfig.xml beside www/.
    /// </summary>
    public static class StatusService
    {
        /// <summary>
        /// Reads the port file again on every call, so a changed port is picked up without
        /// restarting the site. Aborting the factory in finally also aborts the channel it created,
        /// whether call returns or throws. Because of that, call must finish using the channel
        /// before returning.
        /// </summary>
        public static T Call<T>(Func<ICStatus, T> call)
        {
            PortConf pc = PortConf.Load(Path.Combine(HttpRuntime.AppDomainAppPath, "..", "Data", PortConf.PortsFileName));
            // No security and the largest int message size, so a long status list, activity log or
            // report still arrives as one reply.
            ChannelFactory<ICStatus> factory = new ChannelFactory<ICStatus>(new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue },
                new EndpointAddress("http://" + pc.GetHost() + ":" + pc.RemotingPort + "/Status"));
            try
            {
                return call(factory.CreateChannel());
            }
            finally
            {
                factory.Abort();
            }
        }
    }

    public abstract class SitePage : Page
    {
        protected abstract void RenderBody(HtmlTextWriter w);

        protected override void Render(HtmlTextWriter w)
        {
            w.Write("<html><head><title>SiteMonitor Enterprise</title></head><body>");
            w.Write("<p><a href=\"./\">Status</a> | <a href=\"ListReports.aspx\">Reports</a></p>");
            RenderBody(w);
            w.Write("</body></html>");
        }

        /// <summary>
        /// Each value passes through Convert.ToString before encoding, so a null value gives an
        /// empty cell. The cell argument is th or td.
        /// </summary>
        protected static void Row(HtmlTextWriter w, string cell, params object[] values)
        {
            w.Write("<tr>");
            foreach (object v in values)
                w.Write("<" + cell + ">" + HttpUtility.HtmlEncode(Convert.ToString(v)) + "</" + cell + ">");
            w.Write("</tr>");
        }
    }

    /// <summary>The site root: each monitor's current status, then the activity log.</summary>
    public class StatusPage : SitePage
    {
        protected override void RenderBody(HtmlTextWriter w)
        {
            w.Write("<h1>Monitors</h1><table border=\"1\">");
            Row(w, "th", "Status", "Name", "URL", "Group", "Response", "Last Check", "Status Code");
            foreach (CurrentStatus cs in StatusService.Call(s => s.GetStatus()))
                Row(w, "td", cs.wcr, cs.FriendlyName, cs.URL, cs.Group, cs.Response.TotalMilliseconds + "ms", cs.LastCheck, cs.StatusCode);
            w.Write("</table><h1>Activity</h1><pre>");
            foreach (string line in StatusService.Call(s => s.GetActivityLog()))
                w.WriteLine(HttpUtility.HtmlEncode(line));
            w.Write("</pre>");
        }
    }

    /// <summary>The reports, and the lines of the one chosen with ?report=name.</summary>
    public class ReportsPage : SitePage
    {
        protected override void RenderBody(HtmlTextWriter w)
        {
            w.Write("<h1>Reports</h1><ul>");
            foreach (string name in StatusService.Call(s => s.GetReportsAvailable()))
                w.Write("<li><a href=\"ListReports.aspx?report=" + HttpUtility.UrlEncode(name) + "\">" + HttpUtility.HtmlEncode(name) + "</a></li>");
            w.Write("</ul>");
            // Without a report parameter, or with an empty one, only the list of reports is shown.
            // The link's UrlEncode is undone when QueryString reads the value.
            string report = Request.QueryString["report"];
            if (string.IsNullOrEmpty(report))
                return;
            w.Write("<h2>" + HttpUtility.HtmlEncode(report) + "</h2><table border=\"1\">");
            Row(w, "th", "#", "Time", "Result", "Taken (ms)", "Status Code", "Range");
            foreach (ReportLine rl in StatusService.Call(s => s.GetReportLines(report, 0, int.MaxValue)))
                Row(w, "td", rl.I, rl.DT, rl.Result, rl.TimeTaken, rl.StatusCode, rl.StatusCodeRange);
            w.Write("</table>");
        }
    }
}
