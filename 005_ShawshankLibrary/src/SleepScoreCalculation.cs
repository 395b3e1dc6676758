using System;
using System.Collections.Generic;
using System.Linq;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>The statistics of one sleep period (SleepComparisonColumnName's columns, onset and counts).</summary>
    public class SleepPeriodStatistics
    {
        public DateTime InBed { get; set; }
        public DateTime OutBed { get; set; }
        public DateTime? Onset { get; set; }
        public double LatencyMinutes { get; set; }
        public double TimeInBedMinutes { get; set; }
        public double TotalSleepMinutes { get; set; }
        public double WASOMinutes { get; set; }
        public int Awakenings { get; set; }
        public double AverageAwakeningMinutes { get; set; }
        public double TotalCounts { get; set; }
        public double Efficiency { get; set; }
        /// <summary>Start and length in minutes of each awakening between the first and last sleep minute.</summary>
        public List<Tuple<DateTime, int>> AwakeningDetails { get; set; }
    }

    /// <summary>
    /// Sleep scoring of a loaded file, minute by minute (shorter epochs that divide 60 are summed
    /// into minutes): Sadeh (1994), Cole-Kripke (1992, one-minute form) or a custom form of the
    /// Cole-Kripke shape; Auto Score's periods (bed at the first of 5 sleep minutes, up at the
    /// first of 10 awake minutes, periods under 160 minutes dropped) and each period's statistics.
    /// </summary>
    public class SleepScoreCalculation
    {
        public static readonly string[] Algorithms = { "Sadeh", "Cole-Kripke", "Custom" };
        public static readonly double[] ColeKripkeWeights = { 106, 54, 58, 76, 230, 74, 67 };

        public SleepScoreCalculation(AGDdata agd)
        {
            var minutes = agd.ReadEpochs().GroupBy(e => new DateTime(e.Time.Ticks - e.Time.Ticks % TimeSpan.TicksPerMinute))
                .Select(g => new { Time = g.Key, Counts = g.Sum(e => (double)e.Axis1), Lux = g.Average(e => (double)e.Lux) }).ToList();
            Minutes = minutes.Select(m => m.Time).ToArray();
            Counts = minutes.Select(m => m.Counts).ToArray();
            Lux = minutes.Select(m => m.Lux).ToArray();
            Sleep = new bool[Counts.Length];
            CustomScale = 0.001;
            CustomWeights = (double[])ColeKripkeWeights.Clone();
            CustomThreshold = 1;
        }

        public DateTime[] Minutes { get; private set; }
        public double[] Counts { get; private set; }
        public double[] Lux { get; private set; }
        /// <summary>True where the minute is scored asleep.</summary>
        public bool[] Sleep { get; private set; }
        public double CustomScale { get; set; }
        public double[] CustomWeights { get; set; }
        public double CustomThreshold { get; set; }

        double At(int i)
        {
            return i >= 0 && i < Counts.Length ? Counts[i] : 0;
        }

        /// <summary>Scores every minute with the algorithm (0 Sadeh, 1 Cole-Kripke, 2 custom).</summary>
        public void Score(int algorithm)
        {
            for (int i = 0; i < Counts.Length; i++)
            {
                if (algorithm == 0)
                {
                    var window = Enumerable.Range(i - 5, 11).Where(j => j >= 0 && j < Counts.Length).Select(j => Counts[j]).ToList();
                    double nat = window.Count(c => c >= 50 && c < 100);
                    double sd = MiscOperators.GetStdev(Enumerable.Range(i - 5, 6).Where(j => j >= 0).Select(j => Counts[j]).ToList());
                    Sleep[i] = 7.601 - 0.065 * window.Average() - 1.08 * nat - 0.056 * sd - 0.703 * Math.Log(Counts[i] + 1) >= 0;
                }
                else
                {
                    double scale = algorithm == 1 ? 0.001 : CustomScale, threshold = algorithm == 1 ? 1 : CustomThreshold;
                    double[] weights = algorithm == 1 ? ColeKripkeWeights : CustomWeights;
                    double d = scale * Enumerable.Range(0, 7).Sum(k => weights[k] * At(i + k - 4));
                    Sleep[i] = d < threshold;
                }
            }
        }

        /// <summary>Auto Score: the sleep periods found in the scored minutes.</summary>
        public List<SleepTime> AutoScore()
        {
            var periods = new List<SleepTime>();
            for (int i = 0; i + 5 <= Sleep.Length; )
            {
                if (!Enumerable.Range(i, 5).All(j => Sleep[j]))
                {
                    i++;
                    continue;
                }
                int up = i + 5;
                while (up < Sleep.Length && !(up + 10 <= Sleep.Length && Enumerable.Range(up, 10).All(j => !Sleep[j])))
                    up++;
                DateTime outBed = up < Minutes.Length ? Minutes[up] : Minutes[Minutes.Length - 1].AddMinutes(1);
                if ((outBed - Minutes[i]).TotalMinutes >= 160)
                    periods.Add(new SleepTime { InBedTime = Minutes[i], OutBedTime = outBed });
                i = up;
            }
            return periods;
        }

        /// <summary>The sleep menu's "delete all in this day": the periods that start on the chart's day go.</summary>
        public static void DeleteDay(List<SleepTime> periods, DateTime day)
        {
            periods.RemoveAll(p => p.InBedTime.Date == day.Date);
        }

        /// <summary>The statistics of the minutes from in-bed up to out-bed.</summary>
        public SleepPeriodStatistics Statistics(SleepTime period)
        {
            var inBed = Enumerable.Range(0, Minutes.Length).Where(i => Minutes[i] >= period.InBedTime && Minutes[i] < period.OutBedTime).ToList();
            var stats = new SleepPeriodStatistics
            {
                InBed = period.InBedTime, OutBed = period.OutBedTime, TimeInBedMinutes = (period.OutBedTime - period.InBedTime).TotalMinutes,
                TotalCounts = inBed.Sum(i => Counts[i]), TotalSleepMinutes = inBed.Count(i => Sleep[i]), AwakeningDetails = new List<Tuple<DateTime, int>>()
            };
            var asleep = inBed.Where(i => Sleep[i]).ToList();
            if (asleep.Count > 0)
            {
                stats.Onset = Minutes[asleep[0]];
                stats.LatencyMinutes = (Minutes[asleep[0]] - period.InBedTime).TotalMinutes;
                for (int i = asleep[0]; i <= asleep[asleep.Count - 1]; i++)
                    if (!Sleep[i])
                    {
                        int start = i;
                        while (!Sleep[i])
                            i++;
                        stats.AwakeningDetails.Add(Tuple.Create(Minutes[start], i - start));
                    }
            }
            stats.Awakenings = stats.AwakeningDetails.Count;
            stats.WASOMinutes = stats.AwakeningDetails.Sum(a => a.Item2);
            stats.AverageAwakeningMinutes = stats.Awakenings > 0 ? stats.WASOMinutes / stats.Awakenings : 0;
            stats.Efficiency = stats.TimeInBedMinutes > 0 ? 100 * stats.TotalSleepMinutes / stats.TimeInBedMinutes : 0;
            return stats;
        }
    }
}
