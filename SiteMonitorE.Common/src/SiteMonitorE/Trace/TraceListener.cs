/*
 * A trace listener that writes to a supplied stream or writer. When it is given only a path, or no
 * argument, it writes to a FileStreamWithBackup of 1024*1024*5 bytes (5 MB) opened for append. It
 * stamps each WriteLine with the time and the thread.
 */
using System.Diagnostics;
using System.IO;
using System;
using System.Threading;
using SiteMonitorE.Common;

namespace SiteMonitorE.Trace
{
    public class TraceListener : TextWriterTraceListener
    {        

        /// <summary>
        /// Without arguments the log goes to MonitorUrl_log.txt, a relative file name.
        /// </summary>
        public TraceListener()
            : base(new FileStreamWithBackup("MonitorUrl_log.txt", 1024 * 1024 * 5, 2, System.IO.FileMode.Append))
        {
        }

        public TraceListener(Stream stream)
            : base(stream)
        {
        }

        public TraceListener(string path)
            : base(new FileStreamWithBackup(path, 1024 * 1024 * 5, 2, System.IO.FileMode.Append))
        {
        }

        public TraceListener(TextWriter writer)
            : base(writer)
        {
        }

        public TraceListener(Stream stream, string name)
            : base(stream, name)
        {
        }

        public TraceListener(string path, string name)
            : base(new FileStreamWithBackup(path, 1024 * 1024 * 5, 2, System.IO.FileMode.Append), name)
        {
        }

        public TraceListener(TextWriter writer, string name)
            : base(writer, name)
        {
        }

        
        /// <summary>
        /// Only WriteLine is stamped: it writes the local time as yyyy-MM-dd HH:mm:ss and then the
        /// managed thread id in brackets, as in 'date time [7] message'. Plain Write calls pass
        /// through with no prefix.
        /// </summary>
        public override void WriteLine(string message)
        {
            base.Write(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            base.Write(" [");
            base.Write(Thread.CurrentThread.ManagedThreadId);
            base.Write("] ");
            base.WriteLine(message);
        }
    }
}
