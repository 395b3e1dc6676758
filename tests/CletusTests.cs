/*
 * Runs the Cletus library against a simulated device tree and ANT sensor folder, found through the
 * CLETUS_DEVICES and ANT_SENSORS environment variables. The constructor copies the device tree
 * into a per-test temp folder, because the connection test writes SRAM and EEPROM and then deletes
 * a device. The sensor folder and the reference log are read in place. Tests cover the example
 * program's CSV output, log record parsing and packing, the priority queue, the USB connection,
 * and the ANT finder's states through a subclass that records its callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Cletus;
using Xunit;

namespace Tests
{
    public class CletusTests : IDisposable
    {
        static readonly string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        readonly string temp = Path.Combine(Path.GetTempPath(), "cletus-" + Guid.NewGuid().ToString("N"));
        const string serial = "CLE1A23456789";

        public CletusTests()
        {
            Directory.CreateDirectory(Path.Combine(temp, "out"));
            foreach (string file in Directory.GetFiles(Path.Combine(data, "cletus-devices"), "*", SearchOption.AllDirectories))
            {
                // Stripping the source root and the separator after it leaves the relative path,
                // so the tree is rebuilt unchanged under devices.
                string copy = Path.Combine(temp, "devices", file.Substring(Path.Combine(data, "cletus-devices").Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            // Environment variables are process-wide and are set before anything opens a device,
            // so every finder in the test sees the temp copy.
            Environment.SetEnvironmentVariable("CLETUS_DEVICES", Path.Combine(temp, "devices"));
            Environment.SetEnvironmentVariable("ANT_SENSORS", Path.Combine(data, "ant-sensors"));
        }

        public void Dispose()
        {
            Directory.Delete(temp, true);
        }

        static byte[] Log()
        {
            // Reads the untouched source log, not the temp copy, so writes made by other tests
            // never change it.
            return File.ReadAllBytes(Path.Combine(data, "cletus-devices", "device1", "lun1"));
        }

        [Fact]
        public void ExampleWritesTheFirstDevicesCsvFilesAndHearsTheAntSensor()
        {
            var output = new StringWriter();
            TextWriter console = Console.Out;
            // Example prints to the console; the finally block restores the real writer even if
            // Main throws.
            Console.SetOut(output);
            try { Example.Main(new[] { Path.Combine(temp, "out") }); }
            finally { Console.SetOut(console); }

            string[] csv = File.ReadAllLines(Path.Combine(temp, "out", serial + ".csv"));
            Assert.Equal("Serial Number: " + serial, csv[1]);
            // Ten header lines come before 150 data rows in five blocks of 30, so csv[10] is the
            // first row and csv[100] the first row of the fourth block.
            Assert.Equal(10 + 5 * 30, csv.Length);
            Assert.Equal("1.000,-1.000,2.000,0,0,0", csv[10]);
            Assert.Equal("4.000,-1.000,2.000,72,250,25.3", csv[10 + 3 * 30]);
            Assert.Equal(new[] { "01/05/26 10:00:00 AM, 3.7" }, File.ReadAllLines(Path.Combine(temp, "out", serial + "_battery.csv")));
            Assert.Equal(new[] { "01/05/26 10:00:01 AM, 72" }, File.ReadAllLines(Path.Combine(temp, "out", serial + "_heartrate.csv")));
            Assert.Contains("ANT sensors heard: 305419896", output.ToString());
        }

        [Fact]
        public void FalseSyncBeforeTheRecordsLosesNone()
        {
            // The bytes placed ahead of the first record must be skipped without losing any of the
            // 150 rows the plain log yields.
            byte[] log = new byte[] { 0xFF, 0x1E, 0x00 }.Concat(Log()).ToArray();
            byte[] eeprom = File.ReadAllBytes(Path.Combine(data, "cletus-devices", "device1", "lun2"));
            var converter = new LogConverter();
            converter.Parse(new MemoryStream(eeprom), new MemoryStream(log));

            var rows = converter.GetEnumerator().ToList();
            Assert.Equal(150, rows.Count);
            Assert.Equal(72, rows[30].HeartRate);
            Assert.Equal(5f, rows[149].Axis1);
        }

        [Fact]
        public void RecordsAndHeadersUnpackAndPack()
        {
            byte[] log = Log();
            LogRecord first = LogRecord.Unpack(log);
            Assert.Equal(LogRecord.Battery, first.Header.Type);
            Assert.Equal(new DateTime(2026, 1, 5, 10, 0, 0), first.Header.TimeStamp);
            Assert.Equal(3700, BitConverter.ToInt16(first.Payload, 0));
            Assert.Equal(log.Take(8), first.Header.Pack());

            var stream = new MemoryStream(log);
            // The stream overload advances the position, so the second call reads the record at
            // offset 11, right after the first record's eight header bytes and its payload.
            LogRecord.Unpack(stream);
            LogRecord second = LogRecord.Unpack(stream);
            Assert.Equal(LogRecord.Activity, second.Header.Type);
            Assert.Equal(log.Skip(11).Take(8), LogRecord.HeaderInfo.Unpack(stream.ToArray(), 11).Pack());
            Assert.Equal(second.Header.Size, second.Payload.Length);
        }

        [Fact]
        public void QueueDequeuesInOrderPastItsFirstCapacity()
        {
            // A capacity of 4 against 5000 items forces the queue to grow many times. Seed 1 makes
            // the values repeatable, and the 0-999 range gives many ties.
            var queue = new PriorityQueue<int>(4);
            var random = new Random(1);
            int[] values = Enumerable.Range(0, 5000).Select(i => random.Next(1000)).ToArray();
            for (int i = 0; i < values.Length; i++)
                queue.Enqueue(ref values[i]);

            Assert.Equal(values.Min(), queue.Peek(0));
            var taken = new List<int>();
            while (queue.Count > 0)
                taken.Add(queue.Dequeue());
            Assert.Equal(values.OrderBy(v => v), taken);
        }

        [Fact]
        public void ConnectionReadsAndWritesTheDevice()
        {
            var finder = new UsbFinder();
            Assert.Null(finder.GetRegistryEntry(""));
            // The lower-case serial still finds the entry, while an empty or unknown serial gives
            // null rather than throwing.
            Assert.NotNull(finder.GetRegistryEntry(serial.ToLower()));
            Assert.Null(finder.Open("NOSUCHDEVICE"));

            using (UsbConnection connection = finder.Open(serial))
            {
                uint value;
                connection.Init(Interface.INIT_REQUEST_START);
                Assert.Throws<DeviceException>(() => connection.Init(99));

                connection.Put(Interface.ADDRESS_SPACE_READWRITE, Interface.VAR_SAMPLE_RATE, 100);
                connection.Get(Interface.ADDRESS_SPACE_READWRITE, Interface.VAR_SAMPLE_RATE, out value);
                Assert.Equal(100u, value);

                // Source bytes 1-3 are written at address 2, and the call returns 7, four more
                // than the payload. Writing 7 at address 0 then leaves address 1 at 0, which gives
                // 7, 0, 1, 2, 3.
                Assert.Equal(4 + 3, connection.Write(Interface.LUN_SRAM, 2, new byte[] { 9, 1, 2, 3, 9 }, 1, 3));
                connection.Write(Interface.LUN_SRAM, 0, new byte[] { 7 });
                Assert.Equal(new byte[] { 7, 0, 1, 2, 3 }, connection.Read(Interface.LUN_SRAM, 0, 5));

                byte[] sn = new byte[13];
                sn[0] = (byte)'X';
                // Serialize puts the 13 bytes at the start of the EEPROM, and Calibrate puts its
                // value at the calibration address, read back here in the machine's byte order.
                connection.Serialize(sn);
                connection.Calibrate(0x01020304);
                byte[] eeprom = connection.Read(Interface.LUN_EEPROM, 0, 2048);
                Assert.Equal(sn, eeprom.Take(13));
                Assert.Equal(0x01020304u, BitConverter.ToUInt32(eeprom, Interface.EEPROM_CALIBRATION_AREA_ADDRESS));

                // The EEPROM comes back as one chunk equal to the 2048-byte read, and the SRAM
                // only as the five bytes written so far.
                List<byte[]> chunks = connection.FastRead(Interface.LUN_EEPROM).Select(c => (byte[])c.Clone()).ToList();
                Assert.Equal(eeprom, chunks.Single());
                Assert.Equal(new byte[] { 7, 0, 1, 2, 3 }, connection.FastRead(Interface.LUN_SRAM).Single());

                // Removing the device folder under the open connection makes the next Get fail
                // with DeviceException.
                Directory.Delete(Path.Combine(temp, "devices", "device1"), true);
                Assert.Throws<DeviceException>(() => connection.Get(Interface.ADDRESS_SPACE_READONLY, Interface.VAR_LOG_SIZE, out value));
            }
        }

        /// <summary>
        /// Counts responses and records every state and the last transfer. Interlocked and the lock
        /// keep these consistent if the callbacks arrive on other threads.
        /// </summary>
        class Finder : AntFinder
        {
            public readonly List<AntState> States = new List<AntState>();
            public byte[] Transferred;
            public int Beacons;

            protected override void ChannelResponseHandler(ANT_Managed_Library.ANT_Response response)
            {
                Interlocked.Increment(ref Beacons);
                base.ChannelResponseHandler(response);
            }

            protected override void OnStateChanged()
            {
                lock (States) States.Add(State);
            }

            protected override bool HandleTransferData(byte[] d)
            {
                Transferred = d;
                return true;
            }
        }

        [Fact]
        public void SearchConnectsDownloadsTheDirectoryAndScansAgain()
        {
            var finder = new Finder();
            // No sensor answers to 999, so the search falls back to Scanning without a transfer.
            finder.Search(999);
            Units.WaitFor(() => finder.State == AntFinder.AntState.Scanning);
            Assert.Null(finder.Transferred);
            finder.EndScan();

            finder.Search(305419896);
            Units.WaitFor(() => finder.Transferred != null && finder.State == AntFinder.AntState.Scanning);
            finder.EndScan();
            Assert.Equal(File.ReadAllBytes(Path.Combine(data, "ant-sensors", "305419896", "directory")), finder.Transferred);
            Assert.Contains(AntFinder.AntState.Connected, finder.States);
        }

        [Fact]
        public void DisposingTheFinderWhileScanningClosesTheRadio()
        {
            var finder = new Finder();
            finder.BeginScan();
            Units.WaitFor(() => finder.Beacons > 0);
            finder.Dispose();
            // After Dispose, 300 ms lets responses already in flight arrive; the count must then
            // stay fixed over the next 500 ms.
            Thread.Sleep(300);
            int heard = finder.Beacons;
            Thread.Sleep(500);
            Assert.Equal(heard, finder.Beacons);
        }
    }
}
