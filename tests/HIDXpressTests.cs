/*
 * Exercises the HIDXpress layer on units made by Units: the CRC, device discovery, typed parameter
 * reads and writes, refused requests, and failures after unplugging or closing. Each test plugs
 * its units inside a using block, so they go away when the test ends. GetDevices gives the devices
 * to talk to. HIDRead and HIDWrite return a result code and work with typed values. Write and Read
 * move raw 65-byte frames, and the reply's status sits at index 1.
 */
using System;
using System.IO;
using System.Text;
using HIDXpress;
using Xunit;

namespace Tests
{
    public class HIDXpressTests
    {
        [Fact]
        public void CrcMatchesTheCcittCheckValue()
        {
            // The nine ASCII digits are the conventional CRC check string, compared here against a
            // fixed expected checksum.
            Assert.Equal(0x29B1, new CCITTCRC(InitialCrcValue.NonZero1).ComputeChecksum(Encoding.ASCII.GetBytes("123456789")));
        }

        [Fact]
        public void ListsUnitsAndLeavesOutThoseWithoutVolume()
        {
            using (var units = new Units())
            {
                units.Plug("a", "NEO1");
                units.Plug("b", "NEO2");
                // The third unit loses its volume folder but stays plugged.
                Directory.Delete(Path.Combine(units.Plug("c", "NEO3"), "volume"));

                // Both counting and path lookup see all three units.
                Assert.Equal(3, HIDXpressManager.GetNumberDevices());
                var manager = new HIDXpressManager();
                manager.FindDevicePaths();
                Assert.Equal(3, manager._paths.Count);
                HIDXpressDevice[] devices = HIDXpressManager.GetDevices();
                // Only the two units that still have a volume become devices.
                Assert.Equal(2, devices.Length);
                // Volume paths take the Windows volume GUID form.
                Assert.All(devices, d => Assert.StartsWith(@"\\?\Volume{", d.VolumePath));
            }
        }

        [Fact]
        public void TypedValuesAreWrittenAndReadBack()
        {
            using (var units = new Units())
            {
                units.Plug("a", "NEO1A");
                HIDXpressDevice device = HIDXpressManager.GetDevices()[0];
                var start = new DateTime(2026, 3, 4, 5, 6, 7);
                object value;
                int type;

                // A result of 0 means success, and the serial comes back as a string typed
                // CSTRING.
                Assert.Equal(0, device.HIDRead(NeoParameters.SERIAL_NUMBER, out value, out type));
                Assert.Equal("NEO1A", value);
                Assert.Equal(HIDXpressType.CSTRING, type);

                Assert.Equal(0, device.HIDWrite(NeoParameters.SUBJECT_NAME, "Ann"));
                Assert.Equal(0, device.HIDWrite(NeoParameters.START_DATETIME, start));
                Assert.Equal(0, device.HIDWrite(NeoParameters.SAMPLE_RATE, 30));
                Assert.Equal(0, device.HIDWrite(NeoParameters.ZERO_G_OFFSET_X, 0x1234));
                Assert.Equal(0, device.HIDWrite(NeoParameters.ACTIVITY_DATA_SIZE, 0x01020304));
                Assert.Equal(0, device.HIDWrite(NeoParameters.DEVICE_STATE, 2));
                Assert.Equal(0, device.HIDWrite(NeoParameters.SLEEP_ENABLE, true));

                device.HIDRead(NeoParameters.SUBJECT_NAME, out value, out type);
                Assert.Equal("Ann", value);
                device.HIDRead(NeoParameters.START_DATETIME, out value, out type);
                Assert.Equal(start, value);
                device.HIDRead(NeoParameters.SAMPLE_RATE, out value, out type);
                Assert.Equal(30, value);
                device.HIDRead(NeoParameters.ZERO_G_OFFSET_X, out value, out type);
                Assert.Equal(0x1234, value);
                device.HIDRead(NeoParameters.ACTIVITY_DATA_SIZE, out value, out type);
                // The activity data size comes back as a long, while the other integers come back
                // as int; Assert.Equal on objects compares the boxed values, so the types must
                // match as well.
                Assert.Equal(0x01020304L, value);
                device.HIDRead(NeoParameters.DEVICE_STATE, out value, out type);
                Assert.Equal(2, value);
                device.HIDRead(NeoParameters.SLEEP_ENABLE, out value, out type);
                Assert.Equal(true, value);
            }
        }

        [Fact]
        public void RefusedRequestsReportTheUnitsStatus()
        {
            using (var units = new Units())
            {
                units.Plug("a", "NEO1");
                HIDXpressDevice device = HIDXpressManager.GetDevices()[0];
                object value;
                int type;

                // Erasing takes no value, so null is accepted, while a parameter that needs a
                // value refuses null with WRONG_TYPE.
                Assert.Equal(HIDXpressResult.OK, device.HIDWrite(NeoParameters.ERASE_EEPROM, null));
                Assert.Equal(HIDXpressResult.WRONG_TYPE, device.HIDWrite(NeoParameters.BATTERY_AT_START, null));
                // An id the unit does not know is refused on write and on read alike.
                Assert.Equal(HIDXpressResult.INVALID_ID, device.HIDWrite(99, null));
                Assert.Equal(HIDXpressResult.INVALID_ID, device.HIDRead(99, out value, out type));
                // A refused read leaves the value null.
                Assert.Null(value);

                // The request starts at index 1, and index 0 is left zero.
                byte[] request = new byte[65];
                request[1] = 0x3F;
                request[2] = NeoParameters.SERIAL_NUMBER;
                // This raw request names the serial number's id and is answered INVALID_ID.
                Assert.True(device.Write(request));
                Assert.Equal(HIDXpressResult.INVALID_ID, device.Read()[1]);
                request[1] = 0x3D;
                // This request carries the bitwise complement of the id in byte 3, and its reply
                // is read and dropped so that the next Read answers the data frame.
                request[3] = (byte)~request[2];
                device.Write(request);
                device.Read();
                byte[] frame = new byte[65];
                frame[1] = HIDXpressType.CSTRING;
                // A CSTRING frame with nothing else filled in fails its checksum.
                Assert.True(device.Write(frame));
                Assert.Equal(HIDXpressResult.BAD_CRC, device.Read()[1]);
            }
        }

        [Fact]
        public void RequestsFailOnceTheUnitIsUnpluggedOrClosed()
        {
            using (var units = new Units())
            {
                string unit = units.Plug("a", "NEO1");
                units.Plug("b", "NEO2");
                HIDXpressDevice[] devices = HIDXpressManager.GetDevices();
                object value;
                int type;

                Directory.Delete(unit, true);
                // The first unit's folder is gone, so its device reports that it is not connected.
                var unplugged = Assert.Throws<IOException>(() => devices[0].HIDRead(NeoParameters.SERIAL_NUMBER, out value, out type));
                Assert.Contains("not connected", unplugged.Message);

                devices[1].Close();
                // A second Close does not throw, but a read after closing still fails with an
                // IOException.
                devices[1].Close();
                Assert.Throws<IOException>(() => devices[1].HIDRead(NeoParameters.SERIAL_NUMBER, out value, out type));
            }
        }
    }
}
