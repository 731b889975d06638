using System;
using System.Windows.Forms;

namespace SiteMonitorE
{
    static class Program
    {
        /// <summary>
        /// Started with the desktop session (-startup): the window starts minimized.
        /// </summary>
        public static bool Startup = false;

        /// <summary>
        /// First run after an install (-firsttime): the prerequisites are checked.
        /// </summary>
        public static bool FirstTime = false;

        [STAThread]
        static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                switch (arg.TrimStart('-', '/').ToLowerInvariant())
                {
                    case "startup":
                        Startup = true;
                        break;
                    case "firsttime":
                        FirstTime = true;
                        break;
                }
            }
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainWindow());
        }
    }
}
