/*
 * Builds a two-day .agd of 30-second epochs with still nights and one short stir, then checks
 * sleep scoring, per-period statistics, automatic scoring and the sleep tab of the Main window.
 * SleepScoreCalculation must be scored with an algorithm index before Statistics or AutoScore read
 * it, and indexes 0 and 1 give different figures. The tab test drives the window's private members
 * through reflection and reads the sleep-time label that each action refreshes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests.Window
{
    /// <summary>Sleep scoring on a made-up two-night .agd of 30-second epochs.</summary>
    public class SleepTests : IDisposable
    {
        static readonly DateTime noon = new DateTime(2026, 5, 4, 12, 0, 0);
        readonly string file = Path.Combine(Path.GetTempPath(), "sleep-" + Guid.NewGuid().ToString("N") + ".agd");
        /// <summary>
        /// A new calculation is made for each test from the file written in the constructor.
        /// </summary>
        SleepScoreCalculation sleep;

        public SleepTests()
        {
            // Still from 23:00 to 07:00 each night but for 3 minutes of 300 counts at 02:00 on the first; 500 counts a minute awake.
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "30" }, { "axisCount", "1" } },
                Enumerable.Range(0, 2 * 2880).Select(h =>
                {
                    DateTime t = noon.AddSeconds(30 * h);
                    // The stir falls on the morning after the first night, from 02:00 to 02:02:59.
                    bool night = t.Hour >= 23 || t.Hour < 7, stir = t.Date == noon.Date.AddDays(1) && t.Hour == 2 && t.Minute < 3;
                    // 150 counts per 30 s is 300 a minute, and 250 per 30 s is 500 a minute.
                    return new AGDEpoch { Time = t, Axis1 = stir ? 150 : night ? 0 : 250 };
                }));
            sleep = new SleepScoreCalculation(new AGDdata(file));
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        static SleepTime Night(int day, int inHour = 22, int inMinute = 50)
        {
            // Getting out of bed is always at 07:10 the next morning, so with the default in-bed
            // time of 22:50 the period lasts 500 minutes.
            return new SleepTime { InBedTime = noon.Date.AddDays(day).AddHours(inHour).AddMinutes(inMinute), OutBedTime = noon.Date.AddDays(day + 1).AddHours(7).AddMinutes(10) };
        }

        [Fact]
        public void SadehAndColeKripkeFiguresOfANight()
        {
            sleep.Score(0);
            SleepPeriodStatistics sadeh = sleep.Statistics(Night(0));
            // Falling asleep at 23:05 after going to bed at 22:50 gives a latency of 15 minutes,
            // and 464 of the 500 minutes in bed asleep gives 92.8 % efficiency.
            Assert.Equal(new object[] { noon.Date.AddHours(23).AddMinutes(5), 15.0, 464.0, 8.0, 1, 92.8 },
                new object[] { sadeh.Onset, sadeh.LatencyMinutes, sadeh.TotalSleepMinutes, sadeh.WASOMinutes, sadeh.Awakenings, sadeh.Efficiency });

            // Cole-Kripke: the 3 minutes of 300 counts wake 01:58 to 02:06 (weights 4 back, 2 ahead).
            sleep.Score(1);
            SleepPeriodStatistics coleKripke = sleep.Statistics(Night(0));
            // Onset comes a minute earlier here: latency 14, and 465 of 500 minutes gives 93.0 %.
            Assert.Equal(new object[] { noon.Date.AddHours(23).AddMinutes(4), 14.0, 465.0, 9.0, 1, 93.0 },
                new object[] { coleKripke.Onset, coleKripke.LatencyMinutes, coleKripke.TotalSleepMinutes, coleKripke.WASOMinutes, coleKripke.Awakenings, coleKripke.Efficiency });
            // The single awakening starts at 01:58 and lasts 9 minutes, the same 9 as the WASO
            // above.
            Assert.Equal(Tuple.Create(noon.Date.AddDays(1).AddHours(1).AddMinutes(58), 9), coleKripke.AwakeningDetails.Single());

            // A later in-bed time shortens the latency and the sleep.
            SleepPeriodStatistics later = sleep.Statistics(Night(0, 23, 30));
            // In bed at 23:30, the subject is already asleep, so the latency is 0.
            Assert.Equal(0, later.LatencyMinutes);
            // The 26 minutes of sleep from 23:04 to 23:30 now fall outside the period.
            Assert.Equal(465 - 26, later.TotalSleepMinutes);
        }

        [Fact]
        public void AutoScoreFindsBothNightsAndADaysPeriodsGoTogether()
        {
            sleep.Score(1);
            List<SleepTime> periods = sleep.AutoScore();
            // Both nights start at the scored onset of 23:04.
            Assert.Equal(new[] { noon.Date.AddHours(23).AddMinutes(4), noon.Date.AddDays(1).AddHours(23).AddMinutes(4) }, periods.Select(p => p.InBedTime));
            Assert.Equal(noon.Date.AddDays(1).AddHours(6).AddMinutes(58), periods[0].OutBedTime);

            // Removing the first day's periods leaves only the second night.
            SleepScoreCalculation.DeleteDay(periods, noon.Date);
            Assert.Equal(noon.Date.AddDays(1), periods.Single().InBedTime.Date);
        }

        [Fact]
        public void TheTabScoresAutoScoresEditsAddsAndLoadsAnotherFile()
        {
            var main = new Main();
            // These lambdas reach Main's private members by name, and a wrong name fails with a
            // NullReferenceException.
            Func<string, object> field = name => typeof(Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            Action<string, object[]> call = (name, args) => typeof(Main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
            call("LoadSleepFile", new object[] { file });
            // The loaded file makes the tools usable, the activity and lux colours too.
            Assert.All(new[] { "panelSleepAlgorithm", "cmdAutoScoreSleep", "cmdSleepAddBed", "sleepGroupBox", "cmdSaveSleepReport", "ActivityColorSleep", "LuxColorSleeping" },
                name => Assert.True(((Control)field(name)).Enabled, name));
            ((ComboBox)field("cmbSleepScoreFormula")).SelectedIndex = 1;
            // Formula index 1 gives the same 465 minutes of sleep that Score(1) gave above.
            call("cmdAutoScoreSleep_Click", new object[] { null, EventArgs.Empty });
            var periods = (ListBox)field("sleepTimesList");
            var asleep = (Label)field("lblSleepTimeAsleep");
            Assert.Equal(2, periods.Items.Count);
            Assert.Equal("Total Sleep Time (TST): 465 min", asleep.Text);
            Assert.Equal(3, ((Panel)field("dualPanel")).Controls.Count);

            // "edit..." shows the in-bed pickers in place of the label; the second click applies them.
            // (The window is not shown: the group box stands alone, so the pickers' visibility is their own.)
            ((Control)field("sleepGroupBox")).Parent = null;
            var inBedTime = (DateTimePicker)field("inBedTime");
            call("linkEditSleepInBed_LinkClicked", new object[] { null, null });
            Assert.True(inBedTime.Visible);
            Assert.False(((Label)field("lblInBedDisplay")).Visible);
            // Moving the in-bed time 30 minutes later cuts the sleep by 30: 465 - 30 = 435.
            inBedTime.Value = inBedTime.Value.AddMinutes(30);
            call("linkEditSleepInBed_LinkClicked", new object[] { null, null });
            Assert.False(inBedTime.Visible);
            Assert.Equal("Total Sleep Time (TST): 435 min", asleep.Text);

            // A period typed in the pickers is added between the nights and selected.
            DateTime nap = noon.AddDays(1);
            ((DateTimePicker)field("inBedDate")).Value = ((DateTimePicker)field("outBedDate")).Value = nap.Date;
            // The period runs two hours from noon on the day between the nights, when the data
            // count 500 a minute.
            inBedTime.Value = nap;
            ((DateTimePicker)field("outBedTime")).Value = nap.AddHours(2);
            call("cmdSleepAddBed_Click", new object[] { null, EventArgs.Empty });
            // The periods are kept in time order, so the nap lands at index 1, between the two
            // nights.
            Assert.Equal(1, periods.SelectedIndex);
            Assert.Equal(nap.ToString("g"), ((Label)field("lblInBedDisplay")).Text);
            // The nap's awake hours score no sleep.
            Assert.Equal("Total Sleep Time (TST): 0 min", asleep.Text);

            // Another file loads with its own, empty, period list.
            call("LoadSleepFile", new object[] { file });
            // Loading a file clears the period list, even when it is the same file.
            Assert.Empty(periods.Items);
            main.Dispose();
        }
    }
}
