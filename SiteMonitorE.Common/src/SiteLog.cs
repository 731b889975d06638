/*
 * Writes check results for monitored sites to log files in one static folder, as comma-separated
 * or tab-separated text depending on the csv flag. The constructors open a StreamWriter in
 * FolderPath and create the folder if it is missing. If opening fails with an IOException, Write
 * and Close do nothing. Callers must set FolderPath before creating any instance, and should
 * dispose the log to flush and release the file.
 */
using System;
using System.IO;

namespace SiteMonitorE.Common
{
    /// <summary>
    /// Site log stores logs for each website.
    /// </summary>
    public class SiteLog : IDisposable
    {
        /// <summary>
        /// Shared by every instance and by GetLogPath. It is read when a log is constructed, so
        /// changing it later does not move logs that are already open.
        /// </summary>
        public static string FolderPath;
        private bool csv;
        private string sitename;
        StreamWriter sw;

        /// <summary>
        /// Here the name is only lower-cased, not cleaned by FormatSiteLogName. The append flag
        /// chooses between adding to the file and replacing it.
        /// </summary>
        public SiteLog(string fname, bool append, bool csv)
        {
            this.csv = csv;
            if (!Directory.Exists(SiteLog.FolderPath))
                Directory.CreateDirectory(SiteLog.FolderPath);

            string f = Path.Combine(SiteLog.FolderPath, fname.ToLowerInvariant() + getExt());
            // Only IOException is caught. With sw left null, every Write call returns at once.
            try
            {
                sw = new StreamWriter(f, append);
            }
            catch (IOException)
            {
                sw = null;
            }
        }

        public SiteLog(string sitename, bool csv)
        {
            this.csv = csv;
            if (!Directory.Exists(SiteLog.FolderPath))
                Directory.CreateDirectory(SiteLog.FolderPath);

            sitename = FormatSiteLogName(sitename);
            string f = Path.Combine(SiteLog.FolderPath, sitename.ToLowerInvariant() + getExt());
            this.sitename = sitename;
            try
            {
                sw = new StreamWriter(f, true);
            }
            catch (IOException)
            {
                sw = null;
            }
        }

        /// <summary>
        /// returns a valid filename
        /// </summary>
        /// <param name="sitename"></param>
        /// <returns></returns>
        public static string FormatSiteLogName(string sitename)
        {
            foreach (char c in Path.GetInvalidPathChars())
            {
                sitename = sitename.Replace(c.ToString(), string.Empty);
            }
            sitename = sitename.Replace(':', '_');   //XP compiliance
            sitename = sitename.Replace('/', '_');
            sitename = sitename.Replace('\\', '_').Replace('?', '_').Replace('*', '_');
            return sitename;
        }

        /// <summary>
        /// Full path to log file, which exists or not.
        /// </summary>
        /// <param name="sitename"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public static string GetLogPath(string sitename, string ext)
        {
            // Does not call FormatSiteLogName, so the path matches the file opened by the
            // name-based constructor only when given an already cleaned name.
            return Path.Combine(SiteLog.FolderPath, sitename.ToLowerInvariant() + ext);
        }

        /// <summary>
        /// Returns either csv or log extension
        /// </summary>
        /// <returns></returns>
        private string getExt()
        {
            return ( csv ?  ".csv" : ".log");
        }

        /// <summary>
        /// Site name is given at constructor
        /// </summary>
        /// <param name="result"></param>
        /// <param name="milliseconds"></param>
        public void Write(WebCheckResult result, double milliseconds, int statusCode)
        {
            if (sw == null)
                return;

            // CSV
            string ms = milliseconds.ToString().Replace(',', '.');
            // Text lines quote the timestamp and separate the fields with tabs. CSV lines separate
            // timestamp, result, time and status code with commas.
            if (csv)
            {
                sw.WriteLine(String.Format("{0},{1},{2},{3}", DateTime.Now.ToString(Strings.DateFormat), result, ms, statusCode));
            }
            else
                sw.WriteLine(String.Format("'{0}'{1}{2}{1}{3}{1}{4}", DateTime.Now.ToString(Strings.DateFormat), "\t", result, ms, statusCode));

        }

        /// <summary>
        /// Site name, result, time taken in ms
        /// </summary>
        public void Write(string siteName, WebCheckResult result, double milliseconds, int statusCode)
        {
            if (sw == null)
                return;

            // A culture with a decimal comma would print 12,5 and add a column to the CSV row; the
            // replacement writes 12.5.
            string ms = milliseconds.ToString().Replace(',', '.');
            if (csv)
            {
                sw.WriteLine(String.Format("{0},{1},{2},{3},{4}", DateTime.Now.ToString(Strings.DateFormat), siteName, result, ms, statusCode));
            }
            else
                sw.WriteLine(String.Format("'{0}' '{1}'{2}{3}{2}{4}{2}{5}", DateTime.Now.ToString(Strings.DateFormat), siteName, "\t", result, ms, statusCode));
        }

        /// <summary>
        /// Closes site log
        /// </summary>
        public void Close()
        {
            if (sw == null)
                return;
            sw.Close();
        }

        /// <summary>
        /// Unlike Close, Dispose clears sw, so later Write calls return early instead of using a
        /// released writer.
        /// </summary>
        public void Dispose()
        {
            if (sw == null)
                return;
            sw.Dispose();
            sw = null;
        }
    }
}
