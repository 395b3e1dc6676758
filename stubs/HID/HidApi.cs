// Stand-in for the wrappers of Windows' setupapi, hid and kernel32 that HIDXpress calls
// (DeviceManagement, Hid, FileIO). A handle names one simulated unit (SimulatedUnit.cs).
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace HIDXpress
{
    public class DeviceManagement
    {
        /// <summary>Fills devicePathName with the path of each plugged unit, as far as it holds.</summary>
        public bool FindDeviceFromGuid(Guid myGuid, ref string[] devicePathName)
        {
            // The GUID is ignored here, so every plugged unit is listed, while the setupapi
            // enumeration lists only devices of the interface class the GUID names.
            string[] plugged = SimulatedUnit.PluggedPaths();
            for (int i = 0; i < plugged.Length && i < devicePathName.Length; i++)
                devicePathName[i] = plugged[i];
            return plugged.Length > 0;
        }
    }

    public class FileIO
    {
        const uint ERROR_DEVICE_NOT_CONNECTED = 1167;
        const uint ERROR_INVALID_HANDLE = 6;
        static readonly Dictionary<IntPtr, string> opened = new Dictionary<IntPtr, string>();
        static int lastHandle = 0x100;

        [DllImport("NeoHidToVolumeGuid.dll", SetLastError = true)]
        static extern void SetLastError(uint errorCode);

        /// <summary>
        /// Unlike kernel32's CreateFile, this one ignores the access, sharing, creation and flag
        /// arguments, and it sets no last error when it gives the invalid handle -1 for a null name
        /// or an unplugged unit.
        /// </summary>
        public static SafeFileHandle CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, int hTemplateFile)
        {
            if (lpFileName == null || !SimulatedUnit.At(lpFileName).Plugged)
                return new SafeFileHandle(new IntPtr(-1), false);
            lock (opened)
            {
                IntPtr handle = new IntPtr(++lastHandle);
                opened[handle] = lpFileName;
                return new SafeFileHandle(handle, false);
            }
        }

        /// <summary>The plugged unit a handle was opened on, or null with the Win32 error set.</summary>
        internal static SimulatedUnit UnitOf(SafeFileHandle handle)
        {
            string path = null;
            if (handle != null && !handle.IsClosed)
                lock (opened)
                    opened.TryGetValue(handle.DangerousGetHandle(), out path);
            if (path == null)
            {
                SetLastError(ERROR_INVALID_HANDLE);
                return null;
            }
            SimulatedUnit unit = SimulatedUnit.At(path);
            if (!unit.Plugged)
            {
                SetLastError(ERROR_DEVICE_NOT_CONNECTED);
                return null;
            }
            return unit;
        }
    }

    public class Hid
    {
        public struct HIDD_ATTRIBUTES
        {
            public int Size;
            public short VendorID;
            public short ProductID;
            public short VersionNumber;
        }

        public HIDD_ATTRIBUTES DeviceAttributes;

        public static void HidD_GetHidGuid(ref Guid HidGuid)
        {
            HidGuid = new Guid("4d1e55b2-f16f-11cf-88cb-001111000030");
        }

        /// <summary>Every simulated unit reports the vendor id of the units' maker.</summary>
        public static bool HidD_GetAttributes(SafeFileHandle HidDeviceObject, ref HIDD_ATTRIBUTES Attributes)
        {
            if (FileIO.UnitOf(HidDeviceObject) == null)
                return false;
            // Only VendorID is filled here, whereas hid's HidD_GetAttributes also fills the
            // product id and version number.
            Attributes.VendorID = 0x167F;
            return true;
        }

        public class OutputReportViaInterruptTransfer
        {
            public bool Write(byte[] outputReportBuffer, SafeFileHandle writeHandle)
            {
                SimulatedUnit unit = FileIO.UnitOf(writeHandle);
                if (unit == null)
                    return false;
                unit.Receive(outputReportBuffer);
                return true;
            }
        }

        public class InputReportViaInterruptTransfer
        {
            public void Read(SafeFileHandle hidHandle, SafeFileHandle readHandle, SafeFileHandle writeHandle,
                ref bool myDeviceDetected, ref byte[] inputReportBuffer, ref bool messageWasCancelled)
            {
                SimulatedUnit unit = FileIO.UnitOf(readHandle);
                byte[] reply = unit == null ? null : unit.NextReply();
                myDeviceDetected = reply != null;
                messageWasCancelled = reply == null;
                if (reply != null)
                    Array.Copy(reply, inputReportBuffer, Math.Min(reply.Length, inputReportBuffer.Length));
            }
        }
    }
}
