using System;
using System.Runtime.Serialization;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// This class represents a line in the Report window.
    /// Site name,Last hit,Result, taken ms, IP...
    /// </summary>
    [Serializable]
    [DataContract]
    public class ReportLine
    {
        /// <summary>
        /// Serialized only through the [DataMember] properties, so the contract names are the
        /// property names, not these field names.
        /// </summary>
        private string result;
        private DateTime dt;
        private double timetaken;
        private int statusCode;
        private long i;

        public ReportLine()
        {
            result = String.Empty;
            // Local time at the moment the line is created.
            dt = DateTime.Now;
        }

        public ReportLine(DateTime d, string r, double tt, int sc, long i)
        {
            dt = d;
            result = r;
            timetaken = tt;
            statusCode = sc;
            this.i = i;
        }

        /// <summary>
        /// site index in the context
        /// </summary>
        [DataMember]
        public long I
        {
            get { return i; }
            set { i = value; }
        }

        /// <summary>
        /// Date time
        /// </summary>
        [DataMember]
        public DateTime DT
        {
            get { return dt; }
            set { dt = value; }
        }

        /// <summary>
        /// OK / ERROR
        /// </summary>
        [DataMember]
        public string Result
        {
            get { return result; }
            set { result = value; }
        }

        /// <summary>
        /// Time taken in ms
        /// </summary>
        [DataMember]
        public double TimeTaken
        {
            get { return timetaken; }
            set { timetaken = value; }
        }

        /// <summary>
        /// Status code for the last test. Default is 0
        /// </summary>
        [DataMember]
        public int StatusCode
        {
            get { return statusCode; }
            set { statusCode = value; }
        }

        /// <summary>
        /// 1xx
        /// 2xx
        /// 3xx
        /// 4xx
        /// 5xx
        /// None
        /// </summary>
        [DataMember]
        public string StatusCodeRange
        {
            get
            {
                // Example: 404 gives "4xx". Values 0 to 99, negative values, and 600 or above all
                // give "None".
                if (statusCode >= 0 && statusCode <= 99)
                    return "None";
                else if (statusCode >= 100 && statusCode <= 199)
                    return "1xx";
                else if (statusCode >= 200 && statusCode <= 299)
                    return "2xx";
                else if (statusCode >= 300 && statusCode <= 399)
                    return "3xx";
                else if (statusCode >= 400 && statusCode <= 499)
                    return "4xx";
                else if (statusCode >= 500 && statusCode <= 599)
                    return "5xx";
                else return "None";
            }
            // The empty setter lets the data contract serializer accept this member. Any incoming
            // value is discarded, because the range is always computed from StatusCode.
            set { }
        }
    }

}
