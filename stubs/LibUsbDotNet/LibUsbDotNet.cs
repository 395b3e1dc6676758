// Stand-in for LibUsbDotNet (not served): the members Cletus's UsbFinder and UsbConnection call,
// backed by simulated devices. A device is a folder under $CLETUS_DEVICES (default /tmp/cletus-devices):
// "serial" holds its serial number, "lun<N>" the bytes of each logical unit, and "vars/<space>-<key>"
// the value of each variable (decimal text). Attach a device by making its folder, detach it by
// removing the folder. Compiled into Cletus, whose RequestCode the device answers by.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Cletus;
using LibUsbDotNet.Main;

namespace LibUsbDotNet.Main
{
    public struct UsbSetupPacket
    {
        public byte RequestType;
        public byte Request;
        public short Value;
        public short Index;
        public short Length;

        public UsbSetupPacket(byte requestType, byte request, int value, int index, int length)
        {
            RequestType = requestType;
            Request = request;
            Value = (short)value;
            Index = (short)index;
            Length = (short)length;
        }
    }

    public enum ReadEndpointID : byte { Ep01 = 0x81 }

    public enum ErrorCode { None = 0, IoTimedOut = -7 }

    public class UsbSymbolicName
    {
        public string SerialNumber { get; private set; }

        /// <summary>Reads a name of the form \\?\usb#vid_XXXX&amp;pid_XXXX#SERIAL#{GUID}.</summary>
        public static UsbSymbolicName Parse(string symbolicName)
        {
            string[] parts = symbolicName.Split('#');
            return new UsbSymbolicName { SerialNumber = parts.Length > 2 ? parts[2] : string.Empty };
        }
    }

    public class UsbRegistry
    {
        internal string Folder;
        /// <summary>
        /// Every listed device reports the vendor and product ids of UsbFinder, whereas
        /// LibUsbDotNet reads each device's own. A finder for any other pair matches nothing.
        /// </summary>
        internal int Vid = UsbFinder.VID, Pid = UsbFinder.PID;

        public string SymbolicName
        {
            get
            {
                return string.Format(@"\\?\usb#vid_{0:x4}&pid_{1:x4}#{2}#{{a5dcbf10-6530-11d2-901f-00c04fb951ed}}",
                    Vid, Pid, File.ReadAllText(Path.Combine(Folder, "serial")).Trim());
            }
        }

        public UsbDevice Device
        {
            // This always returns a new, unopened object, even after the folder is removed, so it
            // is never null. LibUsbDotNet opens the device here and gives null when that fails; in
            // this stub a detached device fails only at its first ControlTransfer.
            get { return new UsbDevice(Folder); }
        }
    }

    public class UsbDeviceFinder
    {
        readonly int vid, pid;
        readonly string serialNumber;

        public UsbDeviceFinder(int vid, int pid, string serialNumber = null)
        {
            this.vid = vid;
            this.pid = pid;
            this.serialNumber = serialNumber;
        }

        internal bool Check(UsbRegistry registry)
        {
            return registry.Vid == vid && registry.Pid == pid &&
                (serialNumber == null || UsbSymbolicName.Parse(registry.SymbolicName).SerialNumber == serialNumber);
        }
    }

    public class UsbRegDeviceList : List<UsbRegistry>
    {
        public UsbRegDeviceList FindAll(UsbDeviceFinder finder)
        {
            var result = new UsbRegDeviceList();
            result.AddRange(this.Where(finder.Check));
            return result;
        }

        public UsbRegistry Find(UsbDeviceFinder finder)
        {
            return this.FirstOrDefault(finder.Check);
        }
    }
}

namespace LibUsbDotNet
{
    public class UsbDevice
    {
        public static string DevicesFolder
        {
            get { return Environment.GetEnvironmentVariable("CLETUS_DEVICES") ?? "/tmp/cletus-devices"; }
        }

        public static UsbRegDeviceList AllDevices
        {
            get
            {
                var list = new UsbRegDeviceList();
                if (Directory.Exists(DevicesFolder))
                    list.AddRange(Directory.GetDirectories(DevicesFolder).OrderBy(d => d)
                        .Where(d => File.Exists(Path.Combine(d, "serial"))).Select(d => new UsbRegistry { Folder = d }));
                return list;
            }
        }

        public static string LastErrorString { get; private set; }

        readonly string folder;
        // Bytes the device has ready for the bulk endpoint.
        internal readonly Queue<byte> bulk = new Queue<byte>();

        internal UsbDevice(string folder)
        {
            this.folder = folder;
        }

