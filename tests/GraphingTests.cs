/*
 * Each test builds a three-day .agd of one-minute epochs and a hidden Main window, then drives the
 * window's private graphing members through reflection. LoadGraphFile must run first, since the
 * charts, labels and enabled controls checked afterwards all come from it. Field and Call look
 * members up by name, so renaming a member in Main breaks these tests at run time, not at compile
 * time. The licence test changes a static lite-mode flag shared with other tests and puts it back
 * when it ends.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests.Window
{
    /// <summary>The Graphing tab on a made-up three-day .agd of one-minute epochs with inclinometer data.</summary>
    public class GraphingTests : IDisposable
    {
        static readonly DateTime first = new DateTime(2026, 6, 1);
        readonly string file = Path.Combine(Path.GetTempPath(), "graph-" + Guid.NewGuid().ToString("N") + ".agd");
        /// <summary>
        /// Each test gets its own window, which Dispose releases along with the file.
        /// </summary>
        readonly Main main = new Main();

        public GraphingTests()
        {
            // Counts 100, 200 and 300 a minute on the three days; on the first day standing
            // 08:00-09:59, sitting 10:00-15:59, lying 22:00-23:59 and off otherwise.
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "60" }, { "axisCount", "3" } },
                Enumerable.Range(0, 3 * 1440).Select(m =>
                {
                    DateTime t = first.AddMinutes(m);
                    // Only the first day gets an hour; the -1 on later days leaves all four
                    // inclinometer columns at zero.
                    int hour = m < 1440 ? t.Hour : -1;
                    return new AGDEpoch
                    {
                        Time = t, Axis1 = 100 * (m / 1440 + 1), Steps = 2,
                        InclineStanding = hour >= 8 && hour < 10 ? 60 : 0, InclineSitting = hour >= 10 && hour < 16 ? 60 : 0,
                        InclineLying = hour >= 22 ? 60 : 0, InclineOff = hour >= 0 && (hour < 8 || (hour >= 16 && hour < 22)) ? 60 : 0
                    };
                }));
        }

        public void Dispose()
        {
            main.Dispose();
            File.Delete(file);
        }

        T Field<T>(string name)
        {
            // GetField returns null for a name Main lacks, so a misspelled name fails here with a
            // NullReferenceException.
            return (T)typeof(Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
        }

        void Call(string name, params object[] args)
        {
            typeof(Main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
        }

        [Fact]
        public void DayChartsScalesAndCutPointLines()
        {
            Call("LoadGraphFile", file);
            Chart[] charts = Field<Chart[]>("graphCharts");
            // There is one chart per day of data.
            Assert.Equal(3, charts.Length);
            Assert.All(new[] { "chkGraphShowCutPoints", "chkGraphEqualAxis", "graphActScale", "cmdSaveNotes" }, name => Assert.True(Field<Control>(name).Enabled, name));
            // Without a fixed scale, each chart's axis follows its own day, and the third day
            // counts 300 a minute.
            Assert.Equal(300, charts[2].ChartAreas["act"].AxisY.Maximum);

            Field<NumericUpDown>("graphActScale").Value = 500;
            Field<CheckBox>("chkGraphEqualAxis").Checked = true;
            Field<CheckBox>("chkGraphShowCutPoints").Checked = true;
            // The array is read again because the changed settings may replace it.
            charts = Field<Chart[]>("graphCharts");
            // The equal-axis setting applies the 500 scale to all three days.
            Assert.All(charts, c => Assert.Equal(500, c.ChartAreas["act"].AxisY.Maximum));
            // Freedson 1998's bands start at 100, 1952, 5725 and 9499 counts a minute; one-minute epochs keep them.
            Assert.Equal(new[] { 100.0, 1952, 5725, 9499 }, charts[0].Series.Where(s => s.Name.StartsWith("Cut ")).Select(s => s.Points[0].YValues[0]));

            string pdf = Path.ChangeExtension(file, ".pdf");
            Call("WriteGraphPDF", pdf, true);
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            File.Delete(pdf);
            // Each day's long date must appear in the PDF's extracted text, in the current
            // culture's format.
            Assert.All(Enumerable.Range(0, 3), d => Assert.Contains(first.AddDays(d).ToLongDateString(), text));
        }

        /// <summary>A control's own visibility (Visible also asks its parents, and this window is not shown; Mono keeps it in is_visible).</summary>
        static bool Shown(Control control)
        {
            return (bool)typeof(Control).GetField("is_visible", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        [Fact]
        public void LiteModeHidesTheGraphsAndALicenceShowsOnlyWhatItHid()
        {
            try
            {
                // The lite flag is static, so the finally block sets it back to true for whatever
                // runs next.
                MiscOperators.ActiLifeLite = true;
                // ApplyLicence runs before the file loads, so the charts are created while lite
                // mode is on.
                Call("ApplyLicence");
                Call("LoadGraphFile", file);
                Chart[] charts = Field<Chart[]>("graphCharts");
                Assert.DoesNotContain(charts, Shown);
                // Nor is the file's inclinometer view shown.
                Assert.False(Shown(Field<Control>("inclinometerPanel")));

                MiscOperators.ActiLifeLite = false;
                Call("ApplyLicence");
                Assert.All(charts, c => Assert.True(Shown(c)));
                Assert.True(Shown(Field<Control>("inclinometerPanel")));
                // Controls hidden for other reasons stay hidden: turning lite mode off reveals
                // only what lite mode hid.
                Assert.False(Shown(Field<Label>("lblLoadingSleep")));
                Assert.False(Shown(Field<PictureBox>("imgNotPro4")));
            }
            finally
            {
                MiscOperators.ActiLifeLite = true;
            }
        }

        [Fact]
        public void TheInclinometerDayAndSavedNotes()
        {
            Call("LoadGraphFile", file);
            // Standing is 2 of 24 hours, which is 8.33 %, shown to one decimal.
            Assert.Equal("8.3%", Field<Label>("lblStandingPercent").Text);
            // Sitting from 10:00 to 15:59 makes six full hours.
            Assert.Equal("06:00:00", Field<Label>("lblIncTotalSitting").Text);
            // The unit is off for 8 hours before 08:00 and for 6 hours from 16:00 to 21:59: 14 of
            // 24 hours, or 58.3 %, shown as a whole number.
            Assert.Equal("58%", Field<Label>("labelIncNotWorn").Text);

            Field<RichTextBox>("txtInclinometerNotes").Text = "Wore it in the pool.";
            Call("cmdSaveNotes_Click", null, EventArgs.Empty);
            // Reading the file anew shows that the note was written into the .agd and not only
            // kept in the window.
            Assert.Equal("Wore it in the pool.", new AGDdata(file).Notes);
        }
    }
}
