/*
 * Chooses a protocol checker for a URL by prefix and runs it. Each ProtocolCheck subclass lists
 * the URL prefixes it handles in _identifier. ProtocolGateway keeps one shared instance of each of
 * five checkers and hands the URL to the first whose prefix matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// All protocol checks inherit/implement from this class
    /// </summary>
    public abstract class ProtocolCheck
    {
        // URL prefixes handled by this check
        protected string[] _identifier;

        public abstract WebCheckResult Check(CheckParameters checkParams, out ReturnParameters retParams);
        public ProtocolCheck()
        {

        }

        public string[] Identifier
        {
            get
            {
                return _identifier;
            }
        }

        /// <summary>
        /// Subclasses must fill _identifier before this runs, because the loop reads it without a
        /// null check. The match is a case-insensitive prefix test, so an identifier "abc:" accepts
        /// "ABC:host".
        /// </summary>
        public bool CanProcess(string url)
        {
            if (url == null)
                return false;
            foreach (string s in this._identifier)
            {
                if (url.StartsWith(s, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

    }

    /// <summary>
    /// Returns right check engine based on URL
    /// </summary>
    public static class ProtocolGateway
    {
        static List<ProtocolCheck> checks;
        static ProtocolGateway()
        {
            checks = new List<ProtocolCheck>();
            checks.Add(new HTTP_Protocol());
            checks.Add(new DNS_Protocol());
            checks.Add(new TCP_Protocol());
            checks.Add(new TCPPort_Protocol());
            checks.Add(new SMTP_Protocol());
        }

        public static WebCheckResult DoCheck(CheckParameters checkParams, out ReturnParameters retParams)
        {
            ProtocolCheck protocol = null;
            // List order decides the winner when several prefixes match. A checker placed earlier
            // with a shorter overlapping prefix would take URLs meant for a later one.
            foreach (ProtocolCheck c in checks)
                if (c.CanProcess(checkParams.URL))
                {
                    protocol = c;
                    break;
                }

            // When nothing matches, including for a null URL, the result is None with a default
            // ReturnParameters whose TimeTaken is TimeSpan.MinValue.
            if (protocol == null)
            {
                retParams = new ReturnParameters();
                return WebCheckResult.None;
            }

            return protocol.Check(checkParams, out retParams);
        }
    }
}
