// Stand-in for a plugged HID unit (a device this machine does not have). Each unit is a folder
// under $HIDXPRESS_UNITS (default /tmp/hidxpress-units): "serial" holds its serial number,
// "volume/" is its storage volume, and "params/<id>" the values it keeps (type byte, then payload).
// Plug a unit by making its folder, unplug it by removing the folder. Its recorded streams are
// volume/activity.bin, lux.bin and battery.bin; a firmware image named by DEVICE_FIRMWARE_UPDATE is
// taken from the volume when its CRC matches DEVICE_FIRMWARE_UPDATE_CRC.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace HIDXpress
{
    public class SimulatedUnit
    {
        public static string UnitsFolder
        {
            get { return Environment.GetEnvironmentVariable("HIDXPRESS_UNITS") ?? "/tmp/hidxpress-units"; }
        }

        // The type of each parameter id the unit knows (HIDXpressType); NULL marks a command.
        static readonly byte[] types = { 5, 11, 9, 5, 5, 5, 1, 13, 13, 13, 9, 1, 11, 11, 0, 12, 12, 12, 3, 3,
            3, 3, 3, 3, 3, 12, 12, 12, 12, 9, 3, 3, 3, 3, 3, 3, 3, 3, 3, 9,
            13, 0, 1, 12, 1, 0, 5, 5, 12, 12, 12, 0, 12, 3, 3, 13, 13, 12 };

        // A new unit's values that are not zero: battery 4000 mV, 30 Hz, firmware "1.0.0".
        static readonly Dictionary<int, byte[]> factory = new Dictionary<int, byte[]>
        {
            { NeoParameters.ADC_BATTERY, new byte[] { HIDXpressType.U16, 0xA0, 0x0F } },
            { NeoParameters.SAMPLE_RATE, new byte[] { HIDXpressType.U8, 30 } },
            { NeoParameters.FIRMWARE_VERSION, new byte[] { HIDXpressType.CSTRING, (byte)'1', (byte)'.', (byte)'0', (byte)'.', (byte)'0', 0 } },
        };

        static readonly Dictionary<string, SimulatedUnit> units = new Dictionary<string, SimulatedUnit>();

        readonly string path;
        readonly Queue<byte[]> replies = new Queue<byte[]>();
        readonly CCITTCRC crc = new CCITTCRC(InitialCrcValue.NonZero1);
        int writeEnabled = -1;

        SimulatedUnit(string path)
        {
            this.path = path;
        }

        public static string[] PluggedPaths()
        {
            if (!Directory.Exists(UnitsFolder))
                return new string[0];
            return Directory.GetDirectories(UnitsFolder).OrderBy(p => p).ToArray();
        }

        public static SimulatedUnit At(string path)
        {
            lock (units)
            {
                SimulatedUnit unit;
                if (!units.TryGetValue(path, out unit))
                    units[path] = unit = new SimulatedUnit(path);
                return unit;
            }
        }

        public bool Plugged
        {
            get { return Directory.Exists(path); }
        }

        /// <summary>Takes one 65-byte output report and queues the unit's answer.</summary>
        public void Receive(byte[] report)
        {
            byte[] reply = new byte[65];
            lock (this)
            {
                if (writeEnabled >= 0)
                {
                    reply[1] = TakeValue(writeEnabled, report);
                    writeEnabled = -1;
                }
                else if (report[1] != 0x3F && report[1] != 0x3D)
                {
                    reply[1] = HIDXpressResult.NOT_SUPPORTED;
                }
                else if (report[2] >= types.Length || report[3] != (byte)~report[2])
                {
                    reply[1] = HIDXpressResult.INVALID_ID;
                }
                else if (report[1] == 0x3D)
                {
                    writeEnabled = report[2];
                }
                else
                {
                    byte[] value = Value(report[2]);
                    Array.Copy(value, 0, reply, 2, Math.Min(value.Length, 63));
                }
                replies.Enqueue(reply);
            }
        }

        /// <summary>The next queued answer, or null when the unit has said nothing.</summary>
        public byte[] NextReply()
        {
            lock (this)
                return replies.Count > 0 ? replies.Dequeue() : null;
        }

        byte TakeValue(int id, byte[] report)
        {
            byte type = report[1];
            int length = PayloadLength(type, report, 2);
            if (length < 0 || length + 4 > report.Length)
                return HIDXpressResult.OUT_OF_RANGE;
            byte[] value = new byte[length + 1];
            Array.Copy(report, 1, value, 0, value.Length);
            int sent = report[value.Length + 1] * 256 + report[value.Length + 2];
            if (sent != crc.ComputeChecksum(value))
                return HIDXpressResult.BAD_CRC;
            if (type != types[id])
                return HIDXpressResult.WRONG_TYPE;
            if (id == NeoParameters.DEVICE_FIRMWARE_UPDATE)
                return TakeFirmware(Encoding.ASCII.GetString(value, 1, value.Length - 2));
            if (type != HIDXpressType.NULL)
            {
                Directory.CreateDirectory(System.IO.Path.Combine(path, "params"));
                File.WriteAllBytes(ParamFile(id), value);
            }
            return HIDXpressResult.OK;
        }

        // A firmware image named on the volume replaces the firmware when its CRC is the one
        // written to DEVICE_FIRMWARE_UPDATE_CRC; its name without extension becomes the version.
        byte TakeFirmware(string name)
        {
            string image = System.IO.Path.Combine(path, "volume", name);
            byte[] expected = Value(NeoParameters.DEVICE_FIRMWARE_UPDATE_CRC);
            if (!File.Exists(image) || crc.ComputeChecksum(File.ReadAllBytes(image)) != expected[1] + expected[2] * 256)
                return HIDXpressResult.BAD_CRC;
            string version = System.IO.Path.GetFileNameWithoutExtension(name);
            Directory.CreateDirectory(System.IO.Path.Combine(path, "params"));
            File.WriteAllBytes(ParamFile(NeoParameters.FIRMWARE_VERSION), new[] { HIDXpressType.CSTRING }.Concat(Encoding.ASCII.GetBytes(version)).Concat(new byte[1]).ToArray());
            return HIDXpressResult.OK;
        }

        byte[] Value(int id)
        {
            if (File.Exists(ParamFile(id)))
                return File.ReadAllBytes(ParamFile(id));
            if (factory.ContainsKey(id))
                return factory[id];
            byte type = types[id];
            if (id == NeoParameters.SERIAL_NUMBER && File.Exists(System.IO.Path.Combine(path, "serial")))
            {
                byte[] serial = Encoding.ASCII.GetBytes(File.ReadAllText(System.IO.Path.Combine(path, "serial")).Trim());
                return new byte[] { type }.Concat(serial).Concat(new byte[1]).ToArray();
            }
            byte[] value = new byte[1 + Math.Max(1, PayloadLength(type, null, 0))];
            value[0] = type;
            return value;
        }

        string ParamFile(int id)
        {
            return System.IO.Path.Combine(path, "params", id.ToString());
        }

        // Payload bytes that follow the type byte; a C string runs to its terminator, inclusive.
        static int PayloadLength(byte type, byte[] data, int start)
        {
            switch (type)
            {
                case HIDXpressType.NULL:
                case HIDXpressType.U8:
                case HIDXpressType.I8:
                case HIDXpressType.BOOL:
                    return 1;
                case HIDXpressType.U16:
                case HIDXpressType.I16:
                case HIDXpressType.ENUM:
                    return 2;
                case HIDXpressType.U32:
                case HIDXpressType.I32:
                    return 4;
                case HIDXpressType.U64:
                case HIDXpressType.I64:
                    return 8;
                case HIDXpressType.DATETIME:
                    return 6;
                case HIDXpressType.CSTRING:
                    if (data == null)
                        return 1;
                    int end = Array.IndexOf(data, (byte)0, start);
                    return end < 0 ? -1 : end - start + 1;
                default:
                    return -1;
            }
        }
    }
}
