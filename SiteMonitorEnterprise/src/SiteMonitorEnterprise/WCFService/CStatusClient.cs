using System.Diagnostics;
using System.Diagnostics.Contracts;
using System.ServiceModel;
using System.CodeDom.Compiler;
using SiteMonitorE.Common;

namespace SiteMonitorEnterprise.SiteMonitorEnterprise.WCFService
{
    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CStatusClient : ClientBase<ICStatus>, ICStatus
    {
        public CStatusClient()
        {
        }

        public CStatusClient(string endpointConfigurationName) :
            base(endpointConfigurationName)
        {
        }

        public CStatusClient(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public CStatusClient(string endpointConfigurationName, EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
        {
        }

        public CStatusClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        #region ICStatus Members

        public void AddStatus(CurrentStatus cs)
        {
            base.Channel.AddStatus(cs);
        }

        public CurrentStatus[] GetStatus()
        {
            return base.Channel.GetStatus();
        }

        public bool RemoveStatus(string url)
        {
            return Channel.RemoveStatus(url);
        }

        public string[] GetReportsAvailable()
        {
            return Channel.GetReportsAvailable();
        }

        public ReportLine[] GetReportLines(string name, int start, int end)
        {
            return Channel.GetReportLines(name, start, end);
        }

        public void SetLogsFolder(string path)
        {
            Channel.SetLogsFolder(path);
        }

        public void SetContent(string url, string c)
        {
            Channel.SetContent(url, c);
        }
       

        #endregion
    }
}
