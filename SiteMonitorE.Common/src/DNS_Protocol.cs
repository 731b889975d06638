/*
 * Runs a DNS lookup check: a URL carrying the identifier is resolved, and the check succeeds when
 * any resolved address or alias equals the expected match text.
 */
using System;
using System.Diagnostics;
using System.Net;

namespace SiteMonitorE.Common
{
	public class DNS_Protocol : ProtocolCheck
	{
		public DNS_Protocol()
		{
			_identifier = new string[] { f.ao(769295731) };
		}

		public override WebCheckResult Check(CheckParameters checkParams, out ReturnParameters retParams)
		{
			// URLs without the identifier are not handled here and yield None.
			if (checkParams.URL.StartsWith(_identifier[0], StringComparison.InvariantCultureIgnoreCase))
			{
				string retHeaders = string.Empty;
				int statusCode = 0;

				// Everything after the first six characters is taken as the host name to resolve.
				string domain = checkParams.URL.Substring(6);

				// resolve name to address(es).
				try
				{
					DateTime startTime = DateTime.Now;
					IPHostEntry host = Dns.GetHostEntry(domain);
					// Only the lookup itself is timed; headers and status code stay empty and zero
					// for this check.
					TimeSpan responseTime = (DateTime.Now - startTime);

					foreach (IPAddress nextip in host.AddressList)
					{
						if (string.Equals(nextip.ToString(), checkParams.Match, StringComparison.InvariantCultureIgnoreCase))
						{
							retParams = new ReturnParameters(responseTime, retHeaders, statusCode);
							return WebCheckResult.OK;
						}

					}
					foreach (String alias in host.Aliases)
					{
						if (string.Equals(alias, checkParams.Match, StringComparison.InvariantCultureIgnoreCase))
						{
							retParams = new ReturnParameters(responseTime, retHeaders, statusCode);
							return WebCheckResult.OK;
						}
					}
					// no match found.
					retParams = new ReturnParameters(responseTime, string.Empty, 0);
					// An empty match means any lookup that completes without an exception counts
					// as OK.
					if (string.IsNullOrEmpty(checkParams.Match))
					{
						return WebCheckResult.OK;
					}
					return WebCheckResult.NoMatch;
				}
				catch (Exception ex)
				{
					Trace.WriteLine(f.ao(769295740) + ex.Message);
					// A failed lookup reports TimeSpan.MinValue as its time, and the exception
					// message goes to the trace.
					retParams = new ReturnParameters(TimeSpan.MinValue, string.Empty, 0);
					return WebCheckResult.Failed;
				}
			}
			else
			{
				retParams = new ReturnParameters(TimeSpan.MinValue, string.Empty, 0);
				return WebCheckResult.None;
			}

		}



	}
}
