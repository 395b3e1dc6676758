using System.ServiceProcess;

namespace DetectBranoRenHID {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main() {
            var servicesToRun = new ServiceBase[]
            {
                new HIDMountService()
            };
            // Blocks until the service stops; requires launch by the Service Control Manager.
            ServiceBase.Run(servicesToRun);
        }
    }
}
