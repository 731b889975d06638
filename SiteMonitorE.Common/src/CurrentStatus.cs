using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace SiteMonitorE.Common
{
	/// <summary>
	/// Stored state of one monitored resource. It is marked for both XmlSerializer (Load/Save) and
	/// data-contract serialization.
	/// </summary>
	[Serializable]
	[DataContractAttribute]
	public class CurrentStatus : ICurrentStatus
	{
		#region Public_Functions
		public const string FName = "currentstatus.xml";

		/// <summary>
		/// default constructor
		/// </summary>
		public CurrentStatus()
		{
		}
		#endregion

		#region Public_Properties
		/// <summary>
		/// OPTIONAL
		/// </summary>
		[DataMemberAttribute]
		public bool Check
		{
			get
			{
				return _Check;
			}
			set
			{
				_Check=value;
			}
		}

		/// <summary>
		/// Result of the WebCheck
		/// </summary>
		[DataMemberAttribute]
		public WebCheckResult wcr
		{
			get
			{
				return _wcr;
			}
			set
			{
				_wcr = value;
			}
		}

		/// <summary>
		/// OPTIONAL : Useful for grouping items together
		/// </summary>
		[DataMemberAttribute]
		public string Group
		{
			get
			{
				return _Group;
			}
			set
			{
				_Group=value;
			}
		}

		/// <summary>
		///  OPTIONAL : Useful for displaying a friendlier name in the UI
		/// </summary>
		[DataMemberAttribute]
		public string FriendlyName
		{
			get
			{
				return _FriendlyName;
			}
			set
			{
				_FriendlyName=value;
			}
		}

		/// <summary>
		/// the URL of the website
		/// </summary>
		[DataMemberAttribute]
		public string URL
		{
			get
			{
				return _URL;
			}
			set
			{
				_URL=value;
			}
		}

		/// <summary>
		/// Text to match against the response 
		/// </summary>
		[DataMemberAttribute]
		public string Match
		{
			get
			{
				return _Match;
			}
			set
			{
				_Match=value;
			}
		}

		/// <summary>
		/// What the statuscode value in the web response must match for it to be considered OK
		/// </summary>
		[DataMemberAttribute]
		public string StatusCodeMatch
		{
			get
			{
				return _StatusCodeMatch;
			}
			set
			{
				_StatusCodeMatch = value;
			}
		}

		/// <summary>
		/// If we should pay attention to this item
		/// </summary>
		[DataMemberAttribute]
		public bool Enabled
		{
			get
			{
				return _Enabled;
			}
			set
			{
				_Enabled=value;
			}
		}

		/// <summary>
		/// When the web check was last done
		/// </summary>
		[DataMemberAttribute]
		public DateTime LastCheck
		{
			get
			{
				return _LastCheck;
			}
			set
			{
				_LastCheck=value;
			}
		}

		/// <summary>
		/// the response time to load the page
		/// </summary>
		[DataMemberAttribute]
		public TimeSpan Response
		{
			get
			{
				return _Response;
			}
			set
			{
				_Response = value;
			}
		}

		[DataMemberAttribute]
		public int StatusCode
		{
			get
			{
				return _StatusCode;
			}
			set
			{
				_StatusCode=value;
			}
		}
		#endregion

		#region Private_Data
		/// <summary>
		/// Defaults for a new item: checked and enabled, result None, strings empty, LastCheck set
		/// to construction time. XmlSerializer builds items through the default constructor, so
		/// elements missing from the file keep these values.
		/// </summary>
		private TimeSpan _Response; // response time
		private int _StatusCode; // the websites status code
		private bool _Check = true; // determine if we should check this or not
		private WebCheckResult _wcr = WebCheckResult.None;
		private string _Group = String.Empty; // for grouping checks together during display
		private string _FriendlyName = String.Empty; // a friendly name to use during the display
		private string _URL = String.Empty; // media to check
		private string _Match = String.Empty;
		private string _StatusCodeMatch = String.Empty;
		private bool _Enabled = true;
		private DateTime _LastCheck = DateTime.Now;
		#endregion

		/// <summary>
		/// Reads the whole list from fname. On any exception, including a missing file or malformed
		/// XML, it returns a new empty list, so callers cannot tell "no file" from "unreadable
		/// file".
		/// </summary>
		public static List<CurrentStatus> Load(string fname)
		{
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(List<CurrentStatus>));
				
				StreamReader str = new StreamReader(fname);
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are refused and no resolver is set, so the file cannot pull in external
				// entities.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				settings.CloseInput = true;
				List<CurrentStatus> OUT;
				using (XmlReader xr = XmlReader.Create(str, settings))
				{
					OUT = (List<CurrentStatus>)xs.Deserialize(xr);
				}
				return OUT;
			}
			catch (System.IO.FileNotFoundException)
			{
				return new List<CurrentStatus>();
			}
			catch (Exception)
			{
				return new List<CurrentStatus>();
			}
		}

		/// <summary>
		/// Creates or overwrites fname with the full list. Any exception gives false instead of
		/// propagating.
		/// </summary>
		public static bool Save(string fname, List<CurrentStatus> p)
		{
			try
			{
				XmlSerializer xs = new XmlSerializer(typeof(List<CurrentStatus>));
				using (StreamWriter str = new StreamWriter(fname))
				{
					xs.Serialize(str, p);
				}
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

	}
}
