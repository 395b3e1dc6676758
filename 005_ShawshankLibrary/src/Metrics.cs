namespace ShawshankLibrary
{
    /// <summary>Counts of what the program has seen, for the usage report.</summary>
    public class Metrics
    {
        public int DeviceCountLifeTime { get; set; }
        public int DeviceCountHIDLifeTime { get; set; }
        public int DeviceCountUSBXpressLifeTime { get; set; }
        public int DeviceErrors { get; set; }
    }
}
