// Stand-in for the Windows service manager (System.ServiceProcess), which Mono does not have: each
// installed service is a file named after it in %windir%\Services that holds its status. Only the
// members that AlleTec and FormMain call are here; the agent's -install writes the file.
using System.IO;
using System.Linq;

namespace System.ServiceProcess
{
    public enum ServiceControllerStatus
    {
        Stopped = 1,
        StopPending = 3,
        Running = 4,
    }

    public class ServiceController
    {
        private readonly string file;

        private ServiceController(string file)
        {
            this.file = file;
            ServiceName = Path.GetFileName(file);
            Refresh();
        }

        public string ServiceName { get; private set; }

        public ServiceControllerStatus Status { get; private set; }

        public static ServiceController[] GetServices()
        {
            string folder = Path.Combine(Environment.GetEnvironmentVariable("windir"), "Services");
            if (!Directory.Exists(folder))
            {
                return new ServiceController[0];
            }
            return Directory.GetFiles(folder).Select(file => new ServiceController(file)).ToArray();
        }

        public void Refresh()
        {
            Status = (ServiceControllerStatus)Enum.Parse(typeof(ServiceControllerStatus), File.ReadAllText(file).Trim());
        }

        public void Start()
        {
            // As on Windows, only a stopped service can be started.
            if (Status != ServiceControllerStatus.Stopped)
            {
                throw new InvalidOperationException("The service cannot be started in its current state.");
            }
            SetStatus(ServiceControllerStatus.Running);
        }

        public void Stop()
        {
            SetStatus(ServiceControllerStatus.Stopped);
        }

        public void Close()
        {
        }

        private void SetStatus(ServiceControllerStatus status)
        {
            File.WriteAllText(file, status.ToString());
            Status = status;
        }
    }
}
