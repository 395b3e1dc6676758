using System;

namespace Shawshank
{
    public static class MiscOperators
    {
        /// <summary>True in Lite mode, when the licence check did not pass.</summary>
        public static bool ActiLifeLite = true;

        /// <summary>The initialization template in use, or null.</summary>
        public static InitializeTemplate currentTemplate;

        /// <summary>The charge left, as a whole percentage, for a battery voltage between 3.4 V (empty) and 4.2 V (full).</summary>
        public static string GetBatteryPercentString(double volts)
        {
            return ((int)Math.Round(Math.Max(0, Math.Min(1, (volts - 3.4) / 0.8)) * 100)).ToString();
        }

        /// <summary>Days, hours, minutes and seconds, for example "2 days 03:04:05".</summary>
        public static string TimeSpanIntoString(TimeSpan span)
        {
            return (span.Days > 0 ? span.Days + (span.Days == 1 ? " day " : " days ") : "") + span.ToString(@"hh\:mm\:ss");
        }

        public static void OpenAGDViewerByFilename(string filename, int top, int left)
        {
        }
    }
}
