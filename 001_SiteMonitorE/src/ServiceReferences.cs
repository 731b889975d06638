using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using SiteMonitorE.Common;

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
            return Channel.GetStatus();
        }

        public bool RemoveStatus(string url)
        {
            return Channel.RemoveStatus(url);
        }

        public bool UpdateStatusName(string url, string newName)
        {
            return Channel.UpdateStatusName(url, newName);
        }

        public bool Test()
        {
            return Channel.Test();
        }

        public string GetLastContent(string url)
        {
            return Channel.GetLastContent(url);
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
            return Channel.GetGeneralConfig();
        }

        public void SetGeneralConfig(GeneralConfig proxyConfig)
        {
            Channel.SetGeneralConfig(proxyConfig);
        }

        public void SetAllConfig(GeneralConfig gc, ProxyConfig pc, EmailConfig ec, SMSConfig sc)
        {
            Channel.SetAllConfig(gc, pc, ec, sc);
        }

        public bool TestConnection(out string error, string url)
        {
            return Channel.TestConnection(url, out error);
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
