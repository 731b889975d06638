/*
 * Declares the WCF service contracts for the URL list, the check statuses and reports, and the
 * configuration, plus the status shape and the enums they share. ICUrlDS, ICStatus and ICConfig
 * each extend ICBase, which supplies the Name, WCFContract, Start and Stop members, and each adds
 * its own operations. Each of the three also has its own Test operation.
 */
using System;
using System.ServiceModel;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Status record for one monitored URL: the check outcome in wcr, the LastCheck time and the
    /// Response span, kept next to the URL's own settings such as Match, StatusCodeMatch and
    /// Enabled.
    /// </summary>
    public interface ICurrentStatus
    {        
        bool Check { get; set; }
        WebCheckResult wcr { get; set; }
        string Group { get; set; }
        string FriendlyName { get; set; }
        string URL { get; set; }
        string Match { get; set; }
        string StatusCodeMatch { get; set; }
        bool Enabled { get; set; }
        DateTime LastCheck { get; set; }
        TimeSpan Response { get; set; }      
    }

    /// <summary>
    /// VANILLA and AUTHENTICATED are aliases with the same values as SMTP (0) and SMTPCred (1).
    /// Comparisons and switches therefore treat each pair as one value, and a switch cannot have a
    /// case for both names of a pair.
    /// </summary>
    public enum EmailPorto
    {
        SMTP = 0,
        SMTPCred = 1,
        GMAIL = 2,
        VANILLA = SMTP,
        AUTHENTICATED = SMTPCred
    }

    /// <summary>
    /// The Pascal-case names are aliases that share the values of the upper-case ones, so parsing
    /// either spelling gives the same value.
    /// </summary>
    public enum ActivityLogType
    {
        INFO,
        ERROR,
        WARNING,
        Information = INFO,
        Error = ERROR,
        Warning = WARNING
    }

    

    /// <summary>
    /// None of these members carries OperationContract, so WCF exposes none of them as service
    /// operations even though the interface is marked as a contract.
    /// </summary>
    [ServiceContract]
    public interface ICBase
    {
        string Name { get; }

        Type WCFContract { get; }

        bool Start(string rootDir);

        bool Stop();
    }
   
    /// <summary>
    /// Contract inheritance brings ICBase into this contract. ICBase adds no operations, so the
    /// service surface is only the operations declared below.
    /// </summary>
    [ServiceContract]
    public interface ICUrlDS : ICBase
    {
        [OperationContract]
        bool AddUpdateURL(MonitorURL m_url);

        [OperationContract]
        bool RemoveURL(string id);

        [OperationContract]
        MonitorURL[] GetAllURLs();

        [OperationContract]
        MonitorURL GetMonitorURL(string url);

        [OperationContract]
        MonitorURL GetMonitorID(string id);

        [OperationContract]
        string[] GetAllGroups();


        [OperationContract]
        bool EnableDisable(string id, bool enable);

        [OperationContract]
        bool Test();
    }

    [ServiceContract]
    public interface ICStatus : ICBase
    {
        [OperationContract]
        void AddStatus(CurrentStatus cs);   

        [OperationContract]
        CurrentStatus[] GetStatus();

        [OperationContract]
        CurrentStatus[] GetLastOKStatus();

        /// <summary>
        /// Statuses are keyed by their url string here, while ICUrlDS.RemoveURL takes an id.
        /// </summary>
        [OperationContract]
        bool RemoveStatus(string url);

        [OperationContract]
        bool UpdateStatusName(string url, string newName);

        [OperationContract]
        string[] GetReportsAvailable();

        [OperationContract]
        ReportLine[] GetReportLines(string name,int start, int end);

        [OperationContract]
        void SetLogsFolder(string path);

        [OperationContract]
        string[] GetActivityLog();

        [OperationContract]
        bool Test();

        [OperationContract]
        void SetContent(string url, string c);

        [OperationContract]
        string GetLastContent(string url);
    }

    [ServiceContract]
    public interface ICConfig : ICBase
    {
        [OperationContract]
        void SetSMSConfig(SMSConfig smsConfig);

        [OperationContract]
        SMSConfig GetSMSConfig();

        [OperationContract]
        void SetProxyConfig(ProxyConfig proxyConfig);

        [OperationContract]
        ProxyConfig GetProxyConfig();

        [OperationContract]
        void SetEmailConfig(EmailConfig proxyConfig);

        [OperationContract]
        EmailConfig GetEmailConfig();

        [OperationContract]
        void SetGeneralConfig(GeneralConfig proxyConfig);

        [OperationContract]
        GeneralConfig GetGeneralConfig();
       

        /// <summary>
        /// Carries all four configuration sections in a single call instead of one call per
        /// section.
        /// </summary>
        [OperationContract]
        void SetAllConfig(GeneralConfig gc, ProxyConfig pc, EmailConfig ec, SMSConfig sc);


        [OperationContract]
        bool Test();

        #region testing

        /// <summary>
        /// WCF returns the out error to the caller in the reply message, alongside the bool result.
        /// </summary>
        [OperationContract]
        bool TestConnection(string url, out string error);

        [OperationContract]
        bool SendTestEmail(EmailPorto emailporto, EmailConfig ec, out string error);
        #endregion

        #region Maintenances
        [OperationContract]
        bool AddMaintenanceWindow(MaintenanceConfig mc);

        [OperationContract]
        MaintenanceConfig[] GetMaintenanceConfig();

        [OperationContract]
        MaintenanceConfig GetMaintenanceWindow(string id);

        [OperationContract]
        bool DeleteMaintenanceConfig(string ID);

        [OperationContract]
        bool UpdateMaintenanceConfig(MaintenanceConfig mc);
        #endregion
    }
}
