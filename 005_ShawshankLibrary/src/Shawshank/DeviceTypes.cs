namespace Shawshank
{
    public enum DeviceType { GT3XPlus, ActiSleepPlus }

    public enum DeviceLastOperation { None, Initialized, Downloading, DownloadCompleted }

    public enum Filter { Normal, LowFrequencyExtension }

    /// <summary>Entries of the device action log.</summary>
    public enum DeviceActionsLog { AddedToQueue, Removed, Refreshed, Identified }

    public delegate void DeviceDelegate(Device device);

    public delegate void DeviceStatusDelegate(Device device, string status, System.Exception exception);

    /// <summary>Asks the user something about a device; true when answered with OK.</summary>
    public delegate bool DeviceMessageBoxDelegate(string description, string header, bool question);
}
