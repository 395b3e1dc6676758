/*
 * Wraps one opened USB device for LibUsbDotNet transfers. Commands and parameters travel as vendor
 * control requests on the default pipe, and bulk data comes back on endpoint 1 through the reader
 * opened in the constructor. Read and FastRead both send a control request first, telling the
 * device what to send, and then pull the data from the endpoint. Failed transfers surface as
 * DeviceException carrying the library's last error text or the endpoint error code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LibUsbDotNet;
using LibUsbDotNet.Main;

namespace Cletus
{
    public class DeviceException : System.Exception
    {
        public DeviceException(string message)
            : base(message)
        {
        }
    }

    public class UsbConnection : IDisposable
    {
        /// <summary>
        /// Bulk read timeout in milliseconds; only Read uses it, and FastRead uses a fixed 100 ms.
        /// </summary>
        public const int DEFAULT_TIMEOUT = 1000;
        public const int MAX_BULK_SIZE = 64 * 1024;

        public int Timeout { get; set; }

        private UsbDevice device_;
        private UsbEndpointReader reader_;

        internal UsbConnection(UsbDevice device)
        {
            device_ = device;
            reader_ = device_.OpenEndpointReader(ReadEndpointID.Ep01);
            Timeout = DEFAULT_TIMEOUT;
        }

        public void Dispose()
        {
            device_.Close();
        }

        public void Init(int type)
        {
            // Request type 0x40 is a vendor request from host to device; here it has no data
            // stage, and type travels in wValue.
            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.Init, type, 0, 0);
            int count;
            bool status = device_.ControlTransfer(ref setupPacket, null, 0, out count);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);
        }

        public void Get(int addressSpace, int key, out UInt32 value)
        {
            var buf = new byte[sizeof(UInt32)];
            // 0xC0 is the device-to-host form, asking the device for 4 bytes into buf.
            var setupPacket = new UsbSetupPacket(0xc0, (byte)RequestCode.Get, addressSpace, key, (ushort)buf.Length);
            int count;
            bool status = device_.ControlTransfer(ref setupPacket, buf, buf.Length, out count);
            // value is converted before the status check, so on failure it holds whatever buf
            // contains, zeros if nothing arrived, when the exception is thrown.
            value = BitConverter.ToUInt32(buf, 0);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);
        }

        public void Put(int addressSpace, int key, UInt32 value)
        {
            // BitConverter uses machine byte order, so the device receives the value in the host's
            // order.
            var buf = BitConverter.GetBytes(value);
            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.Put, addressSpace, key, buf.Length);
            int count;
            bool status = device_.ControlTransfer(ref setupPacket, buf, buf.Length, out count);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);
        }

        public byte[] Read(int lun, UInt32 address, UInt32 length)
        {
            var status = false;
            Int32 count;
            // The control stage sends an 8-byte block, the address followed by the length, each a
            // 32-bit value in BinaryWriter's little-endian order. The capacity is exactly 8, so
            // buf.Capacity and GetBuffer cover just those bytes.
            var buf = new MemoryStream(sizeof(UInt32) + sizeof(UInt32));
            var writer = new BinaryWriter(buf);

            var data = new byte[length];
                       
            writer.Write(address);
            writer.Write(length);

            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.FlashRead, lun, 0, buf.Capacity);
            status = device_.ControlTransfer(ref setupPacket, buf.GetBuffer(), buf.Capacity, out count);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);

            // extract data from device in 64KB chunks
            for (UInt32 offset = 0; offset < length; )
            {
                // Each pass asks for at most 64 KiB and advances by the bytes actually received,
                // so 150000 bytes arrive as 65536, 65536 and 18928 when every read is full.
                count = (int)Math.Min(length - offset, MAX_BULK_SIZE);
                var result = reader_.Read(data, (int)offset, count, Timeout, out count);

                if (result != ErrorCode.None) 
                    throw new DeviceException(result.ToString());

                offset += (UInt32)count;
            }

            return data;
        }

        public Int32 Write(int lun, UInt32 address, byte[] payload, int offset, int count)
        {
            // The control data is the 32-bit address followed by count payload bytes. The stream's
            // capacity matches that total exactly, so GetBuffer holds no extra bytes.
            var buf = new MemoryStream(sizeof(UInt32) + count);
            var writer = new BinaryWriter(buf);
            
            writer.Write(address);
            writer.Write(payload, offset, count);

            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.FlashWrite, lun, 0, buf.Capacity);
            // count is reused as the out value, so the method returns the bytes the transfer
            // moved, including the 4 address bytes, not the payload length passed in.
            var status = device_.ControlTransfer(ref setupPacket, buf.GetBuffer(), buf.Capacity, out count);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);

            return count;
        }

        public void Write(int lun, UInt32 address, byte[] payload)
        {
            Write(lun, address, payload, 0, payload.Length);
        }

        public void Serialize(byte[] buf)
        {
            // the buffer's size must be 13 bytes
            // 0-10 SN 0-UIDMAX 
            // 11 - LogicLevel (low or high), 12 - Threshold

            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.Serialize, 0, 0, 13);
            int count;
            bool status = device_.ControlTransfer(ref setupPacket, buf, 13, out count);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);
        }

        public void Calibrate(UInt32 value)
        {
            // Sends the value's 4 bytes in machine byte order.
            var buf = BitConverter.GetBytes(value);
            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.Calibrate, 0, 0, 4);
            int count;
            bool status = device_.ControlTransfer(ref setupPacket, buf, buf.Length, out count);

            if (!status) throw new DeviceException(UsbDevice.LastErrorString);
        }

        /// <summary>
        /// Lazy iterator: the control request that starts the transfer is sent only when
        /// enumeration begins.
        /// </summary>
        public IEnumerable<byte[]> FastRead(int lun)
        {
            var status = false;
            byte[] buf = new byte[2048];
            var setupPacket = new UsbSetupPacket(0x40, (byte)RequestCode.PipeRead, lun, 0, 0);
            int count;
            status = device_.ControlTransfer(ref setupPacket, 0, 0, out count);
            if (!status) throw new DeviceException(UsbDevice.LastErrorString);

            while (true) {
                // Reads stop on the first error, including the 100 ms timeout. A full read yields
                // the same buffer on every pass, overwritten by the next read, so callers must copy
                // it first; a shorter read yields only the count bytes received.
                var ec = reader_.Read(buf, 100, out count);
                if (ec != ErrorCode.None) break;
                yield return count == buf.Length ? buf : buf.Take(count).ToArray();
            }
        }
    }
}
