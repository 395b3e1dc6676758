using System;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A fresh folder of simulated HID units (stubs/HID) for one test.</summary>
    public class Units : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "units-" + Guid.NewGuid().ToString("N"));

        public Units()
        {
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("HIDXPRESS_UNITS", Folder);
        }

        public string Plug(string name, string serial)
        {
            string unit = Path.Combine(Folder, name);
            Directory.CreateDirectory(Path.Combine(unit, "volume"));
            File.WriteAllText(Path.Combine(unit, "serial"), serial);
            return unit;
        }

        /// <summary>Up to 30 s: under Mono a new in-process service host answers its first request only once the thread pool has grown past the threads its listeners hold.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }
    }
}
