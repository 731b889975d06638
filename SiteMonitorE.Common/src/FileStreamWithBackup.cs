[assembly : System.Security.SecurityTransparent]
[assembly : System.Security.SecurityRules(System.Security.SecurityRuleSet.Level1)]
[assembly : System.Reflection.AssemblyVersion("4.0.0.1")]
[assembly : System.Reflection.AssemblyConfiguration("")]
[assembly : System.Reflection.AssemblyDescription("")]
[assembly : System.Reflection.AssemblyTitle("SiteMonitorE.Common")]
[assembly : System.Reflection.AssemblyProduct("SiteMonitorE.Common")]
[assembly : System.Reflection.AssemblyCopyright("Copyright  2012")]
[assembly : System.Reflection.AssemblyFileVersion("4.0.0.1")]

namespace SiteMonitorE.Common
{
	using System.IO;

	/// <summary>
	/// A FileStream that never grows past maxLength: when a write would pass it, the content so far
	/// goes to path.1 (older backups move up to path.2 ... path.maxBackups, the oldest dropped) and
	/// the file starts again empty.
	/// </summary>
	public class FileStreamWithBackup : FileStream
	{
		private readonly long maxLength;
		private readonly int maxBackups;
		private readonly string path;

		public FileStreamWithBackup(string path, long maxLength, int maxBackups, FileMode mode)
			: this(path, maxLength, maxBackups, mode, FileShare.Read, 4096)
		{
		}

		// Append is opened as OpenOrCreate at the end, so the stream may later be cut back to empty.
		public FileStreamWithBackup(string path, long maxLength, int maxBackups, FileMode mode, FileShare share, int bufferSize)
			: base(path, mode == FileMode.Append ? FileMode.OpenOrCreate : mode, FileAccess.Write, share | FileShare.Read, bufferSize)
		{
			this.path = Path.GetFullPath(path);
			this.maxLength = maxLength;
			this.maxBackups = maxBackups;
			if (mode == FileMode.Append)
				Seek(0, SeekOrigin.End);
		}

		public override void Write(byte[] array, int offset, int count)
		{
			if (Position > 0 && Position + count > maxLength)
				Backup();
			base.Write(array, offset, count);
		}

		private void Backup()
		{
			Flush();
			if (maxBackups > 0)
			{
				string oldest = path + "." + maxBackups;
				if (File.Exists(oldest))
					File.Delete(oldest);
				for (int i = maxBackups - 1; i >= 1; i--)
				{
					if (File.Exists(path + "." + i))
						File.Move(path + "." + i, path + "." + (i + 1));
				}
				using (FileStream current = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
				using (FileStream backup = File.Create(path + ".1"))
				{
					current.CopyTo(backup);
				}
			}
			SetLength(0);
			Seek(0, SeekOrigin.Begin);
		}
	}
}
