/*
 * Writes timestamped, level-tagged lines to a log file in a given directory, flushing each line
 * and echoing it to Trace. The constructor first moves a file over 5242880 bytes (5 × 1024 × 1024)
 * aside, then opens the file through FileStreamWithBackup, which also rotates the file during
 * writes. After Close or Dispose, or a failed open, writes are ignored.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
namespace SiteMonitorE.Common
{
	public class ActivityLog : IDisposable
	{
		public const string FName = "sme_activity.log";
		private string _LogPath;
		private StreamWriter sw;
		public ActivityLog(string path)
		{
			this._LogPath = path;
			string fname = Path.Combine(path, "sme_activity.log");
			try
			{
				// The backup is the same full path with ".1" added, e.g. "logs\sme_activity.log"
				// becomes "logs\sme_activity.log.1".
				if (File.Exists(fname) && new FileInfo(fname).Length > 5242880L)
				{
					string b = fname.Replace("sme_activity.log", "sme_activity.log.1");
					if (File.Exists(b))
					{
						File.Delete(b);
					}
					File.Move(fname, b);
				}
			}
			catch (IOException)
			{
			}
			try
			{
				this.InitializeWrite(fname);
			}
			catch (IOException)
			{
				// Retry once after 500 ms. If that also fails, sw stays null and every WriteEntry
				// is silently dropped.
				Thread.Sleep(500);
				try
				{
					this.InitializeWrite(fname);
				}
				catch (IOException)
				{
				}
			}
		}
		private void InitializeWrite(string fname)
		{
			// Allows at most two backups and lets other processes read the log while it is open.
			FileStream fileStream = new FileStreamWithBackup(fname, 5242880L, 2, FileMode.Append, FileShare.Read, 1024);
			fileStream.Seek(0L, SeekOrigin.End);
			this.sw = new StreamWriter(fileStream);
		}
		public void WriteEntry(string msg)
		{
			this.WriteEntry(msg, ActivityLogType.INFO);
		}
		public void WriteEntry(string msg, ActivityLogType alt)
		{
			// sw is null when opening failed or after Close/Dispose.
			if (this.sw == null)
			{
				return;
			}
			string text = null;
			switch (alt)
			{
			case ActivityLogType.INFO:
				text = "INFO: ";
				break;
			case ActivityLogType.ERROR:
				text = "ERROR: ";
				break;
			case ActivityLogType.WARNING:
				text = "WARNING: ";
				break;
			}
			this.sw.WriteLine("[{0}] {1}: {2}", DateTime.Now.ToString("u"), text, msg);
			// Each entry is flushed at once, so lines reach disk even if the log is never closed.
			this.sw.Flush();
			Trace.WriteLine(text + msg);
		}
		public void Close()
		{
			if (this.sw != null)
			{
				this.sw.Close();
				this.sw.Dispose();
			}
			this.sw = null;
		}
		public void Dispose()
		{
			if (this.sw != null)
			{
				this.sw.Dispose();
				this.sw = null;
			}
		}
	}
}
