/*
 * Reads and checks binary log records: an 8-byte header of sync byte, type, 32-bit Unix timestamp
 * and 16-bit payload size, then Size payload bytes, then one checksum byte. HeaderInfo packs and
 * unpacks the header. LogRecord.Unpack builds a record from a byte array, keeping the checksum as
 * stored, or from a stream, where it resynchronizes and accepts only a matching checksum.
 */
using System;
using System.Text;
using System.IO;

namespace Cletus {
    public class LogRecord {
        public const byte Activity = Interface.LOG_ACTIVITY;
        public const byte Battery = Interface.LOG_BATTERY;
        public const byte HeartRate = Interface.LOG_HEART_RATE;
        public const byte OpticalLight = Interface.LOG_LUX;
        public const byte Temperature = Interface.LOG_TEMPERATURE;

        public HeaderInfo Header {
            get;
            set;
        }

        public byte[] Payload {
            get;
            set;
        }

        public byte ChkSum {
            get;
            set;
        }

        /// <summary>
        /// XORs sync, type, the four timestamp bytes low first, the two size bytes low first and
        /// every payload byte, then inverts. Example: sync 0x1E, type 0x01, a timestamp converting
        /// to 0, size 0 and no payload give 0x1F, inverted to 0xE0.
        /// </summary>
        internal void CalculateChecksum() {
            ChkSum = Header.Sync;
            ChkSum ^= Header.Type;
            uint ts = DeviceUtilities.DateTime.ToUnixTime(Header.TimeStamp);

            ChkSum ^= (byte)(ts & 0xFF);
            ChkSum ^= (byte)((ts >> 8) & 0xFF);
            ChkSum ^= (byte)((ts >> 16) & 0xFF);
            ChkSum ^= (byte)((ts >> 24) & 0xFF);

            ChkSum ^= (byte)(Header.Size & 0xFF);
            ChkSum ^= (byte)((Header.Size >> 8) & 0xFF);

            for (int i = 0; i < Payload.Length; i++)
                ChkSum ^= Payload[i];

            ChkSum = (byte)~ChkSum;
        }

        public class HeaderInfo {
            public const byte SYNC = 0x1E;

            public ushort Size {
                get;
                set;
            }

            public byte Sync {
                get;
                set;
            }

            public DateTime TimeStamp {
                get;
                set;
            }

            public byte Type {
                get;
                set;
            }

            internal HeaderInfo() {
                Size = 0;
                Sync = SYNC;
                TimeStamp = DateTime.Now;
                Type = 0;
            }

            public byte[] Pack() {
                // Byte 0 sync, 1 type, 2 to 5 timestamp, 6 and 7 size, in BitConverter's machine
                // byte order; payload and checksum are not included.
                var result = new byte[8];

                result[0] = Sync;
                result[1] = Type;

                var ts = DeviceUtilities.DateTime.ToUnixTime(TimeStamp);

                Buffer.BlockCopy(BitConverter.GetBytes(ts), 0, result, 2, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(Size), 0, result, 6, 2);

                return result;
            }

            public static HeaderInfo Unpack(byte[] buf, int offset = 0) {
                // Reads the same layout with no sync check; buf must hold at least offset + 8
                // bytes.
                var result = new HeaderInfo();

                result.Sync = buf[offset];
                result.Type = buf[offset + 1];
                var ts = BitConverter.ToUInt32(buf, offset + 2);
                result.TimeStamp = DeviceUtilities.DateTime.FromUnixTime(ts);
                result.Size = BitConverter.ToUInt16(buf, offset + 6);

                return result;
            }

            public static HeaderInfo Unpack(Stream stream) {
                var reader = new BinaryReader(stream);

                var result = new HeaderInfo();

                // Bytes are discarded until the sync value appears; at the end of the stream
                // ReadByte throws EndOfStreamException.
                do {
                    result.Sync = reader.ReadByte();
                } while (SYNC != result.Sync);

                result.Type = reader.ReadByte();

                var ts = reader.ReadUInt32();
                result.TimeStamp = DeviceUtilities.DateTime.FromUnixTime(ts);

                result.Size = reader.ReadUInt16();

                return result;
            }
        }

        public static LogRecord Unpack(byte[] buf, int offset = 0) {
            // buf must hold offset + 8 + Size + 1 bytes; the checksum byte is stored as read and
            // not compared here.
            var result = new LogRecord();

            result.Header = LogRecord.HeaderInfo.Unpack(buf, offset);

            result.Payload = new byte[result.Header.Size];
            Buffer.BlockCopy(buf, offset + 8, result.Payload, 0, result.Payload.Length);

            result.ChkSum = buf[offset + 8 + result.Header.Size];

            return result;
        }

        /// <summary>
        /// The stream must be seekable. When the payload and checksum run past the end of the stream,
        /// the checksum does not match or Type is 9 or more, the record is treated as a false sync:
        /// reading resumes one byte after the previous start position. The loop only ends on a
        /// valid record or when the end of the stream throws.
        /// </summary>
        public static LogRecord Unpack(Stream stream) {
            var reader = new BinaryReader(stream);
            var result = new LogRecord();

            while (true) {
                // Saved so a rejected record is retried one byte later, not after its claimed
                // length.
                var pos = stream.Position;

                // The same result object is reused on each try; Header, Payload and ChkSum are
                // overwritten every pass.
                result.Header = LogRecord.HeaderInfo.Unpack(stream);

                // ReadBytes returns fewer bytes near the end instead of throwing, which the length
                // test catches. Example: a false header at position 100 claiming Size 500 with 20
                // bytes left yields 20 bytes, so reading restarts at 101.
                result.Payload = reader.ReadBytes(result.Header.Size);

                if (result.Payload.Length == result.Header.Size && stream.Position < stream.Length) {
                    result.CalculateChecksum();

                    var chksum = reader.ReadByte();

                    if (result.ChkSum == chksum && Interface.MAX_LOG_TYPE > result.Header.Type)
                        break;
                }

                stream.Seek(pos + 1, SeekOrigin.Begin);
            }

            return result;
        }
    }
}
