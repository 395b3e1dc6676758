using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using HIDXpress;

namespace Shawshank
{
    /// <summary>
    /// The Devices tab's commands on one unit. Recordings and firmware images cross the unit's
    /// volume, which the mount service (003) mounts under CommonApplicationData/ActiLife/Devices.
    /// </summary>
    public partial class Device
    {
        /// <summary>The unit's recorded streams on its volume, in the order of their size parameters.</summary>
        public static readonly string[] StreamFiles = { "activity.bin", "lux.bin", "battery.bin" };
        static readonly int[] streamSizes = { NeoParameters.ACTIVITY_DATA_SIZE, NeoParameters.LUX_DATA_SIZE, NeoParameters.BATTERY_DATA_SIZE };

        /// <summary>A subject name, in ASCII, as much as one report carries.</summary>
        public const int MaxSubjectNameLength = 60;

        /// <summary>Where the mount service mounted the unit's volume (\\?\Volume{GUID}\ → Devices\GUID).</summary>
        public string VolumeFolder
        {
            get
            {
                string volume = Hid.VolumePath ?? "";
                int open = volume.IndexOf('{'), close = volume.IndexOf('}');
                if (open < 0 || close < open)
                    throw new IOException("The unit has no volume.");
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ActiLife", "Devices", volume.Substring(open + 1, close - open - 1));
                if (!Directory.Exists(folder))
                    throw new IOException("The unit's volume is not mounted (" + folder + "); is the mount service running?");
                return folder;
            }
        }

        /// <summary>Writes one value; the unit's status, OK or the reason it refused.</summary>
        int Write(int parameter, object value)
        {
            return Hid.HIDWrite(parameter, value);
        }

        /// <summary>
        /// Sets the clock, sample rate, start (and stop) and subject name, erases the recording and
        /// arms the unit. A refusal ends it with the unit's status in Status.
        /// </summary>
        public void Initialize(DateTime start, DateTime? stop, int sampleRate, string subjectName)
        {
            string name = new string(Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(subjectName ?? "")).Take(MaxSubjectNameLength).ToArray());
            var writes = new List<KeyValuePair<int, object>>
            {
                new KeyValuePair<int, object>(NeoParameters.CURRENT_DATETIME, DateTime.Now),
                new KeyValuePair<int, object>(NeoParameters.SAMPLE_RATE, sampleRate),
                new KeyValuePair<int, object>(NeoParameters.START_DATETIME, start),
                new KeyValuePair<int, object>(NeoParameters.STOP_DATETIME_ENABLE, stop.HasValue),
            };
            if (stop.HasValue)
                writes.Add(new KeyValuePair<int, object>(NeoParameters.STOP_DATETIME, stop.Value));
            writes.Add(new KeyValuePair<int, object>(NeoParameters.SUBJECT_NAME, name));
            foreach (int size in streamSizes)
                writes.Add(new KeyValuePair<int, object>(size, 0));
            writes.Add(new KeyValuePair<int, object>(NeoParameters.DEVICE_STATE, 1));
            foreach (var write in writes)
            {
                int status = Write(write.Key, write.Value);
                if (status != HIDXpressResult.OK)
                {
                    Status = "Initialize refused (parameter " + write.Key + ", status " + status + ")";
                    UpdateDeviceGrid = true;
                    return;
                }
            }
            Refresh();
        }

