/*
 * Scores a made-up one-axis .agd of a 70 kg subject through DataScoringData and the Data Scoring
 * tab. It checks energy, METs, cut-point minutes, bouts, wear-time filtering and the exported
 * workbook against formulas worked by hand. Each test gets a fresh instance, so the constructor
 * writes the default recording to a unique temp path. Tests that need another shape overwrite it
 * with Write before calling Score, which always rereads the file. The static
 * MiscOperators.ScoringFilters list is shared by every scoring run, so it is emptied on both
 * construction and disposal to keep filters from carrying between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using OfficeOpenXml;
using Shawshank;
using ShawshankLibrary;
using ShawshankLibrary.Controls;
using Xunit;

namespace Tests.Window
{
    /// <summary>The Data Scoring tab's results and workbook on a made-up .agd.</summary>
    public class DataScoringTests : IDisposable
    {
        /// <summary>
        /// Every epoch time is an offset from this Monday morning, so hour 0 of the results starts
        /// at 08:00 and the workbook's day-of-week cells read Monday.
        /// </summary>
        static readonly DateTime monday = new DateTime(2026, 1, 5, 8, 0, 0);
        /// <summary>
        /// The GUID in the name keeps runs from sharing a file; Dispose deletes it.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "scoring-" + Guid.NewGuid().ToString("N") + ".agd");

        public DataScoringTests()
        {
            // 180 one-minute epochs of a 70 kg subject, 3000 counts at minutes 20-39 and 100-129.
            Write(60, Enumerable.Range(0, 180).Select(m => (m >= 20 && m < 40) || (m >= 100 && m < 130) ? 3000 : 0).ToArray());
            MiscOperators.ScoringFilters.Clear();
        }

        public void Dispose()
        {
            MiscOperators.ScoringFilters.Clear();
            File.Delete(file);
        }

        /// <summary>
        /// Rewrites the file with one axis and the given epoch length; epoch i is stamped i ×
        /// epochLength seconds after monday, so 60-second epochs give one per minute and 10-second
        /// epochs give six.
        /// </summary>
        void Write(int epochLength, int[] counts)
        {
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", epochLength.ToString() }, { "axisCount", "1" }, { "subjectName", "S1" }, { "weightKg", "70" }, { "age", "30" } },
                counts.Select((c, i) => new AGDEpoch { Time = monday.AddSeconds(i * epochLength), Axis1 = c }));
        }

        /// <summary>
        /// Turns on every result kind with a 10-minute bout length, a 1952 to 99999
        /// counts-per-minute band and a 2-minute tolerance. For the default recording this yields
        /// two bouts: the 20-minute run and the 30-minute run.
        /// </summary>
        static DataScoringParameters Parameters(EEFormula ee, METFormula met, bool useValidatedData = false)
        {
            return new DataScoringParameters
            {
                eeCalculated = true, eeFormula = ee, metCalculated = true, metFormula = met, cutPointCalculated = true, useValidatedData = useValidatedData,
                boutCalculated = true, boutLength = 10, minBoutLengthInMinutes = true, minCount = 1952, maxCount = 99999, countsInMinutes = true, tolerance = 2, toleranceInMinutes = true
            };
        }

        /// <summary>
        /// Loads and scores whatever the file holds now, passing 0 as the second argument to
        /// Calculate in every test.
        /// </summary>
        DataScoringData Score(DataScoringParameters parameters)
        {
            var data = new DataScoringData(new AGDdata(file));
            data.Calculate(parameters, 0);
            return data;
        }

        [Fact]
        public void CalculateShowsEachSubjectsTotals()
        {
            using (var form = new Form())
            {
                var scoring = new DataScoring();
                form.Controls.Add(scoring);
                form.Show();
                // The same path is added twice, yet the results grid below has a single row for
                // the subject.
                scoring.AddFiles(new[] { file, file }, false);
                // Filters are added by the Add button, and the grid shows them.
                Button add = scoring.Controls.OfType<Button>().Single(b => b.Text == "Add");
                // Each click adds one filter to the static list and one row to the editable grid;
                // the results grid is told apart from it by being read-only.
                add.PerformClick();
                add.PerformClick();
                Assert.Equal(2, MiscOperators.ScoringFilters.Count);
                Assert.Equal(2, scoring.Controls.OfType<DataGridView>().Single(g => !g.ReadOnly).Rows.Count);
                scoring.Controls.OfType<Button>().Single(b => b.Text == "Calculate").PerformClick();
                DataGridView results = scoring.Controls.OfType<DataGridView>().Single(g => g.ReadOnly);
                Assert.Equal(1, results.Rows.Count);
                // Freedson combination: 50 minutes at 3000 cpm of (0.00094 × 3000 + 0.1346 × 70 − 7.37418) kcal.
                Assert.Equal(new object[] { "S1", 243.4, 2 }, new[] { "Subject", "kCals", "Bouts" }.Select(c => results.Rows[0].Cells[c].Value));
                // Sedentary holds the 180 − 50 = 130 inactive minutes.
                Assert.Equal(130.0, results.Rows[0].Cells["Sedentary"].Value);
            }
        }

        [Fact]
        public void HourlyEnergyMetsAndCutPoints()
        {
            // Hour 0 is minutes 0–59 with 20 active minutes (20–39); hour 2 is minutes 120–179
            // with 10 active minutes (120–129).
            DataScoringData data = Score(Parameters(EEFormula.WorkEnergy, METFormula.Freedson));
            Assert.True(data.Processed);
            Assert.Equal(new[] { monday, monday.AddHours(1), monday.AddHours(2) }, data.Hours);
            // Work-energy kcal scale with counts: 60000 counts × 0.0000191 × 70 = 80.22 for hour
            // 0.
            Assert.Equal(20 * 3000 * 0.0000191 * 70, data.eeData.HourTotalkCals[0], 6);
            // The hour's mean is 60000 / 60 = 1000 cpm, and the linear formula at that mean gives
            // 1.439008 + 0.795 = 2.234008, the same value as averaging its per-minute results.
            Assert.Equal(1.439008 + 0.000795 * 3000 / 3, data.metData.HourMETRates[0], 6);
            // Each slot holds minutes in one cut-point band: 40 inactive minutes in the first slot
            // and the 20 minutes at 3000 cpm in the third.
            Assert.Equal(new double[] { 40, 0, 20, 0, 0 }, data.cutPointData.HourBreakdown[0]);
            Assert.Equal(new double[] { 50, 0, 10, 0, 0 }, data.cutPointData.HourBreakdown[2]);
            Assert.Equal(2, data.boutData.BoutStats.Count);
            // The first bout's stats give its summed counts as text: 20 minutes × 3000.
            Assert.Equal("60000", data.boutData.BoutStats[0].Stats.GetStringFromName("Axis 1 Counts", true));

            // The VM combination uses Work-Energy at or below 2453 VM cpm, Freedson VM above it.
            Assert.Equal(1000 * 0.0000191 * 70, DataScoringData.KCalsPerMinute(EEFormula.FreedsonVMCombination, 1000, 1000, 70), 6);
            // With axis 1 at 0 and the third argument at 3000, the high branch is still taken, so
            // the choice follows the third argument: 3.192 + 6.12584 − 5.500229 = 3.817611 kcal.
            Assert.Equal(0.001064 * 3000 + 0.087512 * 70 - 5.500229, DataScoringData.KCalsPerMinute(EEFormula.FreedsonVMCombination, 0, 3000, 70), 6);
            // 2.757 + 4.5 − 0.8957 − 1.14 = 5.2213 METs for 3000 counts and 10 as the second
            // argument.
            Assert.Equal(2.757 + 0.0015 * 3000 - 0.08957 * 10 - 0.000038 * 3000 * 10, DataScoringData.METs(METFormula.Childrens, 3000, 10), 6);
        }

        [Fact]
        public void CrouterTakesTenSecondEpochsAndTheMinutesVariation()
        {
            // The default recording has 60-second epochs, and the CrouterAdult formula refuses
            // them.
            Assert.Throws<InvalidOperationException>(() => Score(Parameters(EEFormula.WorkEnergy, METFormula.CrouterAdult)));

            // Minute 0 steady (walk/run regression), minute 1 varied (lifestyle), minute 2 still.
            Write(10, new[] { 500, 500, 500, 500, 500, 500, 0, 1000, 0, 1000, 0, 1000, 0, 0, 0, 0, 0, 0 });
            DataScoringData data = Score(Parameters(EEFormula.WorkEnergy, METFormula.CrouterAdult));
            // Minute 0 is six 500s and minute 1 alternates 0 and 1000, so both come to 3000 cpm.
            // Walk works out near 3.571 and lifestyle near 6.278, and the still minute scores 1,
            // so the total rate is their mean, about 3.616.
            double walk = 2.379833 * Math.Exp(0.00013529 * 3000), lifestyle = 2.330519 + 0.001646 * 3000 - 1.2017e-7 * 9e6 + 3.3779e-12 * 2.7e10;
            Assert.Equal((walk + lifestyle + 1) / 3, data.metData.TotalMETRate, 6);
        }

        [Fact]
        public void WearWindowsAndFiltersNarrowTheResults()
        {
            // One wear period from 08:00 to 08:59 in ticks, which covers hour 0 only.
            AGDWriter.WriteWearPeriods(file, new[] { monday.Ticks }, new[] { monday.AddMinutes(59).Ticks });
            // With validated data only hour 0 counts, so the totals keep just its 20 active
            // minutes and the cut-point totals equal hour 0's breakdown.
            DataScoringData data = Score(Parameters(EEFormula.WorkEnergy, METFormula.Freedson, true));
            Assert.Equal(new[] { true, false, false }, data.HoursWithWearTime);
            Assert.Equal(20 * 3000 * 0.0000191 * 70, data.eeData.TotalkCals, 6);
            Assert.Equal(new double[] { 40, 0, 20, 0, 0 }, data.cutPointData.TotalBreakdown);

            // A Weekends filter over the recording's own day. Every epoch falls on a Monday, so no
            // hour passes, even though validated data is off in the run that follows.
            MiscOperators.ScoringFilters.Add(new MiscOperators.ScoringFilter
            {
                Use = true, type = MiscOperators.ScoringFilter.FilterType.Weekends,
                StartTime = monday.Date, StopTime = monday.Date.AddHours(23)
            });
            data = Score(Parameters(EEFormula.WorkEnergy, METFormula.Freedson));
            Assert.Equal(new[] { false, false, false }, data.HoursWithWearTime);
            // With no hours left, the daily average comes out as 0.
            Assert.Equal(0, data.eeData.AverageDailykCals);
            // A filter that leaves no data leaves no bouts either.
            Assert.Empty(data.boutData.boutStartTicks);
        }

        [Fact]
        public void WorkbookHasItsSheetsAndNamesMonday()
        {
            // The workbook is named after the temp .agd; the finally block deletes it.
            string workbook = Path.ChangeExtension(file, ".xlsx");
            // Monday 08:00 to Tuesday 10:59, 3000 counts at 08:20-08:39 on both days.
            Write(60, Enumerable.Range(0, 1620).Select(m => m % 1440 >= 20 && m % 1440 < 40 ? 3000 : 0).ToArray());
            // 1620 minutes is 27 hours, Monday 08:00 to Tuesday 10:59, so hours 8, 9 and 10 each
            // appear twice and hours 11–23 once.
            DataScoringData data = Score(Parameters(EEFormula.FreedsonVM, METFormula.Freedson));
            try
            {
                // Exports the one scored file with the same parameters it was scored with; the
                // sheet names and their order are asserted below.
                new BatchViewReport().CreateExcelFile(workbook, new List<DataScoringData> { data },
                    Parameters(EEFormula.FreedsonVM, METFormula.Freedson), true, true, true, false);
                using (var package = new ExcelPackage(new FileInfo(workbook)))
                {
                    Assert.Equal(new[] { "Variables", "Hourly", "Daily", "Summary", "Bout Details", "Wear Time Validation Details", "Definitions" },
                        package.Workbook.Worksheets.Select(s => s.Name));
                    ExcelWorksheet daily = package.Workbook.Worksheets["Daily"];
                    // The summary beside the rows starts at the last "Day of Week" heading; its first slot is Monday.
                    int summary = daily.Cells[1, 1, 1, 100].Last(c => Equals(c.Value, "Day of Week")).Start.Column;
                    // DayNames starts at Sunday, so index 1 is Monday in every culture; using the
                    // current culture's name keeps the test independent of locale.
                    Assert.Equal(System.Globalization.DateTimeFormatInfo.CurrentInfo.DayNames[1], daily.Cells[2, summary].Value);
                    Assert.Equal(1, Convert.ToInt32(daily.Cells[2, summary + 1].Value));
                    // The hourly summary's METs for 08:00 average that hour's two rows.
                    ExcelWorksheet hourly = package.Workbook.Worksheets["Hourly"];
                    // Row 2 is hour 0, so hour 8 sits in row 10, and its METs are two columns
                    // right of the last Hour heading.
                    int hours = hourly.Cells[1, 1, 1, 100].Last(c => Equals(c.Value, "Hour")).Start.Column;
                    // Picks every index whose hour is 8 and which has wear time, which gives one
                    // row per day.
                    double[] eight = data.Hours.Select((h, i) => i).Where(i => data.Hours[i].Hour == 8 && data.HoursWithWearTime[i]).Select(i => data.metData.HourMETRates[i]).ToArray();
                    Assert.Equal(2, eight.Length);
                    // The sheet shows one decimal, so the expected average is rounded the same
                    // way.
                    Assert.Equal(Math.Round(eight.Average(), 1), Convert.ToDouble(hourly.Cells[2 + 8, hours + 2].Value));
                }
            }
            finally
            {
                // The finally block deletes the workbook even when an assertion fails, because
                // Dispose removes only the .agd.
                File.Delete(workbook);
            }
        }
    }
}
