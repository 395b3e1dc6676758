/*
 * Writes a three-hour .agd of one-minute epochs into a temp file, with two active stretches, then
 * reads it back through AGDdata and scores it with BoutData.CalculateBouts under different
 * arguments. The scoring filters live in the static MiscOperators.ScoringFilters list, so every
 * test starts and ends with that list empty. xUnit builds a fresh instance for each test, so each
 * test gets its own file name and runs between the constructor and Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shawshank;
using ShawshankLibrary;
using Xunit;

namespace Tests.Window
{
    /// <summary>Bouts of a made-up .agd (BoutData keeps the window responsive, so it runs with the window tests).</summary>
    public class BoutDataTests : IDisposable
    {
        static readonly DateTime start = new DateTime(2026, 1, 5, 8, 0, 0);
        readonly string file = Path.Combine(Path.GetTempPath(), "bouts-" + Guid.NewGuid().ToString("N") + ".agd");

        public BoutDataTests()
        {
            // 180 one-minute epochs, active (3000 counts) at minutes 20-39 and 100-129.
            var epochs = Enumerable.Range(0, 180).Select(m => new AGDEpoch
            {
                Time = start.AddMinutes(m),
                Axis1 = (m >= 20 && m < 40) || (m >= 100 && m < 130) ? 3000 : 0
            });
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "60" }, { "axisCount", "1" }, { "subjectName", "S1" } }, epochs);
            MiscOperators.ScoringFilters.Clear();
        }

        public void Dispose()
        {
            MiscOperators.ScoringFilters.Clear();
            File.Delete(file);
        }

        /// <summary>
        /// Scores with the same settings as the first test and returns only the bout start times;
        /// the 3000-count epochs fall between 1952 and 99999, and the zero epochs do not.
        /// </summary>
        static List<DateTime> Bouts(AGDdata agd, bool useWearTime, bool useFilters)
        {
            var bouts = new BoutData(agd);
            bouts.CalculateBouts(10, true, 1952, 99999, true, 2, true, useWearTime, 0, 0, false, useFilters);
            return bouts.boutStartDateTime;
        }

        [Fact]
        public void FindsTheTwoActiveStretches()
        {
            // The wearPeriods table is optional (../shared/AGD.md).
            using (var connection = new System.Data.SQLite.SQLiteConnection("Data Source=" + file))
            using (var command = new System.Data.SQLite.SQLiteCommand("DROP TABLE wearPeriods", connection))
            {
                // The connection is disposed before AGDdata opens the file, so the table is
                // already gone when the file is read.
                connection.Open();
                command.ExecuteNonQuery();
            }
            var agd = new AGDdata(file);
            Assert.True(agd.ValidFile);
            Assert.Equal(start.AddMinutes(179), agd.LastEpoch);

            var bouts = new BoutData(agd);
            bouts.CalculateBouts(10, true, 1952, 99999, true, 2, true, false, 0, 0, false, false);
            Assert.Equal(new[] { start.AddMinutes(20), start.AddMinutes(100) }, bouts.boutStartDateTime);
            Assert.Equal(new[] { TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(30) }, bouts.boutLength);
            // The sum covers only the bout epochs: 20 + 30 active minutes at 3000 counts each
            // gives 150000.
            Assert.Equal(50 * 3000.0, bouts.allCounts);
        }

        [Fact]
        public void FiltersAndWearWindowsNarrowTheBouts()
        {
            // The window runs from 9:00 to 11:00 on the start day. The bout at minute 20 (8:20)
            // falls outside it, and the bout at minute 100 (9:40) falls inside.
            MiscOperators.ScoringFilters.Add(new MiscOperators.ScoringFilter
            {
                Use = true, type = MiscOperators.ScoringFilter.FilterType.Weekdays,
                StartTime = start.Date.AddHours(9), StopTime = start.Date.AddHours(11)
            });
            Assert.Equal(new[] { start.AddMinutes(100) }, Bouts(new AGDdata(file), false, true));
            // Without filters the same file still yields both bouts, so the narrowing comes from
            // the filter alone.
            Assert.Equal(2, Bouts(new AGDdata(file), false, false).Count);

            MiscOperators.ScoringFilters.Clear();
            // A single wear period from 8:00 to 9:00 covers minutes 0-59, so with wear time on
            // only the bout at minute 20 survives.
            AGDWriter.WriteWearPeriods(file, new[] { start.Ticks }, new[] { start.AddHours(1).Ticks });
            Assert.Equal(new[] { start.AddMinutes(20) }, Bouts(new AGDdata(file), true, false));
        }

        [Fact]
        public void ZeroEpochRulesKeepTheBouts()
        {
            var bouts = new BoutData(new AGDdata(file));
            // No tolerance leaves the end rule's buffer empty.
            bouts.CalculateBouts(10, true, 1952, 99999, true, 0, true, false, 0, 1, false, false);
            Assert.Equal(new[] { start.AddMinutes(20), start.AddMinutes(100) }, bouts.boutStartDateTime);
            Assert.Equal(new[] { TimeSpan.FromMinutes(20), TimeSpan.FromMinutes(30) }, bouts.boutLength);

            // Five in-range epochs to start; the end moves to the newest of three zero epochs, the last one read.
            bouts.CalculateBouts(10, true, 1952, 99999, true, 2, true, false, 5, 3, false, false);
            Assert.Equal(new[] { start.AddMinutes(20), start.AddMinutes(100) }, bouts.boutStartDateTime);
            // The first stretch's last active minute is 39, so zero epochs at 40, 41 and 42 put
            // its stop at 42. Likewise 130-132 put the second stop at 132.
            Assert.Equal(new[] { start.AddMinutes(42), start.AddMinutes(132) }, bouts.boutStopDateTime);
        }

        [Fact]
        public void RefusesAFileThatIsNoAgd()
        {
            File.WriteAllText(file, "not a database");
            Assert.False(new AGDdata(file).ValidFile);
            // A real database that holds no epochs and only an epochLength setting is refused as
            // well, not just text that is no database.
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "60" } }, new AGDEpoch[0]);
            Assert.False(new AGDdata(file).ValidFile);
        }
    }
}
