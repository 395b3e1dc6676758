using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Shawshank;
using ShawshankLibrary;
using SourceGrid;
using Xunit;

namespace Tests.Window
{
    public class MainWindowTests
    {
        static T Ui<T>(Control control, Func<T> read)
        {
            return (T)control.Invoke(read);
        }

        [Fact]
        public void StartShowsPluggedUnitsAndReportsAFailedRead()
        {
            using (var units = new Units())
            {
                units.Plug("a", "NEO1A12345678");
                Exception failure = null;
                var ui = new Thread(() =>
                {
                    try { typeof(Main).Assembly.EntryPoint.Invoke(null, null); }
                    catch (Exception e) { failure = e; }
                });
                ui.SetApartmentState(ApartmentState.STA);
                ui.Start();
                Units.WaitFor(() => Application.OpenForms.OfType<Main>().Any() || failure != null);
                Assert.Null(failure);
                Main main = Application.OpenForms.OfType<Main>().Single();
                var grid = (Grid)typeof(Main).GetField("gridDevices", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                try
                {
                    Units.WaitFor(() => Ui(main, () => grid.RowsCount == 2 && "NEO1A12345678".Equals(grid[1, 2].Value)));
                    Assert.Equal("1.0.0", Ui(main, () => grid[1, 5].Value));
                    Assert.EndsWith("1 Devices Connected", Ui(main, () => main.Text));

                    Directory.Delete(Path.Combine(units.Folder, "a"), true);
                    Units.WaitFor(() => Ui(main, () => grid.RowsCount == 1));

                    // A unit that answers its battery level as text fails its first read.
                    string bad = units.Plug("b", "NEO1B00000000");
                    Directory.CreateDirectory(Path.Combine(bad, "params"));
                    File.WriteAllBytes(Path.Combine(bad, "params", "22"), new byte[] { 9, 0 });
                    Units.WaitFor(() => Application.OpenForms.OfType<DeviceProblemView>().Any(v => Ui(v, () => v.ProblemCount) == 1));
                }
                finally
                {
                    main.Invoke(new Action(main.Close));
                    ui.Join(10000);
                }
                Assert.Null(failure);
            }
        }
    }
}
