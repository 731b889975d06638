using System.Diagnostics;

namespace SiteMonitorE.Common
{
    public enum SaferLevel
    {
        FullyTrusted
    }

    public static class SafeProcess
    {
        /// <summary>
        /// Starts the program with its arguments; FullyTrusted, the only level, restricts nothing.
        /// </summary>
        public static Process CreateSaferProcess(string fileName, string arguments, SaferLevel level)
        {
            return Process.Start(fileName, arguments);
        }
    }
}
