/*
 * Holds the mail sender, recipient, SMTP server, credentials, port and SSL flag as a serializable
 * property bag; all seven properties carry DataMember, so data-contract serialization writes each
 * of them.
 */
using System;
using System.Runtime.Serialization;

namespace SiteMonitorE.Common
{
	[DataContract()]
	[Serializable()]
	public class EmailConfig
	{
		public EmailConfig()
		{
		}

		[DataMember] 
		public string EmailAddrFrom { get; set; }
		[DataMember]
		public string EmailAddrTo { get; set; }
		[DataMember]
		public string SmtpServer { get; set; }
		[DataMember]
		public string Emailuser { get; set; }
		[DataMember]
		public string Emailpass { get; set; }
		[DataMember]
		public int Emailporto { get; set; }
		[DataMember]
		public bool Emailssl { get; set; }
	}
}
