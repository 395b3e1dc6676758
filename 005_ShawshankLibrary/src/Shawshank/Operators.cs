using System;
using System.IO;

namespace Shawshank
{
    /// <summary>
    /// The program's log files: errors and what happened to each device, under the user's application data.
    /// </summary>
    public static class Operators
    {
        /// <summary>A file handed to the running program (by a second start) for it to open.</summary>
        public static string PipeFilename = "";

        public static string LogFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ActiLife", "Logs"); }
        }

        public static void AddErrorToLogFile(Exception exception)
        {
            Append("errors.log", exception.ToString());
        }

        public static void DeviceActionLog(Device device, DeviceActionsLog action)
        {
            Append("devices.log", device.SerialNumber + " " + action);
        }

        static void Append(string file, string text)
        {
            Directory.CreateDirectory(LogFolder);
            lock (typeof(Operators))
                File.AppendAllText(Path.Combine(LogFolder, file), DateTime.Now.ToString("s") + " " + text + Environment.NewLine);
        }
    }
}
