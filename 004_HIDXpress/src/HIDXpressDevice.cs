using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace HIDXpress
{
    /// <summary>
    /// Wraps one attached unit: its HID path, three file handles, and the storage volume it was
    /// linked to. All protocol messages go through this class, and every report buffer is 65 bytes.
    /// </summary>
    public class HIDXpressDevice
    {
        #region Private Defines

        /// <summary>
        /// Win32 error codes that Write turns into specific IOException messages. Any code not
        /// listed here gets the generic message.
        /// </summary>
        private const UInt32 ERROR_IO_PENDING = 997;
        private const UInt32 ERROR_OPERATION_ABORTED = 995;
        private const UInt32 ERROR_INVALID_USER_BUFFER = 1784;
        private const UInt32 ERROR_NOT_ENOUGH_MEMORY = 8;
        private const UInt32 ERROR_DEVICE_NOT_CONNECTED = 1167;
        private const UInt32 ERROR_IO_DEVICE = 1117;
        private const UInt32 ERROR_FILE_NOT_FOUND = 2;
        private const UInt32 ERROR_GEN_FAILURE = 31;

        #endregion //End of Declaration

        #region Private Data
        // CCIT-CRC
        CCITTCRC _crc = new CCITTCRC(InitialCrcValue.NonZero1);
        #endregion //End Private Data

        public HIDXpressDevice()
        {
        }

        public SafeFileHandle Handle { get; set; }
        public SafeFileHandle ReadHandle { get; set; }
        public SafeFileHandle WriteHandle { get; set; }
        public string Path { get; set; }
        public string Drive { get; set; }
        public string VolumePath { get; set; }

        #region Public Functions

        /// <summary>
        /// Closes all handles for the opened device.
        /// </summary>
        public void Close()
        {
            // The null checks make Close safe to call more than once. Setting each handle to null
            // afterwards keeps a second call from closing it again.
            if (Handle != null)
                Handle.Close();
            Handle = null;

            if (ReadHandle != null)
                ReadHandle.Close();
            ReadHandle = null;

            if (WriteHandle != null)
                WriteHandle.Close();
            WriteHandle = null;
        }

        /// <summary>
        /// Writes data using the HID link layer protocol to the device.
        /// </summary>
        /// <param name="parameter">The parameter to write</param>
        /// <param name="input">The variable input to write in the message.  input must be a bool, CSTRING, DATE(DateTime) or Byte type.</param>
        /// <returns>Returns an integer with the HID status</returns>
        public int HIDWrite(int parameter, object input)
        {
            // We should run a quick first read to verify what type of message is being sent and whether it's valid
            byte[] buffer = new byte[65];
            // Byte 0 of the report stays 0, so the request starts at byte 1. The write-enable
            // request is opcode, parameter id, then the parameter id inverted.
            buffer[1] = 0x3D;                // Write Enable

            // A parameter of -1 sends id 39 (DEVICE_FIRMWARE_UPDATE) in the enable request. The
            // switch below still receives -1, so it falls to the default case and sends a
            // null-typed value.
            if (parameter == -1)
                buffer[2] = NeoParameters.DEVICE_FIRMWARE_UPDATE;
            else
                buffer[2] = (byte)parameter;

            // The device can check this inverted copy against the id. For example, id 7 (0x07) is
            // sent alongside 0xF8.
            buffer[3] = (byte)~buffer[2];
            if (Write(buffer) == false)
            {
                throw new IOException("HID Write Failed: Unable to write to the HID Device");
            }
            // Gives the device time to answer before the read.
            Thread.Sleep(10);
            byte[] result = Read();

            // Byte 1 of the reply holds the enable status, and 0 means OK. Any other value is
            // returned as is and nothing further is sent.
            if (result[1] == 0)           // WriteEnable Successfull
            {
                switch (parameter)
                {
                    case NeoParameters.STOP_DATETIME_ENABLE:
                    case NeoParameters.LED_TEST:
                    case NeoParameters.ACCELEROMETER_SELF_TEST:
                    case NeoParameters.ACCELEROMETER_POWER:
                    case NeoParameters.LUX_POWER:
                    case NeoParameters.LED_1_POWER:
                    case NeoParameters.LED_2_POWER:
                    case NeoParameters.ACTIVE_LED_ENABLE:
                    case NeoParameters.MSD_UNIT_ATTENTION:
                    case NeoParameters.CREATE_TASK_DUMPS:
                    case NeoParameters.FACTORY_TESTING_COMPLETE:
                    case NeoParameters.DELAY_LED_ENABLE:
                    case NeoParameters.SLEEP_ENABLE:
                        // Each case below builds an unframed value: a type byte taken from
                        // HIDXpressType, then the payload. WriteFramed adds the leading report
                        // byte and the CRC.
                        byte[] param1 = new byte[2];

                        param1[0] = HIDXpressType.BOOL;

                        // The cast throws InvalidCastException if input is not a bool.
                        if ((bool)(input) == true)
                            param1[1] = 1;
                        else
                            param1[1] = 0;
                        buffer = param1;
                        break;

                    case NeoParameters.SUBJECT_NAME:
                    case NeoParameters.SERIAL_NUMBER:
                    case NeoParameters.FIRMWARE_VERSION:
                    case NeoParameters.DEVICE_FIRMWARE_UPDATE:
                        byte[] inputBytes = Encoding.ASCII.GetBytes((string)input);
                        // The array has one byte more than the type byte and the text need, and
                        // that last byte stays 0. It terminates the C string. An empty string
                        // therefore sends just the type byte and a terminator.
                        byte[] param2 = new byte[2 + inputBytes.Length];

                        param2[0] = HIDXpressType.CSTRING;

                        Buffer.BlockCopy(inputBytes, 0, param2, 1, inputBytes.Length);
                        buffer = param2;
                        break;

                    // This parameter ignores input and always sends the host's local clock.
                    case NeoParameters.CURRENT_DATETIME:
                        byte[] param3 = new byte[7];
                        param3[0] = HIDXpressType.DATETIME;

                        DateTime now = DateTime.Now;
                        param3[1] = (byte)now.Month;
                        param3[2] = (byte)now.Day;
                        // The year travels as an offset from 2000 in one byte. For example, 2023
                        // is sent as 23. Years outside 2000 to 2255 wrap around.
                        param3[3] = (byte)(now.Year - 2000);
                        param3[4] = (byte)now.Hour;
                        param3[5] = (byte)now.Minute;
                        param3[6] = (byte)now.Second;

                        buffer = param3;

                        break;

                    case NeoParameters.START_DATETIME:                  // DateTime Types
                    case NeoParameters.STOP_DATETIME:
                    case NeoParameters.CALIBRATION_DATETIME:
                        byte[] param4 = new byte[7];
                        param4[0] = HIDXpressType.DATETIME;

                        // The cast throws if input is not a boxed DateTime.
                        DateTime dt = (DateTime)input;


                        param4[1] = (byte)dt.Month;

                        param4[2] = (byte)dt.Day;

                        param4[3] = (byte)(dt.Year - 2000);

                        param4[4] = (byte)dt.Hour;

                        param4[5] = (byte)dt.Minute;

                        param4[6] = (byte)dt.Second;
                        buffer = param4;
                        break;

                    case NeoParameters.DEVICE_STATE:              // Enumerated types
                    case NeoParameters.TEST_OUTPUT_1:
                    case NeoParameters.TEST_OUTPUT_2:
                        byte[] param5 = new byte[3];

                        param5[0] = HIDXpressType.ENUM;

                        // Enumeration values are sent as 16 bits, but only the low byte of input
                        // is kept. The high byte is always 0.
                        param5[1] = (byte)((int)input);

                        param5[2] = 0x00;

                        buffer = param5;

                        break;

                    case NeoParameters.ADC_ACCELEROMETER_X:              // UInt16 types
                    case NeoParameters.ADC_ACCELEROMETER_Y:
                    case NeoParameters.ADC_ACCELEROMETER_Z:
                    case NeoParameters.ADC_LUX:
                    case NeoParameters.ADC_BATTERY:
                    case NeoParameters.ADC_LED_1:
                    case NeoParameters.ADC_LED_2:
                    case NeoParameters.ZERO_G_OFFSET_X:
                    case NeoParameters.ZERO_G_OFFSET_Y:
                    case NeoParameters.ZERO_G_OFFSET_Z:
                    case NeoParameters.POSITIVE_G_OFFSET_X:
                    case NeoParameters.POSITIVE_G_OFFSET_Y:
                    case NeoParameters.POSITIVE_G_OFFSET_Z:
                    case NeoParameters.NEGATIVE_G_OFFSET_X:
                    case NeoParameters.NEGATIVE_G_OFFSET_Y:
                    case NeoParameters.NEGATIVE_G_OFFSET_Z:
                    case NeoParameters.DEVICE_FIRMWARE_UPDATE_CRC:
                        byte[] param6 = new byte[3];

                        param6[0] = HIDXpressType.U16;

                        // Little-endian: the low byte goes first. For example, 0x1234 is sent as
                        // 0x34, 0x12. Bits above 16 are dropped.
                        param6[1] = (byte)((int)input);

                        param6[2] = (byte)(((int)input) >> 8);

                        buffer = param6;

                        break;

                    case NeoParameters.DATABASE_VERSION:                   // int32 types
                    case NeoParameters.ACTIVITY_DATA_SIZE:
                    case NeoParameters.LUX_DATA_SIZE:
                    case NeoParameters.BATTERY_DATA_SIZE:
                        // Little-endian 32-bit value. For example, 0x01020304 is sent as 04 03 02
                        // 01.
                        byte[] param7 = new byte[5];

                        param7[0] = HIDXpressType.U32;

                        param7[1] = (byte)((int)input);

                        param7[2] = (byte)(((int)input) >> 8);

                        param7[3] = (byte)(((int)input) >> 16);

                        param7[4] = (byte)(((int)input) >> 24);

                        buffer = param7;
                        break;

                    case NeoParameters.SAMPLE_RATE:              // uint8 types
                    case NeoParameters.BOARD_REVISION:
                        byte[] param8 = new byte[2];

                        param8[0] = HIDXpressType.U8;

                        // Only the low 8 bits of input are sent. For example, 300 is sent as 44.
                        param8[1] = (byte)((int)input);

                        buffer = param8;

                        break;

                    default:
                        // Parameters with no case here get a NULL-typed value.
                        byte[] param9 = new byte[2];

                        param9[0] = HIDXpressType.NULL;

                        buffer = param9;

                        break;
                }

                // The value goes out in a second report, without the write-enable header. Byte 1
                // of the reply, after the report byte, is returned as the HIDXpressResult.
                if (WriteFramed(buffer) == false)
                {
                    throw new IOException("HID Write Failed: Unable to write to the HID Device");
                }
                result = Read();

                // Return the result of the write:  HIDXpressResult
                return result[1];
            }
            else
            {
                return result[1];
            }
        }

        /// <summary>
        /// Internal function: Writes buffer using HID link layer protocol to device
        /// </summary>
        /// <param name="buffer">Buffered data using the HID link layer protocol</param>
        /// <returns>Returns true if successful</returns>
        public bool Write(byte[] buffer)
        {
            // Sends one 65-byte report as is, with no framing. Every failure throws, so this
            // method never returns false.
            Hid.OutputReportViaInterruptTransfer oReport = new Hid.OutputReportViaInterruptTransfer();

            if (!oReport.Write(buffer, WriteHandle))
            {
                int error = Marshal.GetLastWin32Error();
                // This is expected from an Interrupt transfer, it means the write is waiting for completion asynchrously 
                if (ERROR_IO_PENDING == error)
                    throw new IOException("HID Write Failed: Write is pending completion asynchronously. (" + error + " 0x" + error.ToString("X") + ")");
                if (ERROR_OPERATION_ABORTED == error)
                    throw new IOException("HID Write Failed: Cancelled I/O operation! (" + error + " 0x" + error.ToString("X") + ")");
                // This can happen if there is too much traffice on the bus, or another transfer has been started
                if ((ERROR_NOT_ENOUGH_MEMORY == error) || (ERROR_INVALID_USER_BUFFER == error))
                    throw new IOException("HID Write Failed: There are too many outstanding asynchronous I/O requests. (" + error + " 0x" + error.ToString("X") + ")");
                // The device is no longer connected to the USB bus.  The handles to the device are invalid
                if (ERROR_DEVICE_NOT_CONNECTED == error)
                    throw new IOException("HID Write Failed: The device is not connected.  (" + error + " 0x" + error.ToString("X") + ")");
                // An operation encountered a physical error on the device
                if (ERROR_IO_DEVICE == error)
                    throw new IOException("HID Write Failed: The request could not be performed because of an I/O device error. (" + error + " 0x" + error.ToString("X") + ")");
                // This occurs when the reportin pipe can not be located
                if (ERROR_FILE_NOT_FOUND == error)
                    throw new IOException("HID Write Failed: The system cannot find the file specified. (" + error + " 0x" + error.ToString("X") + ")");
                // Another error, that could indicate the device needs to be re-enumerated by the host
                if (ERROR_GEN_FAILURE == error)
                    throw new IOException("HID Write Failed: A device attached to the system is not functioning. (" + error + " 0x" + error.ToString("X") + ")");
                // An undefined error has occurred
                throw new IOException("HID Write Failed: System Error Code (" + error + " 0x" + error.ToString("X") + ")");
            }
            else
            {
                // Write was successful
                return true;
            }
        }

        /// <summary>
        /// Internal function: Writes buffer framed with the HID link layer protocol
        /// </summary>
        /// <param name="buffer">Buffered data to write (not framed)</param>
        /// <returns>Returns true on success</returns>
        public bool WriteFramed(byte[] buffer)
        {
            // CCIT-CRC Calculation 
            byte[] text = new byte[65];
            // Offset 1 leaves report byte 0 as 0. The CRC covers only the unframed value, not that
            // leading byte.
            buffer.CopyTo(text, 1);
            int crc = _crc.ComputeChecksum(buffer);
            // The CRC follows the data high byte first. For example, 0xABCD is sent as AB, CD. The
            // value plus its 2 CRC bytes must fit in 64 bytes.
            text[buffer.Length + 1] = (byte)(crc / 256); // Upper (MSB)
            text[buffer.Length + 2] = (byte)(crc % 256); // Lower (LSB) so CRC[n-2] RS CRC[n-1]

            Hid.OutputReportViaInterruptTransfer oReport = new Hid.OutputReportViaInterruptTransfer();

            return oReport.Write(text, WriteHandle);
        }

        /// <summary>
        /// Reads a buffer from the HID device using the HID link layer protocol
        /// The result variable is set to null on a failure, and the function returns a 
        ///   HIDXpressResult error code.
        /// On success, 0 is returned.
        /// </summary>
        /// <param name="parameter">The variable to read</param>
        /// <param name="result">The result of the read operation</param>
        /// <param name="type">The type of data that was read</param>
        /// <returns>A HIDXpressResult type</returns>
        public int HIDRead(int parameter, out object result, out int type)
        {
            // Initialize to defaults
            result = null;
            type = -1;

            // A read request is opcode, parameter id, then the id inverted, the same shape as the
            // write-enable request.
            byte[] buffer = new byte[65];

            buffer[1] = 0x3F;
            buffer[2] = (byte)parameter;
            buffer[3] = (byte)~buffer[2];

            if (Write(buffer) == false)
            {
                throw new IOException("Unable to write to the HID Device!");
            }
            Thread.Sleep(10);

            byte[] returnData = null;

            // Read always returns a new array, so in practice this loop runs only once.
            while (returnData == null)
            {
                returnData = Read();
                Thread.Sleep(10);
            }

            // The status byte in the reply follows HIDXpressResult. Any status other than 0 leaves
            // result null and type -1.
            switch (returnData[1])
            {
                case HIDXpressResult.OK:               // Successfull read
                    // The type byte in the reply follows HIDXpressType. The payload starts at byte
                    // 3.
                    switch (returnData[2])
                    {
                        case HIDXpressType.NULL:       // Null type
                            {
                                type = HIDXpressType.NULL;
                            }
                            break;

                        case HIDXpressType.U8:       // Unsigned Byte
                            {
                                type = HIDXpressType.U8;
                                int i = returnData[3];
                                result = i;
                            }
                            break;

                        case HIDXpressType.I8:       // Signed Byte
                            {
                                type = HIDXpressType.I8;
                                int i = returnData[3];
                                if (i > 127)
                                {
                                    // Two's complement. For example, 0xFF becomes -1.
                                    i = i - 256;
                                }
                                result = i;
                            }
                            break;

                        case HIDXpressType.U16:       // Unsigned Unit16
                            {
                                type = HIDXpressType.U16;
                                int i = returnData[3] + returnData[4] * 256;
                                result = i;
                            }
                            break;

                        case HIDXpressType.I16:       // Signed Unit16
                            {
                                type = HIDXpressType.I16;
                                // BitConverter uses the host's byte order, which is little-endian
                                // on Windows. That matches the order the device sends.
                                int iSigned = System.BitConverter.ToInt16(returnData, 3);

                                result = iSigned;
                            }
                            break;

                        case HIDXpressType.U32:       // Unsigned Unit32
                            {
                                type = HIDXpressType.U32;
                                // Widened to Int64 so callers receive a signed 64-bit type.
                                Int64 i = System.BitConverter.ToUInt32(returnData, 3);

                                result = i;
                            }
                            break;

                        case HIDXpressType.I32:       // Signed Unit32
                            {
                                type = HIDXpressType.I32;
                                Int32 i = System.BitConverter.ToInt32(returnData, 3);

                                result = i;
                            }
                            break;

                        case HIDXpressType.U64:       // Unsigned Unit64
                            {
                                type = HIDXpressType.U64;
                                UInt64 i = System.BitConverter.ToUInt64(returnData, 3);

                                result = i;
                            }
                            break;

                        case HIDXpressType.I64:       // Signed Unit64
                            {
                                type = HIDXpressType.I64;
                                Int64 i = System.BitConverter.ToInt64(returnData, 3);

                                result = i;
                            }
                            break;

                        case HIDXpressType.CSTRING:       // String C
                            {
                                type = HIDXpressType.CSTRING;
                                result = "";
                                // Stop at the end of the buffer if we don't see a 0 termination
                                for (int i = 3; i < returnData.Length && returnData[i] != 0x00; i++)
                                {
                                    // Each byte is mapped straight to a character, so only
                                    // single-byte characters come back unchanged.
                                    result += System.Char.ConvertFromUtf32(Convert.ToInt16(returnData[i]));
                                }
                            }
                            break;

                        case HIDXpressType.BUFFER:       // Buffered Data
                            {
                                // The type is reported, but result stays null for buffered data.
                                type = HIDXpressType.BUFFER;
                                // We can not currently support this, it would have to be a handler defined in a wrapping class
                                // As a result, it should not be marshaled here.
                            }
                            break;

                        case HIDXpressType.ENUM:      // Enumeration type
                            {
                                type = HIDXpressType.ENUM;
                                // Enumerations come back as 16 bits, low byte first, even though
                                // writes set only the low byte.
                                int i = returnData[3] + returnData[4] * 256;
                                result = i;
                            }
                            break;

                        case HIDXpressType.BOOL:      // Boolean type
                            {
                                type = HIDXpressType.BOOL;
                                bool b = false;
                                // Only the exact value 1 reads as true. Any other nonzero byte
                                // reads as false.
                                if (1 == returnData[3])
                                {
                                    b = true;
                                }
                                result = b;
                            }
                            break;

                        case HIDXpressType.DATETIME:      // DateTime type
                            {
                                type = HIDXpressType.DATETIME;
                                int month  = returnData[3];
                                int day    = returnData[4];
                                // The year comes back as an offset from 2000, the same as on
                                // write.
                                int year   = returnData[5] + 2000;
                                int hour   = returnData[6];
                                int minute = returnData[7];
                                int second = returnData[8];

                                try
                                {
                                    DateTime d = new DateTime(year, month, day, hour, minute, second);
                                    result = d;
                                }
                                catch
                                {
                                    // An impossible date, such as month 0, becomes
                                    // DateTime.MinValue instead of throwing.
                                    result = DateTime.MinValue;
                                }
                            }
                            break;

                        default:      // Invalid, unstandard, data type
                            {
                                type = -1;
                                result = null;
                            }
                            break;
                    }
                    break;

                case HIDXpressResult.INVALID_ID:            // Invalid ID
                    // Invalid ID
                    result = null;  // Null Return
                    break;

                case HIDXpressResult.ACCESS_DENIED:               // Access Denied
                    // Access Denied
                    result = null;  // Null Return
                    break;

                case HIDXpressResult.WRONG_TYPE:               // Wrong Type
                    // Wrong type
                    result = null;  // Null Return
                    break;

                case HIDXpressResult.OUT_OF_RANGE:               // Out of Range
                    // Out of range
                    result = null;  // Null Return
                    break;

                case HIDXpressResult.BAD_CRC:               // Bad CRC
                    // Bad CRC
                    result = null;  // Null Return
                    break;

                case HIDXpressResult.NOT_SUPPORTED:               // Not Supported
                    // Not Supported
                    result = null;
                    break;

                case HIDXpressResult.UNKNOWN_ERROR:               // Unknown Error
                    // Unknown error
                    result = null;  // Null Return
                    break;

                default:              // Uncovered errors
                    // Uncovered error
                    result = null;  // Null Return
                    break;
            }

            return returnData[1];
        }

        /// <summary>
        /// Internal function: Read the response buffer from the HID Device
        /// </summary>
        /// <returns></returns>
        public byte[] Read()
        {
            // Create a new InputReport object using the default parameters:
            // ReportID = 0
            // BufferLength = 64
            // ReportType = Input
            Hid.InputReportViaInterruptTransfer oInputReportViaInterruptTransfer = new Hid.InputReportViaInterruptTransfer();
            // Initialize the bDataReceived boolean to false to reinit the Report object for a new report
            bool bDataReceived = false;
            bool bMessageWasCancelled = false;

            // The buffer is always a new 65-byte array. If no report arrives, its contents depend
            // on how the transfer class fills it.
            byte[] buffer = new byte[65];

            oInputReportViaInterruptTransfer.Read(Handle, ReadHandle, WriteHandle, ref bDataReceived, ref buffer, ref bMessageWasCancelled);

            return buffer;
        }
        #endregion
    }
}