        public UsbEndpointReader OpenEndpointReader(ReadEndpointID endpoint)
        {
            // The endpoint argument is ignored, so every reader takes from the one bulk queue of
            // its device.
            return new UsbEndpointReader(this);
        }

        public bool Close()
        {
            // Close only drops the queued bytes and always reports success, and the object stays
            // usable afterwards. LibUsbDotNet's Close releases the device.
            bulk.Clear();
            return true;
        }

        public bool ControlTransfer(ref UsbSetupPacket setupPacket, object buffer, int bufferLength, out int lengthTransferred)
        {
            lengthTransferred = 0;
            byte[] data = buffer as byte[];
            if (!Directory.Exists(folder))
                return Fail("The device is not attached.");
            if (bufferLength > 0 && (data == null || data.Length < bufferLength))
                return Fail("The buffer is shorter than the transfer.");

            string lun = Path.Combine(folder, "lun" + setupPacket.Value);
            string variable = Path.Combine(folder, "vars", setupPacket.Value + "-" + setupPacket.Index);
            switch ((RequestCode)setupPacket.Request)
            {
                case RequestCode.Init:
                    if (setupPacket.Value < Interface.INIT_REQUEST_RESET || setupPacket.Value > Interface.INIT_REQUEST_ERASE0)
                        return Fail("Unknown initialization request.");
                    break;
                case RequestCode.Get:
                    uint value = File.Exists(variable) ? uint.Parse(File.ReadAllText(variable).Trim()) : 0;
                    BitConverter.GetBytes(value).CopyTo(data, 0);
                    break;
                case RequestCode.Put:
                    Directory.CreateDirectory(Path.GetDirectoryName(variable));
                    File.WriteAllText(variable, BitConverter.ToUInt32(data, 0).ToString());
                    break;
                case RequestCode.FlashRead:
                    byte[] stored = File.Exists(lun) ? File.ReadAllBytes(lun) : new byte[0];
                    uint address = BitConverter.ToUInt32(data, 0), length = BitConverter.ToUInt32(data, 4);
                    for (long i = address; i < address + length; i++)
                        bulk.Enqueue(i < stored.Length ? stored[i] : (byte)0xFF);
                    break;
                case RequestCode.FlashWrite:
                    WriteLun(lun, BitConverter.ToUInt32(data, 0), data.Skip(4).Take(bufferLength - 4).ToArray());
                    break;
                case RequestCode.Serialize:
                    WriteLun(Path.Combine(folder, "lun" + Interface.LUN_EEPROM), Interface.EEPROM_SERIAL_NUMBER_ADDRESS, data.Take(bufferLength).ToArray());
                    break;
                case RequestCode.Calibrate:
                    WriteLun(Path.Combine(folder, "lun" + Interface.LUN_EEPROM), Interface.EEPROM_CALIBRATION_AREA_ADDRESS, data.Take(bufferLength).ToArray());
                    break;
                case RequestCode.PipeRead:
                    if (File.Exists(lun))
                        foreach (byte b in File.ReadAllBytes(lun))
                            bulk.Enqueue(b);
                    break;
                default:
                    return Fail("The device does not support this request.");
            }
            // On success the whole bufferLength is reported as moved, whatever the request, rather
            // than a count the device returned.
            lengthTransferred = bufferLength;
            return true;
        }

        static void WriteLun(string lun, uint address, byte[] bytes)
        {
            using (var file = new FileStream(lun, FileMode.OpenOrCreate))
            {
                file.Seek(address, SeekOrigin.Begin);
                file.Write(bytes, 0, bytes.Length);
            }
        }

        static bool Fail(string error)
        {
            LastErrorString = error;
            return false;
        }
    }

    public class UsbEndpointReader
    {
        readonly UsbDevice device;

        internal UsbEndpointReader(UsbDevice device)
        {
            this.device = device;
        }

        /// <summary>Takes what the device has ready, up to count bytes; nothing ready times out.</summary>
        public ErrorCode Read(byte[] buffer, int offset, int count, int timeout, out int transferLength)
        {
            transferLength = 0;
            while (transferLength < count && device.bulk.Count > 0)
                buffer[offset + transferLength++] = device.bulk.Dequeue();
            // The timeout is never waited on: with nothing queued this returns IoTimedOut at once,
            // whereas LibUsbDotNet blocks up to timeout milliseconds for data.
            return transferLength > 0 ? ErrorCode.None : ErrorCode.IoTimedOut;
        }

        public ErrorCode Read(byte[] buffer, int timeout, out int transferLength)
        {
            return Read(buffer, 0, buffer.Length, timeout, out transferLength);
        }
    }
}
