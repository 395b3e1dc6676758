namespace ShawshankLibrary
{
    /// <summary>The subject names given to units before they are initialized.</summary>
    public static class InitializeDevicesNames
    {
        public static bool changesMade;

        /// <summary>Sets the name cell from the serial number (0), the device info (1), or clears it (2).</summary>
        public static void UpdateName(int row, int column, int source)
        {
        }
    }
}
