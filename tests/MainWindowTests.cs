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

        /// <summary>Closes the message box of this caption once it shows, and answers its text.</summary>
        static string CloseBox(Main main, string caption)
        {
            Form box = null;
            Units.WaitFor(() => (box = Ui(main, () => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != main && f.Text == caption))) != null);
            // Mono's message box keeps its text in this field.
            var text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
            box.Invoke(new Action(box.Close));
            return text;
        }

        [Fact]
        public void StartShowsPluggedUnitsAndReportsAFailedRead()
        {
            using (var units = new Units())
            {
                units.Plug("a", "NEO1A12345678");
                string template = Path.Combine(units.Folder, "night.agt");
                File.WriteAllText(template, "{\"name\":\"Night study\",\"sampleRate\":60}");
                Exception failure = null;
                var ui = new Thread(() =>
                {
                    try { typeof(Main).Assembly.EntryPoint.Invoke(null, new object[] { new[] { template } }); }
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
                    // The file named at start is opened: a template is loaded.
                    Assert.Contains("Night study", CloseBox(main, "Success!"));
                    Assert.Equal("Night study", MiscOperators.currentTemplate.name);

                    // Ctrl+Shift+T shows the testing menus; an exception on the window's thread is reported and the window runs on.
                    typeof(Main).GetMethod("Main_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, new KeyEventArgs(Keys.T | Keys.Control | Keys.Shift) });
                    var testing = (ToolStripMenuItem)typeof(Main).GetField("exceptionTestingToolStripMenuItem", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    Assert.True(Ui(main, () => testing.Visible));
                    // Clicked while the window handles a message (its paint), as a menu click is.
                    PaintEventHandler click = null;
                    click = (o, e) => { main.Paint -= click; testing.DropDownItems[0].PerformClick(); };
                    main.Invoke(new Action(() => { main.Paint += click; main.Invalidate(); }));
                    Assert.Contains("a general exception", CloseBox(main, "Unhandled Exception"));

                    // The serial number can show before the rest of the unit's first read: wait for its firmware too.
                    Units.WaitFor(() => Ui(main, () => grid.RowsCount == 2 && "NEO1A12345678".Equals(grid[1, 2].Value) && "1.0.0".Equals(grid[1, 5].Value)));
                    Assert.EndsWith("1 Devices Connected", Ui(main, () => main.Text));

                    // After its grid updates, each click on the unit's checkbox reaches the commands at once: enabled while it is checked.
                    var init = (ToolStripItem)typeof(Main).GetField("toolStripInit", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    MethodInfo mouseClick = typeof(Control).GetMethod("OnMouseClick", BindingFlags.NonPublic | BindingFlags.Instance);
                    var box = new MouseEventArgs(MouseButtons.Left, 1, 5, Ui(main, () => grid.Rows[0].Height) + 5, 0);
                    Units.WaitFor(() => Ui(main, () => ((Device)grid.Rows[1].Tag).SetCheckBox));
                    for (int n = 0; n < 2; n++)
                        Assert.True(Ui(main, () => { mouseClick.Invoke(grid, new object[] { box }); return init.Enabled == (bool)grid[1, 0].Value; }));

                    Directory.Delete(Path.Combine(units.Folder, "a"), true);
                    Units.WaitFor(() => Ui(main, () => grid.RowsCount == 1));

                    // A unit that answers its battery level as text fails its first read.
                    string bad = units.Plug("b", "NEO1B00000000");
                    Directory.CreateDirectory(Path.Combine(bad, "params"));
                    File.WriteAllBytes(Path.Combine(bad, "params", "22"), new byte[] { 9, 0 });
                    Units.WaitFor(() => Application.OpenForms.OfType<DeviceProblemView>().Any(v => Ui(v, () => v.ProblemCount) == 1));
                    // The problem window lives on the window's thread, the one thread that runs a message loop.
                    Assert.False(Ui(main, () => Application.OpenForms.OfType<DeviceProblemView>().Single().InvokeRequired));
                }
                finally
                {
                    main.Invoke(new Action(() => typeof(Main).GetMethod("removeTemplateToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { main, EventArgs.Empty })));
                    main.Invoke(new Action(main.Close));
                    ui.Join(10000);
                }
                Assert.Null(failure);
                // The save on close keeps the defaults of settings nobody changed: a fresh read finds them.
                var settings = (System.Configuration.ApplicationSettingsBase)Activator.CreateInstance(typeof(Main).Assembly.GetType("ShawshankLibrary.Properties.Settings"), true);
                Assert.Equal("https://support.thebranoren.com/", settings["SupportAddress"]);
                Assert.Equal(60, settings["DownloadEpochLength"]);
            }
        }
    }
}