        /// <summary>
        /// Copies the unit's recorded streams into a .gt3x (a zip of them and an info text) in the
        /// folder; with axes above 0 the .agd of those epochs too, which becomes _downloadFilename.
        /// </summary>
        public void Download(string folder, int axes, int epochLengthInSeconds)
        {
            Refresh();
            LastOperation = DeviceLastOperation.Downloading;
            Status = "Downloading...";
            Progress = 0;
            UpdateDeviceGrid = true;
            string volume = VolumeFolder;
            Directory.CreateDirectory(folder);
            string baseName = Path.Combine(folder, SerialNumber + "_" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss", CultureInfo.InvariantCulture));
            byte[] activity = new byte[0];
            using (ZipArchive zip = ZipFile.Open(baseName + ".gt3x", ZipArchiveMode.Create))
            {
                for (int i = 0; i < StreamFiles.Length; i++)
                {
                    long size = Convert.ToInt64(Read(streamSizes[i]));
                    byte[] bytes = new byte[size];
                    using (FileStream stream = File.OpenRead(Path.Combine(volume, StreamFiles[i])))
                        for (int read = 0, got; read < size; read += got)
                            if ((got = stream.Read(bytes, read, (int)(size - read))) == 0)
                                throw new IOException(StreamFiles[i] + " is shorter than the unit says (" + size + " bytes).");
                    using (Stream entry = zip.CreateEntry(StreamFiles[i]).Open())
                        entry.Write(bytes, 0, bytes.Length);
                    if (i == 0)
                        activity = bytes;
                    Progress = 30 * (i + 1);
                }
                using (var info = new StreamWriter(zip.CreateEntry("info.txt").Open()))
                    foreach (string line in new[] { "Serial Number: " + SerialNumber, "Firmware: " + FirmwareDisplay, "Battery Voltage: " + BatteryLevel.ToString(CultureInfo.InvariantCulture),
                                                    "Sample Rate: " + EpochLengthInSeconds, "Start Date: " + StartDateTime.Ticks, "Stop Date: " + StopDateTime.Ticks, "Subject Name: " + Name })
                        info.WriteLine(line);
            }
            _downloadFilename = baseName + ".gt3x";
            if (axes > 0)
            {
                List<AGDEpoch> epochs = RawConverter.ToEpochs(RawConverter.ReadActivity(activity), StartDateTime, EpochLengthInSeconds, epochLengthInSeconds, axes);
                AGDWriter.Write(baseName + ".agd", new Dictionary<string, string>
                {
                    { "epochLength", epochLengthInSeconds.ToString(CultureInfo.InvariantCulture) }, { "axisCount", axes == 1 ? "1" : "3" },
                    { "subjectName", Name }, { "serialNumber", SerialNumber }
                }, epochs);
                _downloadFilename = baseName + ".agd";
            }
            GT3XPlusDownloadAxis = axes;
            Progress = 100;
            LastOperation = DeviceLastOperation.DownloadCompleted;
            Status = "Downloaded";
            UpdateDeviceGrid = true;
            OnAGDCreated();
        }

        /// <summary>Puts a firmware image on the volume and asks the unit to take it; the unit's status.</summary>
        public int UpdateFirmware(string file)
        {
            File.Copy(file, Path.Combine(VolumeFolder, Path.GetFileName(file)), true);
            int status = Write(NeoParameters.DEVICE_FIRMWARE_UPDATE_CRC, (int)new CCITTCRC(InitialCrcValue.NonZero1).ComputeChecksum(File.ReadAllBytes(file)));
            if (status == HIDXpressResult.OK)
                status = Write(NeoParameters.DEVICE_FIRMWARE_UPDATE, Path.GetFileName(file));
            Refresh();
            if (status != HIDXpressResult.OK)
                Status = "Firmware update refused (status " + status + ")";
            return status;
        }

        /// <summary>Every parameter the unit answers, by name.</summary>
        public List<KeyValuePair<string, string>> ReadAllParameters()
        {
            var values = new List<KeyValuePair<string, string>>();
            foreach (var field in typeof(NeoParameters).GetFields().Where(f => f.IsLiteral).OrderBy(f => (int)f.GetValue(null)))
            {
                object value;
                int type;
                if (Hid.HIDRead((int)field.GetValue(null), out value, out type) == HIDXpressResult.OK && value != null)
                    values.Add(new KeyValuePair<string, string>(field.Name, Convert.ToString(value, CultureInfo.InvariantCulture)));
            }
            return values;
        }
    }
}
