/*
 * Locates attached devices matching the fixed VID and PID through LibUsbDotNet's device registry
 * and identifies them by the serial number parsed from their symbolic name. Open wraps the first
 * match in a UsbConnection, which the caller owns and must dispose.
 */
using System.Collections.Generic;
using LibUsbDotNet;
using LibUsbDotNet.Main;

namespace Cletus
{
    public class UsbFinder
    {
        public const int VID = 0x166F; //Vendor ID
        public const int PID = 0x434C; //Product ID (Cletus)

        public UsbFinder()
        {
        }

        /// <summary>
        /// Lazy: the device list is taken only when enumeration starts.
        /// </summary>
        public IEnumerable<string> GetSerialNumbers()
        {
            var finder = new UsbDeviceFinder(VID, PID);
            UsbRegDeviceList registryDevices = UsbDevice.AllDevices.FindAll(finder);

            foreach (UsbRegistry registry in registryDevices)
            {
                yield return UsbSymbolicName.Parse(registry.SymbolicName).SerialNumber;
            }
        }

        public UsbRegistry GetRegistryEntry(string serial)
        {
            if (string.IsNullOrEmpty(serial))
            {
                return null;
            }

            foreach (UsbRegistry registry in UsbDevice.AllDevices.FindAll(new UsbDeviceFinder(VID, PID)))
            {
                // Matching ignores case, and the first device whose serial matches is returned.
                if (0 == string.Compare(UsbSymbolicName.Parse(registry.SymbolicName).SerialNumber, serial, true))
                {
                    return registry;
                }
            }

            return null;
        }

        public UsbConnection Open(string serialNumber)
        {
            var finder = new UsbDeviceFinder(VID, PID, serialNumber);
            var registryDevices = UsbDevice.AllDevices.FindAll(finder);
            var registryDevice = registryDevices.Find(finder);

            // A null return means no device matched; otherwise UsbConnection's constructor opens
            // the endpoint 1 reader on the device.
            if (null != registryDevice)
            {
                return new UsbConnection(registryDevice.Device);
            }

            return null;
        }
    }
}
