<%@ Page Language="C#" Inherits="SiteMonitorE.Web.ReportsPage" %>
