/*
 * Runs the site monitoring as a Windows service. OnStart loads or creates the port settings under
 * Data, then opens two WCF hosts on the remoting port. It then starts the SitesWork worker and a
 * timer that drives its Tick, and finally starts a Cassini web server over the www folder. The
 * ports read once in OnStart feed every host and server built afterwards, including hosts rebuilt
 * after a fault. OnStop, OnPause and OnContinue rely on the timer and worker created in OnStart.
 */
using System;
using System.Configuration;
using System.ServiceModel.Description;
using System.Threading;
using System.ServiceProcess;
using System.ServiceModel;
using System.IO;
using System.Diagnostics;
using System.ComponentModel;
using SiteMonitorE.Common;
using SiteMonitorEnterprise.SiteMonitorEnterprise.WCFService;
using Cassini;

namespace SiteMonitorEnterprise
{
    public class SiteMonitorEnterpriseService : ServiceBase
    {
        const string sLog = "Application";
        internal const string webvirtualpath = "/SiteMonitor";
        /// <summary>
        /// This is the timer period in milliseconds: 30 * 1000 gives one Tick every 30 seconds.
        /// </summary>
        const int timeout = 30 * 1000;
        private System.ComponentModel.IContainer components = null;
        private Timer t;
        private SitesWork p;
        private ServiceHost host;
        private ServiceHost configHost;
        PortConf ports;

        Server cassini;
       /// <summary>
       /// It is volatile so that a read on another thread sees the write made in OnStop.
       /// </summary>
       internal volatile bool Stopped;

       protected override void Dispose(bool disposing)
       {
          if (disposing && (components != null))
          {
             components.Dispose();
          }
          base.Dispose(disposing);
       }

       private void InitializeComponent()
       {
          this.CanPauseAndContinue = true;
          this.CanShutdown = true;
          this.ServiceName = "Service1";
       }
        public SiteMonitorEnterpriseService()
        {
            InitializeComponent();
            // This overrides the name InitializeComponent just set, so it matches the name the
            // installer registers.
            this.ServiceName = "SiteMonitorEnterprise";
        }

        protected override void OnStart(string[] args)
        {
            // The source is bound to the Application log, and every WriteEntry below writes there.
            if (!EventLog.SourceExists(ServiceName))
                EventLog.CreateEventSource(ServiceName, sLog);
            EventLog.Source = ServiceName;
            string root = AppDomain.CurrentDomain.BaseDirectory;
            string datapath = Path.Combine(root, "Data");

            string pfile = Path.Combine(datapath, "portconfig.xml");
            Directory.CreateDirectory(datapath);

            try
            {
                // On first run, defaults are saved so later runs load a file. If a load or save
                // fails, defaults are used and nothing is written.
                if (File.Exists(pfile))
                    ports = PortConf.Load(pfile);
                else
                {
                    ports = new PortConf();
                    PortConf.Save(pfile, ports);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Failed to Read Ports Configuration " + ex.Message, EventLogEntryType.Error);
                this.ports = new PortConf();
            }

            // WCF failures are only logged, so the worker and web server still start without
            // remote endpoints.
            initWCF();
         
            p = new SitesWork(EventLog, ports, this);
            p.Start();
            p.PreInit();
            // The first Tick comes after one minute (60,000 ms), then one every 30 seconds.
            t = new Timer(p.Tick, null, 1000 * 60, timeout);
            try
            {
                string webroot = AppDomain.CurrentDomain.BaseDirectory;
                string web = Path.Combine(webroot, @"www");
                // A failure here leaves cassini null, which OnStop checks, while the rest of the
                // service keeps running.
                cassini = new Server(this.ports.WebPort, webvirtualpath, web);
                cassini.Start();
            }
            catch (System.Net.Sockets.SocketException soex)
            {
                EventLog.WriteEntry("Web Server Failed to Start - Port in Use? " + soex.Message, EventLogEntryType.Error);
                cassini = null;
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Web Server Failed to Start " + ex.Message, EventLogEntryType.Error);
                cassini = null;
            }
        }

        void initWCF()
        {
            try
            {
                // Old hosts are aborted so their addresses are free for the new ones. Errors are
                // swallowed so the rebuild still goes ahead.
                if(this.host != null)
                    this.host.Abort();
                if (this.configHost != null)
                    this.configHost.Abort();
             
            }
            catch
            {
                
            }
            try
            {
            
                this.host = new ServiceHost(typeof(CStatus),
                    new Uri("http://" + ports.GetHost() + ":" + ports.RemotingPort + "/"));
                ServiceMetadataBehavior smb = new ServiceMetadataBehavior();
                smb.HttpGetEnabled = true;
                host.Description.Behaviors.Add(smb);
                // Security is off and the size limits are raised to int.MaxValue so that large
                // status arrays and report lines fit. configHost reuses this binding.
                WSHttpBinding binding = new WSHttpBinding(SecurityMode.None) { MaxReceivedMessageSize = int.MaxValue };
                binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
                host.AddServiceEndpoint(typeof(SiteMonitorE.Common.ICStatus),
            binding, "http://" + ports.GetHost() + ":" + ports.RemotingPort + "/Status");

                // The relative address MEX resolves against the base address.
                host.AddServiceEndpoint(typeof(IMetadataExchange), new BasicHttpBinding(), "MEX");
               
                host.Open();
                // Once open, a faulted host rebuilds itself through initWCF, which builds a new
                // host rather than reopening this one; a host that fails to open is only logged.
                host.Faulted += new EventHandler(host_Faulted);

                CConfig config = new CConfig();
                config.Start(AppDomain.CurrentDomain.BaseDirectory);
                // Passing an instance makes configHost a singleton around this one CConfig,
                // published under /Config on the same port.
                this.configHost = new ServiceHost(config, new Uri("http://" + ports.GetHost() + ":" + ports.RemotingPort + "/Config"));
                configHost.AddServiceEndpoint(typeof(ICConfig), binding, "");
                configHost.Open();
                if (host.State != CommunicationState.Opened)
                {
                    EventLog.WriteEntry("Host State: " + host.State.ToString(), EventLogEntryType.Information);
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Failed to Create/Publish Service " + ex.Message, EventLogEntryType.Error);
            }
        }

        void host_Faulted(object sender, EventArgs e)
        {
            try
            {
               
                // This recreates both hosts, configHost included, because initWCF aborts and
                // rebuilds each one.
                initWCF();
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Failed to Create/Publish Service " + ex.Message, EventLogEntryType.Error);
            }
        }

        protected override void OnStop()
        {
            this.Stopped = true;
            // -1 is Timeout.Infinite for both due time and period, which disables the timer so no
            // new Tick starts while the worker stops.
            t.Change(-1, -1);
            p.Stop();
            try
            {
                if (host != null)
                    host.Close();
                if (configHost != null)
                    configHost.Close();
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Failed to Close Service " + ex.Message, EventLogEntryType.Error);
            }

            try
            {
                if(cassini != null)
                    cassini.Stop();
            }
            catch
            {
               
            }
        }
        protected override void OnPause()
        {
            base.OnPause();
            // Pausing only halts the timer; the worker, hosts and web server keep running.
            t.Change(-1, -1);
        }
        protected override void OnContinue()
        {
            base.OnContinue();
            // The first Tick comes after 10 ms rather than the one-minute delay used in OnStart.
            t.Change(10,timeout);
        }

       
    }
}
