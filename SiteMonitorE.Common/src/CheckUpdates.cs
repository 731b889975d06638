/*
 * Asks a remote endpoint for the latest version number and compares it with a given version,
 * reporting newer, not newer, or unknown when the request fails.
 */
using System;
using System.Globalization;
using System.Linq;

namespace SiteMonitorE.Common
{
	public static class CheckUpdates
	{
		/// <summary>
		/// Built once when the class is first used; invariant culture keeps a decimal point in the
		/// version whatever the locale.
		/// </summary>
		public static string url_checkversion = f.ao(769295510)+ Utilities.Version.ToString(CultureInfo.InvariantCulture);
		public static string url_checkversionS = f.ao(769295573) + Utilities.Version.ToString(CultureInfo.InvariantCulture);
		public static string url_downloadurl = f.ao(769295640);

		public static bool? CheckUpdate(double Version, bool unlocked, out double newVersion)
		{
			return CheckUpdate(Version, url_checkversion, unlocked, out newVersion);
		}
		/// <summary>
		/// Returns true with newVersion set when the server value is larger (1.5 against a reply of
		/// "1.6" gives true and 1.6), false for an empty or unparsable reply (TryParse leaves 0),
		/// and null on any exception.
		/// </summary>
		public static bool? CheckUpdate(double Version, string url, bool unlocked, out double newVersion)
		{
			newVersion = 0;
			try
			{
				string GR = f.ao(769295707);
				if (unlocked) GR = f.ao(769295687);
				string cv = SiteCheck.getWebClient().DownloadString(url + GR);
				if (String.IsNullOrEmpty(cv)) return false;
				double cvV = 0;
				double.TryParse(cv, NumberStyles.Any, CultureInfo.InvariantCulture, out cvV);
				if (cvV <= 0) return false; // not found.. so no update
				if (cvV > Version)
				{
					newVersion = cvV;
					return true;
				}
				return false;
			}
			catch (Exception)
			{
				return null;
			}
		}

	}
}
