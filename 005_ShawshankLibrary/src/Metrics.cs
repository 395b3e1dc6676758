/*
 * Keeps a working copy of four device counters: the constructor reads them from the shared
 * settings instance, callers change the properties, and Save writes them back and stores the whole
 * settings set.
 */
namespace ShawshankLibrary
{
    /// <summary>Counts of what the program has seen, for the usage report; kept in settings across starts.</summary>
    public class Metrics
    {
        public Metrics()
        {
            // This is a one-time copy, so later changes made to the settings are not seen here.
            var settings = Properties.Settings.Default;
            DeviceCountLifeTime = settings.DeviceCountLifeTime;
            DeviceCountHIDLifeTime = settings.DeviceCountHIDLifeTime;
            DeviceCountUSBXpressLifeTime = settings.DeviceCountUSBXpressLifeTime;
            DeviceErrors = settings.DeviceErrors;
        }

        public int DeviceCountLifeTime { get; set; }
        public int DeviceCountHIDLifeTime { get; set; }
        public int DeviceCountUSBXpressLifeTime { get; set; }
        public int DeviceErrors { get; set; }

        public void Save()
        {
            var settings = Properties.Settings.Default;
            settings.DeviceCountLifeTime = DeviceCountLifeTime;
            settings.DeviceCountHIDLifeTime = DeviceCountHIDLifeTime;
            settings.DeviceCountUSBXpressLifeTime = DeviceCountUSBXpressLifeTime;
            settings.DeviceErrors = DeviceErrors;
            // This also stores every other user setting that is pending in the shared instance.
            settings.Save();
        }
    }
}
