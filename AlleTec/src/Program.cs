using System.Linq;
using System.ServiceProcess;

namespace AlleTec
{
    class Program
    {
        static void Main(string[] args)
        {
            RestartService("GaldelioUpdateAgent");
        }

        private static void RestartService(string service_name)
        {
            // Exact, case-sensitive match on the service key name, not the display name; no match
            // leaves controller null and the run ends without error.
            ServiceController controller = ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == service_name);

            if(controller != null)
            {
                // Start is only called for a stopped service; Start on a running, paused or
                // pending one would throw.
                if(controller.Status == ServiceControllerStatus.Stopped)
                {
                    controller.Start();
                }

                controller.Close();
            }
        }
    }
}
