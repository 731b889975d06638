/*
 * Holds the settings for one web check: URL, text to match, proxy, optional credentials, custom
 * headers, accepted status codes, request body, content type, HTTP verb and redirect behaviour.
 * All values are fixed at construction and exposed through read-only properties. Proxy is never
 * null after construction, because a missing proxy is replaced with a default ProxySettings.
 */
using System.Web;
using System.ServiceModel;
using System.Xml.Serialization;
using Twilio;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using SiteMonitorE.Common;
using MessageBird;
using MessageBird.Models;
namespace SiteMonitorE.Common
{
	#region CheckParameters
	public class CheckParameters
	{
		private string _url;
		private string _match;
		private ProxySettings _proxy;
		private bool _credentials;
		private string _user;
		private string _pass;
		private string _customheaders;
		private string _statuscodes;
		private string _senddata;
		private string _contenttype;
		private string _verb;
		private bool _allowautoredirect;
		/// <summary>
		/// With this constructor alone, the string fields stay null and Credentials and
		/// AllowAutoRedirect are false. This differs from the longer constructor's defaults of "",
		/// "GET" and true.
		/// </summary>
		public CheckParameters(string url, string match, ProxySettings proxy)
		{
			this._url = url;
			this._match = match;
			this._proxy = proxy;
			if (this._proxy == null)
			{
				this._proxy = new ProxySettings();
			}
		}
		/// <summary>
		/// Chains to the three-argument constructor first, so the null-proxy default applies here
		/// too.
		/// </summary>
		public CheckParameters(string url, string match, ProxySettings proxy, bool credentials, string user, string pass, string customHeaders, string statusCodes, string senddata = "", string contentType = "", string verb = "GET", bool allowAutoRedirect = true) : this(url, match, proxy)
		{
			this._credentials = credentials;
			this._user = user;
			this._pass = pass;
			this._customheaders = customHeaders;
			this._statuscodes = statusCodes;
			this._senddata = senddata;
			this._verb = verb;
			this._contenttype = contentType;
			this._allowautoredirect = allowAutoRedirect;
		}
		public string URL
		{
			get
			{
				return this._url;
			}
		}
		public string Match
		{
			get
			{
				return this._match;
			}
		}
		public ProxySettings Proxy
		{
			get
			{
				return this._proxy;
			}
		}
		public string StatusCodes
		{
			get
			{
				return this._statuscodes;
			}
		}
		public bool Credentials
		{
			get
			{
				return this._credentials;
			}
		}
		public string User
		{
			get
			{
				return this._user;
			}
		}
		public string Password
		{
			get
			{
				return this._pass;
			}
		}
		public string CustomHeaders
		{
			get
			{
				return this._customheaders;
			}
		}
		public string SendData
		{
			get
			{
				return this._senddata;
			}
		}
		public string Verb
		{
			get
			{
				return this._verb;
			}
		}
		public string ContentType
		{
			get
			{
				return this._contenttype;
			}
		}
		public bool AllowAutoRedirect
		{
			get
			{
				return this._allowautoredirect;
			}
		}
	}
	#endregion
}
