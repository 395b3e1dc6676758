/*
 * Runs a LicenceServer on a local port for each test, fed from three temporary files: the metadata
 * it receives, the release list it offers and the blacklist it serves. The tests exercise the
 * product-key check, the update check, sending data and the blacklist download against this
 * server. Dispose stops the server before deleting the files. The key test stops the server early
 * to see how an unanswered request is reported.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using HIDXpress;
using Shawshank;
using ShawshankLibrary.ActiLifeBlackListService;
using ShawshankLibrary;
using Xunit;

namespace Tests
{
    /// <summary>The licence check and the Help menu's service calls against the refusing stand-in.</summary>
    public class LicenceTests : IDisposable
    {
        readonly string meta = Path.GetTempFileName(), releases = Path.GetTempFileName(), blocked = Path.GetTempFileName();
        readonly LicenceServer.LicenceServer server;

        public LicenceTests()
        {
            // GetTempFileName has already created the three files empty, so the server starts with
            // files to serve and to write into.
            server = new LicenceServer.LicenceServer(meta, releases, "http://127.0.0.1:8751/", blocked);
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(meta);
            File.Delete(releases);
            File.Delete(blocked);
        }

        [Fact]
        public void NoKeyPassesTheCheck()
        {
            var protection = new ProtectionInterface(true);
            // With no key stored, the check finds the key missing and falls back to lite mode.
            Assert.Equal(ProductKeyStatus.Invalid, protection.Status);
            Assert.True(MiscOperators.ActiLifeLite);
            Assert.Equal("MissingProductKey", protection.LastAnswer);

            Assert.False(protection.Activate("ABCD-EFGH-IJKL-MNOP"));
            Assert.Equal("InvalidProductKey", protection.LastAnswer);
            Assert.Equal(ProductKeyStatus.Invalid, protection.Status);
            // A refused key is not stored.
            Assert.Equal("", ProtectionInterface.ProductKey);
            Assert.False(protection.Deactivate());

            // Once the server is stopped, the next request fails with a 'No answer' message
            // instead of a refusal.
            server.Dispose();
            Assert.False(protection.Activate("ABCD-EFGH-IJKL-MNOP"));
            Assert.StartsWith("No answer", protection.LastAnswer);
        }

        [Fact]
        public void CheckForUpdatesAndSendData()
        {
            // The program carries its project's version: a release list of that version alone is no update.
            File.WriteAllLines(releases, new[] { "1.0.0.0\tFirst" });
            // Each line of the release file holds a version and its notes, separated by a tab.
            Assert.Contains("up to date", Updates.Check(typeof(Main).Assembly.GetName().Version));
            File.WriteAllLines(releases, new[] { "1.0.0.0\tFirst", "2.5.0.0\tFaster downloads" });
            // A program already at the newest listed version is up to date.
            Assert.Contains("up to date", Updates.Check(new Version(2, 5, 0, 0)));
            string answer = Updates.Check(new Version(1, 0, 0, 0));
            // An older program is offered the newest version together with its notes.
            Assert.Contains("Version 2.5.0.0 is available", answer);
            Assert.Contains("Faster downloads", answer);

            Assert.Equal("Success", new ProtectionInterface(false).SendMeta("{\"DeviceErrors\":3}"));
            // The server writes the sent JSON unchanged into the metadata file.
            Assert.Equal("{\"DeviceErrors\":3}", File.ReadAllText(meta).Trim());
        }

        [Fact]
        public void TheBlacklistServicesListMarksAUnit()
        {
            // The local blacklist file lives outside the test folder, so its content is kept and
            // restored, or the file is deleted if there was none before.
            string local = Blacklist.LocalFile, kept = File.Exists(local) ? File.ReadAllText(local) : null;
            try
            {
                using (FileStream file = File.Create(blocked))
                    new XmlSerializer(typeof(BlacklistDevice[])).Serialize(file, new[] { new BlacklistDevice { SerialNumber = "NEO1B00000007", Reason = "Recalled" } });
                var blacklist = new Blacklist(true);
                // The download runs in the background, and the test waits for its finished flag.
                Units.WaitFor(() => blacklist.BlackListFinished);
                Assert.Equal(0, blacklist.bErrors.Length);

                var listed = new Device(new HIDXpressDevice()) { SerialNumber = "NEO1B00000007" };
                var other = new Device(new HIDXpressDevice()) { SerialNumber = "NEO1B00000008" };
                blacklist.Mark(listed);
                blacklist.Mark(other);
                Assert.True(listed.BlackListed);
                Assert.Equal("Recalled", listed.BlackListedReason);
                // A listed unit is marked with its reason and may no longer be used.
                Assert.False(listed.AllowInteraction);
                Assert.False(other.BlackListed);

                // An .abl that does not parse leaves the list as it was.
                File.WriteAllText(blocked, "not a list");
                blacklist.ReplaceBlacklistFile(blocked);
                blacklist.Mark(other = new Device(new HIDXpressDevice()) { SerialNumber = "NEO1B00000007" });
                Assert.True(other.BlackListed);
            }
            finally
            {
                if (kept == null)
                    File.Delete(local);
                else
                    File.WriteAllText(local, kept);
            }
        }
    }
}
