using System;
using System.IO;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests
{
    /// <summary>The licence check and the Help menu's service calls against the refusing stand-in.</summary>
    public class LicenceTests : IDisposable
    {
        readonly string meta = Path.GetTempFileName(), releases = Path.GetTempFileName();
        readonly LicenceServer.LicenceServer server;

        public LicenceTests()
        {
            server = new LicenceServer.LicenceServer(meta, releases, "http://127.0.0.1:8751/");
        }

        public void Dispose()
        {
            server.Dispose();
            File.Delete(meta);
            File.Delete(releases);
        }

        [Fact]
        public void NoKeyPassesTheCheck()
        {
            var protection = new ProtectionInterface(true);
            Assert.Equal(ProductKeyStatus.Invalid, protection.Status);
            Assert.True(MiscOperators.ActiLifeLite);
            Assert.Equal("MissingProductKey", protection.LastAnswer);

            Assert.False(protection.Activate("ABCD-EFGH-IJKL-MNOP"));
            Assert.Equal("InvalidProductKey", protection.LastAnswer);
            Assert.Equal(ProductKeyStatus.Invalid, protection.Status);
            Assert.Equal("", ProtectionInterface.ProductKey);
            Assert.False(protection.Deactivate());

            server.Dispose();
            Assert.False(protection.Activate("ABCD-EFGH-IJKL-MNOP"));
            Assert.StartsWith("No answer", protection.LastAnswer);
        }

        [Fact]
        public void CheckForUpdatesAndSendData()
        {
            Assert.Contains("up to date", Updates.Check(new Version(1, 0, 0, 0)));
            File.WriteAllLines(releases, new[] { "1.0.0.0\tFirst", "2.5.0.0\tFaster downloads" });
            Assert.Contains("up to date", Updates.Check(new Version(2, 5, 0, 0)));
            string answer = Updates.Check(new Version(1, 0, 0, 0));
            Assert.Contains("Version 2.5.0.0 is available", answer);
            Assert.Contains("Faster downloads", answer);

            Assert.Equal("Success", new ProtectionInterface(false).SendMeta("{\"DeviceErrors\":3}"));
            Assert.Equal("{\"DeviceErrors\":3}", File.ReadAllText(meta).Trim());
        }
    }
}
