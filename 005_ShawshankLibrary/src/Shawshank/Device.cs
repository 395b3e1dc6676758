/*
 * Wraps one unit reached through a HID device handle. The constructor sets defaults for a
 * connected unit, Refresh reads its parameters one by one and flags the device grid for update,
 * and Identify sends a single write. Every read and write checks the returned status and throws
 * IOException on anything but OK, so a Refresh that fails part way leaves the properties read
 * before the failure updated. The two events let the owner answer questions and hear that an AGD
 * file was created; with no handler, AskUser counts as yes.
 */
using System;
using System.IO;
using System.Linq;
using HIDXpress;

namespace Shawshank
{
    /// <summary>
    /// One plugged unit, read over its HID link: what the device grid shows and what the commands use.
    /// </summary>
    public partial class Device
    {
        /// <summary>
        /// Indexed by the DEVICE_STATE value; a value past the end is shown as "State n".
        /// </summary>
        static readonly string[] stateNames = { "Idle", "Initialized", "Recording", "Stopped" };

        public Device(HIDXpressDevice hid)
        {
            Hid = hid;
            HID = true;
            Functioning = true;
            AllowInteraction = true;
            deviceType = DeviceType.GT3XPlus;
            // Defaults to three axes until something else sets Mode.
            Mode = new ModeWord { NumberAxis = 3 };
            Status = "Connected";
            SerialNumber = Name = FirmwareDisplay = BlackListedReason = _downloadFilename = "";
        }

        public HIDXpressDevice Hid { get; private set; }

        public bool HID { get; set; }
        public bool Functioning { get; set; }
        public bool AllowInteraction { get; set; }
        public bool SetCheckBox { get; set; }
        public bool UpdateDeviceGrid { get; set; }
        public bool UpdateDownloadGrid { get; set; }
        public bool GotFirstReportStatus { get; set; }
        public bool CreateClinicalReport { get; set; }
        public bool BlackListed { get; set; }
        public string BlackListedReason { get; set; }
        public string SerialNumber { get; set; }
        public string Status { get; set; }
        public string Name { get; set; }
        public string FirmwareDisplay { get; set; }
        public string _downloadFilename { get; set; }
        public DeviceType deviceType { get; set; }
        public DeviceLastOperation LastOperation { get; set; }
        public Filter FilterType { get; set; }
        public double BatteryLevel { get; set; }
        public int EpochLengthInSeconds { get; set; }
        public int MemorySize { get; set; }
        public long EpochCount { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime StopDateTime { get; set; }
        public ModeWord Mode { get; set; }
        public int Progress { get; set; }
        public int GT3XPlusDownloadAxis { get; set; }

        public event DeviceMessageBoxDelegate DeviceMessageBox;

        public event DeviceDelegate DeviceAGDCreated;

        /// <summary>Reads the unit's parameters; throws IOException when the unit refuses or does not answer.</summary>
        public void Refresh()
        {
            // Each cast assumes the runtime type of the object Read returns; a different type
            // throws InvalidCastException.
            SerialNumber = (string)Read(NeoParameters.SERIAL_NUMBER);
            FirmwareDisplay = (string)Read(NeoParameters.FIRMWARE_VERSION);
            // The raw reading is divided by 1000, so 4100 becomes 4.1.
            BatteryLevel = (int)Read(NeoParameters.ADC_BATTERY) / 1000.0;
            EpochLengthInSeconds = (int)Read(NeoParameters.SAMPLE_RATE);
            // ACTIVITY_DATA_SIZE is in bytes: three Int16 per sample.
            EpochCount = (long)Read(NeoParameters.ACTIVITY_DATA_SIZE) / 6;
            // The recorded streams' bytes, in MB; a part of one counts as one.
            MemorySize = (int)Math.Ceiling(streamSizes.Sum(size => Convert.ToInt64(Read(size))) / (1024.0 * 1024));
            StartDateTime = (DateTime)Read(NeoParameters.START_DATETIME);
            StopDateTime = (DateTime)Read(NeoParameters.STOP_DATETIME);
            Name = (string)Read(NeoParameters.SUBJECT_NAME);
            int state = (int)Read(NeoParameters.DEVICE_STATE);
            Status = state < stateNames.Length ? stateNames[state] : "State " + state;
            // Set only after every read has succeeded.
            GotFirstReportStatus = true;
            UpdateDeviceGrid = true;
        }

        /// <summary>Blinks the unit's LED.</summary>
        public void Identify()
        {
            int status = Hid.HIDWrite(NeoParameters.LED_TEST, true);
            if (status != HIDXpressResult.OK)
                throw new IOException("The unit refused LED_TEST (status " + status + ").");
        }

        object Read(int parameter)
        {
            object value;
            int type;
            // HIDRead also reports the value's type, which is discarded here; callers cast the
            // object themselves.
            int status = Hid.HIDRead(parameter, out value, out type);
            if (status != HIDXpressResult.OK)
                throw new IOException("The unit refused parameter " + parameter + " (status " + status + ").");
            return value;
        }

        internal bool AskUser(string description, string header, bool question)
        {
            // The handler is copied to a local first so it cannot become null between the check
            // and the call. Having no subscriber means the answer is yes.
            var ask = DeviceMessageBox;
            return ask == null || ask(description, header, question);
        }

        internal void OnAGDCreated()
        {
            // The same local copy keeps an unsubscribe between the null check and the call from
            // causing a NullReferenceException.
            var created = DeviceAGDCreated;
            if (created != null)
                created(this);
        }
    }
}
