/*
 * Starts the mount service, plugs and unplugs units made by Units, and watches the Devices folder
 * under common application data for a marker file written into each unit's volume.
 */
using System;
using System.IO;
using System.Linq;
using DetectBranoRenHID;
using Xunit;

namespace Tests
{
    public class HIDMountServiceTests
    {
        /// <summary>
        /// Exposes the protected start and stop calls so the test can run the service without a
        /// service host.
        /// </summary>
        class Service : HIDMountService
        {
            public void Start() { OnStart(new string[0]); }
            public void StopService() { OnStop(); }
        }

        static bool Mounted(string marker)
        {
            string devices = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ActiLife", "Devices");
            // A unit counts as mounted when any folder under Devices holds its marker, and a
            // missing Devices folder means none is mounted.
            return Directory.Exists(devices) && Directory.GetDirectories(devices).Any(d => File.Exists(Path.Combine(d, marker)));
        }

        [Fact]
        public void MountsPluggedUnitsAndUnmountsThemOnUnplugAndStop()
        {
            using (var units = new Units())
            {
                string first = units.Plug("a", "NEO1");
                File.WriteAllText(Path.Combine(first, "volume", "a.marker"), "");
                var service = new Service();
                service.Start();
                try
                {
                    Units.WaitFor(() => Mounted("a.marker"));

                    string second = units.Plug("b", "NEO2");
                    File.WriteAllText(Path.Combine(second, "volume", "b.marker"), "");
                    // Deleting the unit's folder is what unplugs it.
                    Directory.Delete(first, true);
                    Units.WaitFor(() => Mounted("b.marker"));
                    Assert.False(Mounted("a.marker"));
                }
                finally
                {
                    service.StopService();
                }
                // Stopping the service must also unmount the unit that is still plugged in.
                Units.WaitFor(() => !Mounted("b.marker"));
            }
        }
    }
}
