namespace DeviceUtilities
{
    /// <summary>
    /// Device time stamps: whole seconds since 1970-01-01 on the device's wall clock, with no time-zone
    /// conversion, so they compare directly with System.DateTime.Now.
    /// </summary>
    public static class DateTime
    {
        static readonly System.DateTime epoch = new System.DateTime(1970, 1, 1);

        public static System.DateTime FromUnixTime(uint seconds)
        {
            return epoch.AddSeconds(seconds);
        }

        public static uint ToUnixTime(System.DateTime time)
        {
            return (uint)((time.Ticks - epoch.Ticks) / System.TimeSpan.TicksPerSecond);
        }
    }
}
