/*
 * Exercises Device commands against a simulated unit: a plugged unit folder with a volume, mounted
 * by an in-process HIDMountService and read and written over HID. The constructor plugs the unit,
 * starts the mount service, finds the device by its HID path and waits until the volume is
 * mounted. Dispose works in the reverse order: it stops the service and waits for the mount to go
 * before the unit folder is removed. Tests set up a recording by writing HID parameters and volume
 * files directly, then check what initialize, download, firmware update and the initialize
 * template dialog make of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using DetectBranoRenHID;
using HIDXpress;
using Newtonsoft.Json;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests.Window
{
    /// <summary>The Devices tab's commands on a simulated unit whose volume the mount service mounts.</summary>
    public class DeviceCommandsTests : IDisposable
    {
        /// <summary>
        /// Exposes the service's protected start and stop so the test can run it without a service
        /// host.
        /// </summary>
        class MountService : HIDMountService
        {
            public void Start() { OnStart(new string[0]); }
            public void StopService() { OnStop(); }
        }

        /// <summary>
        /// The unit's serial, which the template test expects as the subject name after UpdateName.
        /// </summary>
        const string serial = "NEO1A00000042";
        readonly Units units = new Units();
        readonly MountService mount = new MountService();
        readonly string unit, output = Path.Combine(Path.GetTempPath(), "downloads-" + Guid.NewGuid().ToString("N"));
        readonly Device device;

        public DeviceCommandsTests()
        {
            // Plug returns the unit's folder; the empty mounted marker written into its volume is
            // what the constructor then looks for through the device's volume folder.
            unit = units.Plug("unit", serial);
            File.WriteAllText(Path.Combine(unit, "volume", "mounted"), "");
            mount.Start();
            // Exactly one HID device must lie under this test's units folder.
            device = new Device(HIDXpressManager.GetDevices().Single(h => h.Path.Contains(units.Folder)));
            device.Refresh();
            // VolumeFolder can throw IOException before the mount exists, and that counts as not
            // mounted yet.
            Units.WaitFor(() => { try { return File.Exists(Path.Combine(device.VolumeFolder, "mounted")); } catch (IOException) { return false; } });
        }

        public void Dispose()
        {
            mount.StopService();
            // The unit's folder goes only once no mount point leads into it any more.
            string devices = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ActiLife", "Devices");
            // The unit folder is removed only after the mounted marker has vanished from every
            // folder under the shared devices folder.
            Units.WaitFor(() => !new DirectoryInfo(devices).GetDirectories().Any(d => File.Exists(Path.Combine(d.FullName, "mounted"))));
            units.Dispose();
            if (Directory.Exists(output))
                Directory.Delete(output, true);
        }

        [Fact]
        public void InitializeWritesTheSettingsAndErasesTheRecording()
        {
            // A nonzero data size gives Initialize a recording to erase.
            Assert.Equal(HIDXpressResult.OK, device.Hid.HIDWrite(NeoParameters.ACTIVITY_DATA_SIZE, 600));
            var start = new DateTime(2027, 3, 1, 9, 30, 0);
            device.Initialize(start, null, 50, "Subject Ünder " + new string('x', 80));
            Assert.Equal(start, device.StartDateTime);
            Assert.Equal(50, device.EpochLengthInSeconds);
            // The non-ASCII Ü becomes ? and the name is cut to MaxSubjectNameLength; after the
            // 14-character prefix, that leaves the length minus 14 x's.
            Assert.Equal("Subject ?nder " + new string('x', Device.MaxSubjectNameLength - 14), device.Name);
            Assert.Equal(0, device.EpochCount);
            Assert.Equal("Initialized", device.Status);
        }

        [Fact]
        public void DownloadCopiesTheUnitsBytesAndWritesTheAgd()
        {
            // 60 s at 30 Hz, then bytes past the recorded size that must not be copied.
            var activity = new List<byte>();
            for (int i = 0; i < 30 * 60; i++)
                foreach (short value in new short[] { (short)(i % 2 == 0 ? 1000 : -1000), 0, (short)i })
                    activity.AddRange(BitConverter.GetBytes(value));
            // The 12 trailing bytes lie past ACTIVITY_DATA_SIZE and must not reach the download.
            File.WriteAllBytes(Path.Combine(unit, "volume", "activity.bin"), activity.Concat(new byte[12]).ToArray());
            File.WriteAllBytes(Path.Combine(unit, "volume", "lux.bin"), new byte[] { 1, 2, 3, 4 });
            File.WriteAllBytes(Path.Combine(unit, "volume", "battery.bin"), new byte[] { 9, 8 });
            var start = new DateTime(2027, 3, 1, 9, 0, 0);
            foreach (var value in new Dictionary<int, object> { { NeoParameters.ACTIVITY_DATA_SIZE, activity.Count }, { NeoParameters.LUX_DATA_SIZE, 4 },
                { NeoParameters.BATTERY_DATA_SIZE, 2 }, { NeoParameters.START_DATETIME, start } })
                Assert.Equal(HIDXpressResult.OK, device.Hid.HIDWrite(value.Key, value.Value));
            // The grid's Recorded Time and Memory: samples of three Int16, and the streams' bytes in started MB.
            device.Refresh();
            // 10800 activity bytes at 6 bytes per sample give 1800 samples.
            Assert.Equal(30 * 60, device.EpochCount);
            // 10800 + 4 + 2 bytes is one started MB.
            Assert.Equal(1, device.MemorySize);
            bool created = false;
            device.DeviceAGDCreated += d => created = true;

            // With 15-second epochs, the 60 seconds give four epochs, the last starting at 45 s.
            device.Download(output, 3, 15);
            Assert.True(created);
            Assert.Equal(DeviceLastOperation.DownloadCompleted, device.LastOperation);
            using (ZipArchive zip = ZipFile.OpenRead(Directory.GetFiles(output, "*.gt3x").Single()))
            using (var copy = new MemoryStream())
            {
                zip.GetEntry("activity.bin").Open().CopyTo(copy);
                // The archive holds exactly the recorded bytes, without the trailing 12.
                Assert.Equal(activity, copy.ToArray());
                Assert.Equal(2, zip.GetEntry("battery.bin").Length);
            }
            var agd = new AGDdata(device._downloadFilename);
            List<AGDEpoch> epochs = agd.ReadEpochs();
            Assert.Equal(4, epochs.Count);
            Assert.Equal(start.AddSeconds(45), epochs[3].Time);
            // Each 15 s epoch: 450 samples 1000 mg from their mean, over 30 Hz.
            Assert.Equal(15000, epochs[0].Axis1);
            // Axis 2 was written as zeros throughout.
            Assert.Equal(0, epochs[0].Axis2);
        }

        [Fact]
        public void FirmwareGoesThroughTheVolumeAndAWrongCrcIsRefused()
        {
            string image = Path.Combine(units.Folder, "2.0.1.bin");
            File.WriteAllBytes(image, Enumerable.Range(0, 500).Select(i => (byte)i).ToArray());
            Assert.Equal(HIDXpressResult.OK, device.UpdateFirmware(image));
            // The displayed version comes from the image's file name.
            Assert.Equal("2.0.1", device.FirmwareDisplay);

            // The correct checksum with its lowest bit flipped is sent, so the update that follows
            // is refused.
            ushort crc = new CCITTCRC(InitialCrcValue.NonZero1).ComputeChecksum(File.ReadAllBytes(image));
            Assert.Equal(HIDXpressResult.OK, device.Hid.HIDWrite(NeoParameters.DEVICE_FIRMWARE_UPDATE_CRC, crc ^ 1));
            Assert.Equal(HIDXpressResult.BAD_CRC, device.Hid.HIDWrite(NeoParameters.DEVICE_FIRMWARE_UPDATE, "2.0.1.bin"));
        }

        [Fact]
        public void ATemplateSavedAndLoadedFillsTheDialog()
        {
            var devices = new List<Device> { device };
            // A template with a start, 80 as the sample rate and one subject name, and no stop.
            var first = new InitializeDevicesNames(devices, new InitializeTemplate { startDateTime = new DateTime(2027, 5, 2, 7, 0, 0), sampleRate = 80, subjectNames = new List<string> { "P01" } });
            // Round-trips the template through JSON, as a saved template file would be.
            string json = JsonConvert.SerializeObject(Main.TemplateFrom(first, "study"));
            var again = new InitializeDevicesNames(devices, JsonConvert.DeserializeObject<InitializeTemplate>(json));
            Assert.Equal(new DateTime(2027, 5, 2, 7, 0, 0), again.Start);
            Assert.Null(again.Stop);
            Assert.Equal(80, again.SampleRate);
            Assert.Equal(new[] { "P01" }, again.SubjectNames);

            // UpdateName is static; after the call the second dialog's subject name is the unit's
            // serial and the static changesMade flag is set.
            InitializeDevicesNames.UpdateName(1, 1, 0);
            Assert.Equal(new[] { serial }, again.SubjectNames);
            Assert.True(InitializeDevicesNames.changesMade);
            first.Dispose();
            again.Dispose();
        }
    }
}
