using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Threading;
using SiteMonitorE.Common;

namespace SiteMonitorE
{
    /// <summary>
    /// Mono's HTTP client posts its completions to the caller's SynchronizationContext: a call
    /// made on the window's UI thread then soon waits for a connection that only the waiting UI
    /// thread would free. The clients call the service without one.
    /// </summary>
    static class ServiceCall
    {
        public static T WithoutContext<T>(Func<T> call)
        {
            SynchronizationContext old = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return call();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }
    }
}

namespace SiteMonitorE.SiteMonitorEStatus
{
    [ServiceContract(ConfigurationName = "SiteMonitorEStatus.ICStatus", Name = "ICStatus")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface ICStatus
    {
        [OperationContract(Action = "http://tempuri.org/ICStatus/GetStatus", ReplyAction = "http://tempuri.org/ICStatus/GetStatusResponse")]
        CurrentStatus[] GetStatus();

        [OperationContract(Action = "http://tempuri.org/ICStatus/RemoveStatus", ReplyAction = "http://tempuri.org/ICStatus/RemoveStatusResponse")]
        bool RemoveStatus(string url);

        [OperationContract(Action = "http://tempuri.org/ICStatus/UpdateStatusName", ReplyAction = "http://tempuri.org/ICStatus/UpdateStatusNameResponse")]
        bool UpdateStatusName(string url, string newName);

        [OperationContract(Action = "http://tempuri.org/ICStatus/Test", ReplyAction = "http://tempuri.org/ICStatus/TestResponse")]
        bool Test();

        [OperationContract(Action = "http://tempuri.org/ICStatus/GetLastContent", ReplyAction = "http://tempuri.org/ICStatus/GetLastContentResponse")]
        string GetLastContent(string url);
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CStatusClient : ClientBase<ICStatus>, ICStatus
    {
        public CStatusClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public CurrentStatus[] GetStatus()
        {
            return ServiceCall.WithoutContext(() => Channel.GetStatus());
        }

        public bool RemoveStatus(string url)
        {
            return ServiceCall.WithoutContext(() => Channel.RemoveStatus(url));
        }

        public bool UpdateStatusName(string url, string newName)
        {
            return ServiceCall.WithoutContext(() => Channel.UpdateStatusName(url, newName));
        }

        public bool Test()
        {
            return ServiceCall.WithoutContext(() => Channel.Test());
        }

        public string GetLastContent(string url)
        {
            return ServiceCall.WithoutContext(() => Channel.GetLastContent(url));
        }
    }
}

namespace SiteMonitorE.SiteMonitorEConfig
{
    [ServiceContract(ConfigurationName = "SiteMonitorEConfig.ICConfig", Name = "ICConfig")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface ICConfig
    {
        [OperationContract(Action = "http://tempuri.org/ICConfig/GetGeneralConfig", ReplyAction = "http://tempuri.org/ICConfig/GetGeneralConfigResponse")]
        GeneralConfig GetGeneralConfig();

        [OperationContract(Action = "http://tempuri.org/ICConfig/SetGeneralConfig", ReplyAction = "http://tempuri.org/ICConfig/SetGeneralConfigResponse")]
        void SetGeneralConfig(GeneralConfig proxyConfig);

        [OperationContract(Action = "http://tempuri.org/ICConfig/SetAllConfig", ReplyAction = "http://tempuri.org/ICConfig/SetAllConfigResponse")]
        void SetAllConfig(GeneralConfig gc, ProxyConfig pc, EmailConfig ec, SMSConfig sc);

        [OperationContract(Action = "http://tempuri.org/ICConfig/TestConnection", ReplyAction = "http://tempuri.org/ICConfig/TestConnectionResponse")]
        bool TestConnection(string url, out string error);
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CConfigClient : ClientBase<ICConfig>
    {
        public CConfigClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }

        public GeneralConfig GetGeneralConfig()
        {
            return ServiceCall.WithoutContext(() => Channel.GetGeneralConfig());
        }

        public void SetGeneralConfig(GeneralConfig proxyConfig)
        {
            ServiceCall.WithoutContext(() => { Channel.SetGeneralConfig(proxyConfig); return true; });
        }

        public void SetAllConfig(GeneralConfig gc, ProxyConfig pc, EmailConfig ec, SMSConfig sc)
        {
            ServiceCall.WithoutContext(() => { Channel.SetAllConfig(gc, pc, ec, sc); return true; });
        }

        public bool TestConnection(out string error, string url)
        {
            string err = null;
            bool ok = ServiceCall.WithoutContext(() => Channel.TestConnection(url, out err));
            error = err;
            return ok;
        }
    }
}

namespace SiteMonitorE.SiteMonitorEURLDs
{
    [ServiceContract(ConfigurationName = "SiteMonitorEURLDs.ICUrlDS", Name = "ICUrlDS")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface ICUrlDS
    {
        [OperationContract(Action = "http://tempuri.org/ICUrlDS/Test", ReplyAction = "http://tempuri.org/ICUrlDS/TestResponse")]
        bool Test();
    }

    [DebuggerStepThrough]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class CUrlDSClient : ClientBase<ICUrlDS>
    {
        public CUrlDSClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
        {
        }
    }
}
