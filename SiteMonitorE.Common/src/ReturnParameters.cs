/*
 * Carries the outcome of one protocol check back to the caller: elapsed time, response content,
 * status code and IP. These are exposed as read-only properties and changed only through the Set
 * methods.
 */
using System;
using System.Linq;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Return from check
    /// </summary>
    public class ReturnParameters
    {
        private TimeSpan ts;
        private string content;
        private int statusCode;
        private string ip;

        public ReturnParameters()
        {
           content= string.Empty;
            // TimeTaken stays TimeSpan.MinValue until SetTimeTaken is called, so it must be
            // checked before being used as a real duration.
            ts = TimeSpan.MinValue;
            statusCode = 0;
            ip = string.Empty;
        }

        /// <summary>
        /// This constructor leaves ip null rather than empty, so IP can return null until SetIP is
        /// called.
        /// </summary>
        public ReturnParameters(TimeSpan ts, string content, int sc)
        {
            this.ts = ts;
            this.content = content;
            this.statusCode = sc;
        }

        public TimeSpan TimeTaken
        {
            get
            {
                return ts;
            }
        }

        public string Content
        {
            get
            {
                return content;
            }
        }

        public int StatusCode
        {
            get
            {
                return statusCode;
            }
        }

        public string IP
        {
            get
            {
                return ip;
            }
        }


        /// <summary>
        /// Sets status code
        /// </summary>
        /// <param name="status"></param>
        public void SetStatusCode(int status)
        {
            statusCode = status;
        }

        /// <summary>
        /// Sets timetaken
        /// </summary>
        /// <param name="t"></param>
        public void SetTimeTaken(TimeSpan t)
        {
            ts = t;
        }

        public void SetContent(string c)
        {
            content = c;
        }

        /// <summary>
        /// set IP value
        /// </summary>
        /// <param name="ip"></param>
        public void SetIP(string ip)
        {
            this.ip = ip;
        }


    }
}
