/*
 * Builds a one-hour .agd of 1-second epochs with known movement patterns, then checks the
 * leg-movement analysis for one sleep period and the report model built from it.
 * PLMSleepPeriodStats.Analyze works on the epochs and gives the figures for one period.
 * PLMControl.Analyze reads the leg files itself and combines their figures into a PLMModel, whose
 * HTML report the second test inspects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shawshank;
using ShawshankLibrary;
using ShawshankLibrary.Controls;
using ShawshankLibrary.Models;
using ShawshankLibrary.PLM;
using Xunit;

namespace Tests.Window
{
    /// <summary>PLM analysis on a made-up 1-second .agd.</summary>
    public class PLMTests : IDisposable
    {
        static readonly DateTime night = new DateTime(2026, 3, 1, 23, 0, 0);
        readonly string file = Path.Combine(Path.GetTempPath(), "plm-" + Guid.NewGuid().ToString("N") + ".agd");
        /// <summary>
        /// One sleep period covers the whole hour of data.
        /// </summary>
        readonly List<SleepTime> periods = new List<SleepTime> { new SleepTime { InBedTime = night, OutBedTime = night.AddHours(1) } };

        public PLMTests()
        {
            // A series of five 2 s movements 20 s apart, a lone movement, a 20 s run (too long to
            // be a leg movement) and three movements 30 s apart (too few for a series).
            var moving = new HashSet<int>();
            foreach (int onset in new[] { 100, 120, 140, 160, 180, 3000, 3030, 3060 })
                moving.UnionWith(new[] { onset, onset + 1 });
            moving.Add(1000);
            moving.UnionWith(Enumerable.Range(2000, 20));
            AGDWriter.Write(file, new Dictionary<string, string> { { "epochLength", "1" }, { "axisCount", "1" }, { "subjectName", "Pat" }, { "serialNumber", "NEOR" } },
                Enumerable.Range(0, 3600).Select(s => new AGDEpoch { Time = night.AddSeconds(s), Axis1 = moving.Contains(s) ? 40 : 0 }));
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public void CountsTheSeriesOfLegMovements()
        {
            PLMSleepPeriodStats stats = PLMSleepPeriodStats.Analyze(new AGDdata(file).ReadEpochs(), Axis.Axis1, periods[0]);
            // Only the five movements 20 s apart form a series; the lone movement, the 20 s run
            // and the three movements 30 s apart are not counted.
            Assert.Equal(5, stats.m_PLMMovements);
            // Five movements in a one-hour period give an index of 5 an hour.
            Assert.Equal(5, stats.m_PLMI, 6);
            Assert.Equal(1, stats.m_PLMBoutsCount);
            // The bout runs from second 100 to the end of second 181: 82 s.
            Assert.Equal(82 / 60.0, stats.m_LengthOfPLMInMinutes, 6);
            // Ten moving seconds (five movements of 2 s) in the 82 s bout give 12.2 %.
            Assert.Equal(100.0 * 10 / 82, stats.m_AvgPLMBoutIntensity, 6);
        }

        [Fact]
        public void ARightLegOnlyReportHasTheAgeAndAverageIndex()
        {
            // The first file is null, so only the right leg is analysed.
            PLMModel model = PLMControl.Analyze(null, file, Axis.Axis1, "Pat", Gender.Male, "restless", new DateTime(1980, 1, 1), periods);
            Assert.Equal(46, model.Age);
            Assert.Equal(5, model.AveragePLMI, 6);
            // A missing leg's statistics may also come as null.
            var right = periods.Select(p => PLMSleepPeriodStats.Analyze(new AGDdata(file).ReadEpochs(), Axis.Axis1, p)).ToList();
            // A model built directly with null statistics for the other leg averages the right leg
            // alone.
            Assert.Equal(5, new PLMModel(null, new AGDdata(file), null, right, "Pat", Gender.Male, "", new DateTime(1980, 1, 1), periods).AveragePLMI, 6);
            string html = model.GenerateHTMLReport();
            Assert.Contains("<td>46</td>", html);
            Assert.Contains("<td>restless</td>", html);
            Assert.Contains("<th>Right</th><td>5</td>", html);

            string minutes = Path.ChangeExtension(file, ".60.agd");
            AGDWriter.Write(minutes, new Dictionary<string, string> { { "epochLength", "60" } }, new[] { new AGDEpoch { Time = night } });
            try
            {
                // A file of 60-second epochs is refused, with a message naming the 1-second epochs
                // the analysis needs.
                Assert.Contains("1-second epochs", Assert.Throws<InvalidDataException>(() => PLMControl.Analyze(minutes, null, Axis.Axis1, "", Gender.Unspecified, "", night, periods)).Message);
            }
            finally
            {
                File.Delete(minutes);
            }
        }
    }
}
