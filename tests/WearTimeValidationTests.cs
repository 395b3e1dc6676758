using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests.Window
{
    /// <summary>The Wear Time Validation tab's rules on a made-up two-day .agd of one-minute epochs.</summary>
    public class WearTimeValidationTests : IDisposable
    {
        static readonly DateTime monday = new DateTime(2026, 1, 5);
        readonly string file = Path.Combine(Path.GetTempPath(), "wtv-" + Guid.NewGuid().ToString("N") + ".agd");
        readonly string copy = Path.Combine(Path.GetTempPath(), "wtv-" + Guid.NewGuid().ToString("N") + ".agd");
        AGDdata agd;
        List<AGDEpoch> epochs;

        public WearTimeValidationTests()
        {
            // Worn 08:00-19:59 on both days; a one-minute spike at 02:00; on day 1 axis 2 alone
            // moves 22:00-22:29; on day 2 counts of 50 from 12:00 to 13:59.
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "60" }, { "axisCount", "3" } },
                Enumerable.Range(0, 2 * 1440).Select(m =>
                {
                    int t = m % 1440;
                    int a = t >= 480 && t < 1200 ? 500 : t == 120 ? 300 : 0;
                    if (m >= 1440 && t >= 720 && t < 840)
                        a = 50;
                    return new AGDEpoch { Time = monday.AddMinutes(m), Axis1 = a, Axis2 = m < 1440 && t >= 1320 && t < 1350 ? 500 : a };
                }));
            agd = new AGDdata(file);
            epochs = agd.ReadEpochs();
        }

        public void Dispose()
        {
            File.Delete(file);
            File.Delete(copy);
        }

        WearTimeResult Rule(double threshold = 0, bool vm = false, int ignoreWear = 0, int dayWear = 0)
        {
            return WearTimeValidation.NonWearRule(agd, epochs, 60, 2, threshold, vm, ignoreWear, dayWear);
        }

        [Fact]
        public void RunSelectedKeepsTheWearWindowsAndListsAFileOnce()
        {
            var main = new Main();
            Action<string, object[]> call = (name, args) => typeof(Main).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, args);
            call("InitializeWearTimeValidation", new object[0]);
            var grid = (SourceGrid.Grid)typeof(Main).GetField("gridWearTimeValidation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            int rows = grid.RowsCount;
            // A copy without the optional wearPeriods table (../shared/AGD.md), run before the file.
            File.Copy(file, copy);
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + copy))
            using (var command = new System.Data.SQLite.SQLiteCommand("DROP TABLE wearPeriods", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            call("AddWTVFiles", new object[] { new[] { copy, file, file }, false });
            Assert.Equal(rows + 2, grid.RowsCount);
            for (int r = 1; r < rows; r++)
                grid[r, (int)WTVColumnName.use].Value = false;
            call("cmdWearTimeValidationResults_Click", new object[] { null, EventArgs.Empty });
            string[] files = { copy, file };
            for (int i = 0; i < files.Length; i++)
            {
                Assert.Equal("2", grid[rows + i, (int)WTVColumnName.wearPeriods].Value);
                Assert.Equal(new[] { monday.AddHours(8), monday.AddDays(1).AddHours(8) }, new AGDdata(files[i]).wtvStartTimes);
            }
            call("cmdRemoveDatasetFromWearTimeValidation_Click", new object[] { null, EventArgs.Empty });
            main.Dispose();
        }

        [Fact]
        public void TheNonWearRuleAndItsOptions()
        {
            // Defaults: the night spike is tolerated; the counts of 50 are wear.
            WearTimeResult result = Rule();
            Assert.Equal(new[] { monday.AddHours(8).Ticks, monday.AddDays(1).AddHours(8).Ticks }, result.WearStartTicks);
            Assert.Equal(2 * 720, result.WearLength.TotalMinutes);
            Assert.Equal(3, result.NonWearPeriods);

            // Counts at or below the threshold are zeros: the two hours of 50 become non-wear.
            result = Rule(threshold: 100);
            Assert.Equal(3, result.WearStartTicks.Count);
            Assert.Equal(2 * 720 - 120, result.WearLength.TotalMinutes);

            // The vector magnitude sees axis 2's half hour.
            result = Rule(vm: true);
            Assert.Equal(3, result.WearStartTicks.Count);
            Assert.Equal(monday.AddHours(22).Ticks, result.WearStartTicks[1]);
            Assert.Equal(2, Rule(vm: true, ignoreWear: 60).WearStartTicks.Count);

            // A day with less wear than asked for is invalid.
            result = Rule(threshold: 100, dayWear: 700);
            Assert.Equal(new[] { true, false }, result.Days.Select(d => d.Valid));
            Assert.True(result.Valid);
        }

        [Fact]
        public void TheScreeningRulesValidDays()
        {
            // Hours with at least 10% non-zero epochs: 12 a day (the 02:00 spike is one minute).
            WearTimeResult result = WearTimeValidation.ScreeningRule(agd, epochs, true, 10, 0, 0, 0, 12, 2, 2, 0);
            Assert.Equal(new[] { 12.0, 12.0 }, result.Days.Select(d => d.WearTime.TotalHours));
            Assert.True(result.Valid);
            Assert.Equal(new[] { monday.AddHours(19).AddMinutes(59).Ticks }, result.WearStopTicks.Take(1));

            // Counts below 100 are zeros and no run of 30 zero minutes is allowed: day 2 keeps 10 hours.
            result = WearTimeValidation.ScreeningRule(agd, epochs, false, 0, 30, 100, 0, 12, 1, 1, 0);
            Assert.Equal(new[] { true, false }, result.Days.Select(d => d.Valid));
            Assert.True(result.Valid);
            Assert.False(WearTimeValidation.ScreeningRule(agd, epochs, false, 0, 30, 100, 0, 12, 1, 0, 1).Valid);
        }
    }
}
