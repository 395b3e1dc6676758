// Stand-in for the bug tracker's submit service (FogBugz's BugReport): records each report as a text
// file under $BUG_REPORTS (default <temp>/bug-reports) instead of sending it. Compiled into DataVaultClient.
using System;
using System.IO;

namespace FogBugz
{
    public static class BugReport
    {
        public static string Folder
        {
            get { return Environment.GetEnvironmentVariable("BUG_REPORTS") ?? Path.Combine(Path.GetTempPath(), "bug-reports"); }
        }

        public static void Submit(string url, string userName, string project, string area, string email,
            bool forceNewBug, string defaultMessage, string description, string extraInformation)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Path.Combine(Folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-") + Guid.NewGuid().ToString("N") + ".txt"),
                "Project: " + project + "\nArea: " + area + "\nFrom: " + userName + " <" + email + ">\nTitle: " + description + "\n\n" + extraInformation);
        }
    }
}
