/*
 * Finds attached HID devices whose vendor ID equals a fixed value and wraps them as
 * HIDXpressDevice objects. GetHIDEnumerator does the finding: it gets the HID class GUID, lists
 * device paths through DeviceManagement, opens each path and checks its attributes. ObtainDevices
 * rebuilds the shared static _devices map from that enumeration, and GetDevices returns a copy of
 * the map. GetNumberDevices and FindDevicePaths reuse the same enumeration, catch any exception
 * and keep whatever they found before it.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;

namespace HIDXpress
{
    public class HIDXpressManager
    {
        /// <summary>
        /// Pairs a device path with the handle opened on it during enumeration.
        /// </summary>
        private class HIDHolder
        {
            public HIDHolder()
            {
            }

            public SafeFileHandle Handle { get; set; }
            public string Path { get; set; }
        }


        [DllImport("NeoHidToVolumeGuid.dll", EntryPoint = "NeoHidToVolumeGuid")]
        static extern bool NeoHidToVolumeGuid(string HIDPath, System.Text.StringBuilder volumeGuid);

        /// <summary>
        /// Shared by all callers; used here only to list device paths for a GUID.
        /// </summary>
        static DeviceManagement _management = new DeviceManagement();

        /// <summary>
        /// Re-enumerates on every call, and the returned array is a copy, so changing it does not
        /// touch _devices.
        /// </summary>
        public static HIDXpressDevice[] GetDevices()
        {
            ObtainDevices();
            lock (_devices)
            {
                HIDXpressDevice[] hids = new HIDXpressDevice[_devices.Count];
                _devices.Values.CopyTo(hids, 0);

                return hids;
            }
        }

        public static void ClearDevices()
        {
            lock (_devices)
            {
                _devices.Clear();
            }
        }

        private static IEnumerable<HIDHolder> GetHIDEnumerator()
        {
            string[] devices = new string[128];
            Guid guid = Guid.Empty;
            short neoVendorID = 0x167F;

            Hid.HidD_GetHidGuid(ref guid);
            if (_management.FindDeviceFromGuid(guid, ref devices))
            {
                for (int i = 0; i < devices.Length; ++i)
                {
                    using (SafeFileHandle handle = FileIO.CreateFile(devices[i], 0, 3, IntPtr.Zero, 3, 0, 0))
                    {
                        if (!handle.IsInvalid)
                        {
                            Hid hid = new Hid();
                            // HidD_GetAttributes requires Size to hold the structure's size before
                            // the call.
                            hid.DeviceAttributes.Size = Marshal.SizeOf(hid.DeviceAttributes);

                            if (Hid.HidD_GetAttributes(handle, ref hid.DeviceAttributes))
                            {
                                // Devices with any other vendor ID are skipped without error.
                                if (hid.DeviceAttributes.VendorID == neoVendorID)
                                {
                                    yield return new HIDHolder() { Path = devices[i], Handle = handle};
                                }
                            }
                        }
                    }
                }
            }
            yield break;
        }

        /// <summary>
        /// Clears and refills this instance's _paths with one entry per distinct path. If
        /// enumeration throws, the list keeps the paths added before the failure.
        /// </summary>
        public void FindDevicePaths()
        {
            // Clear and re-evaluate the device paths array
            _paths.Clear();

            try
            {
                // Get the path that is associated with each attached device
                foreach (var holder in GetHIDEnumerator())
                {
                    // Avoid duplicates
                    if (!_paths.Contains(holder.Path))
                    {
                        // Add the device path
                        _paths.Add(holder.Path);
                    }
                }
            }
            catch (Exception)
            {
                // Couldn't run HID or Device Management API function, assume we have no usb devices on the bus
            }
        }

        /// <summary>
        /// Counts every matching device, including repeated paths and devices with no volume GUID,
        /// so the count can exceed the length of the GetDevices result.
        /// </summary>
        public static int GetNumberDevices()
        {
            int count = 0;

            try
            {
                // Get the path that is associated with each attached device
                foreach (var holder in GetHIDEnumerator())
                {
                    count++;
                }
            }
            catch (Exception)
            {
                // Couldn't run HID or Device Management API function, assume we have no usb devices on the bus
            }
            return count;
        }

        /// <summary>
        /// Keyed by device path. GetDevices, ClearDevices and ObtainDevices guard it by locking on
        /// the dictionary itself.
        /// </summary>
        private static Dictionary<string, HIDXpressDevice> _devices = new Dictionary<string, HIDXpressDevice>();

        /// <summary>
        /// Clears the map first, so devices that are no longer attached drop out. A device is added
        /// only when NeoHidToVolumeGuid succeeds for its path. It then gets the volume string and
        /// separate read and write handles. Exceptions from enumeration are not caught here.
        /// </summary>
        private static void ObtainDevices()
        {
            lock (_devices)
            {
                _devices.Clear();

                // Get the path that is associated with each attached device
                foreach (var holder in GetHIDEnumerator())
                {
                    // Avoid duplicates
                    if (!_devices.ContainsKey(holder.Path))
                    {
                        HIDXpressDevice hid = new HIDXpressDevice();

                        hid.Path = holder.Path;
                        hid.Handle = holder.Handle;

                        StringBuilder volume = new StringBuilder(260);
                        if (NeoHidToVolumeGuid(hid.Path, volume))
                        {
                            hid.VolumePath = volume.ToString();
                            hid.ReadHandle = FileIO.CreateFile(hid.Path, 0x80000000, 3, IntPtr.Zero, 3, 0x40000000, 0);
                            hid.WriteHandle = FileIO.CreateFile(hid.Path, 0x40000000, 3, IntPtr.Zero, 3, 0, 0);
                            // Add otherwise
                            _devices.Add(hid.Path, hid);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Filled only by FindDevicePaths; the static members never read it.
        /// </summary>
        public List<string> _paths = new List<string>();
    }
}
