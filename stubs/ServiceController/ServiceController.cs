// Stand-in for System.ServiceProcess.ServiceController, whose Status, Start and the rest throw
// NotImplementedException under Mono, where there is no Windows service manager. It runs the
// service ServiceName.exe beside this program through mono-service, whose lock file
// ServiceName.lock beside it holds the pid, and pauses, continues and stops it with SIGUSR1,
// SIGUSR2 and SIGTERM. Without the service's program it throws InvalidOperationException.
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace System.ServiceProcess
{
    public class ServiceController : Component
    {
        public string ServiceName { get; set; }

        private string Folder { get { return AppDomain.CurrentDomain.BaseDirectory; } }

        private string LockFile { get { return Path.Combine(Folder, ServiceName + ".lock"); } }

        // signals leave no trace in the service: a pause is remembered beside the lock file
        private string PausedFile { get { return Path.Combine(Folder, ServiceName + ".paused"); } }

        public ServiceControllerStatus Status
        {
            get
            {
                if (Pid() == 0)
                    return ServiceControllerStatus.Stopped;
                return File.Exists(PausedFile) ? ServiceControllerStatus.Paused : ServiceControllerStatus.Running;
            }
        }

        /// <summary>
        /// The running service's pid, or 0.
        /// </summary>
        private int Pid()
        {
            if (!File.Exists(Path.Combine(Folder, ServiceName + ".exe")))
                throw new InvalidOperationException("Service " + ServiceName + " was not found on computer '.'.");
            int pid;
            try
            {
                if (!int.TryParse(File.ReadAllText(LockFile).Trim(), out pid))
                    return 0;
            }
            catch (IOException)
            {
                return 0;
            }
            return Directory.Exists("/proc/" + pid) ? pid : 0;
        }

        public void Start()
        {
            if (Pid() != 0)
                throw new InvalidOperationException("Service " + ServiceName + " is already running.");
            File.Delete(PausedFile);
            Process.Start("mono-service", "-l:\"" + LockFile + "\" -d:\"" + Folder + "\" \"" + ServiceName + ".exe\"").WaitForExit();
            for (int i = 0; i < 50 && Pid() == 0; i++)
                Thread.Sleep(100);
        }

        public void Pause()
        {
            Signal("USR1");
            File.WriteAllText(PausedFile, string.Empty);
        }

        public void Continue()
        {
            Signal("USR2");
            File.Delete(PausedFile);
        }

        public void Stop()
        {
            Signal("TERM");
            for (int i = 0; i < 100 && Pid() != 0; i++)
                Thread.Sleep(100);
            File.Delete(PausedFile);
        }

        public void Refresh()
        {
        }

        private void Signal(string signal)
        {
            int pid = Pid();
            if (pid == 0)
                throw new InvalidOperationException("Service " + ServiceName + " is not running.");
            Process.Start("kill", "-" + signal + " " + pid).WaitForExit();
        }
    }
}
