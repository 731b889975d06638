<%@ Page Language="C#" Inherits="SiteMonitorE.Web.StatusPage" %>
