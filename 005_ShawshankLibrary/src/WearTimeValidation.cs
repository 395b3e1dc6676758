using System;
using System.Collections.Generic;
using System.Linq;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>One calendar day of a validated file.</summary>
    public class WearTimeDay
    {
        public DateTime Date { get; set; }
        public bool Weekend { get { return Date.DayOfWeek == DayOfWeek.Saturday || Date.DayOfWeek == DayOfWeek.Sunday; } }
        public TimeSpan WearTime { get; set; }
        public bool Valid { get; set; }
    }

    /// <summary>What a run of the Wear Time Validation tab found in one file.</summary>
    public class WearTimeResult
    {
        public List<long> WearStartTicks = new List<long>();
        public List<long> WearStopTicks = new List<long>();
        public int NonWearPeriods { get; set; }
        public TimeSpan TotalLength { get; set; }
        public TimeSpan WearLength { get; set; }
        public List<WearTimeDay> Days = new List<WearTimeDay>();
        public bool Valid { get; set; }
    }

    /// <summary>
    /// The tab's two criteria sets. The non-wear rule: a non-wear period is at least NonWearEpochs
    /// epochs of zeros (counts at or below the activity threshold), spikes of up to
    /// SpikeToleranceEpochs non-zero epochs inside it allowed; every other epoch is wear. The
    /// screening rule: an hour is worn when enough of its epochs are non-zero (or it holds no run
    /// of zeros of the given length), a day when it has enough worn hours, a dataset when it has
    /// enough valid days, weekdays and weekend days.
    /// </summary>
    public static class WearTimeValidation
    {
        /// <summary>A count in minutes or in epochs, as a number of epochs.</summary>
        public static int Epochs(decimal value, bool inMinutes, double epochLengthInSeconds)
        {
            return inMinutes ? (int)Math.Ceiling((double)value * 60 / epochLengthInSeconds) : (int)value;
        }

        /// <param name="threshold">Counts per epoch at or below which an epoch is a zero.</param>
        /// <param name="ignoreWearEpochs">Shorter wear periods become non-wear (0: none).</param>
        /// <param name="minimumDayWearEpochs">Days with less wear are invalid (0: any wear makes a day valid).</param>
        public static WearTimeResult NonWearRule(AGDdata agd, List<AGDEpoch> epochs, int nonWearEpochs, int spikeToleranceEpochs, double threshold,
            bool useVM, int ignoreWearEpochs, int minimumDayWearEpochs)
        {
            bool[] zero = epochs.Select(e => (useVM ? e.VectorMagnitude : e.Axis1) <= threshold).ToArray();
            bool[] wear = Enumerable.Repeat(true, epochs.Count).ToArray();
            for (int i = 0; i < epochs.Count; )
            {
                if (!zero[i])
                {
                    i++;
                    continue;
                }
                // The bout runs from its first zero to its last zero; a spike longer than the
                // tolerance, or one that the data ends in, ends it.
                int last = i, spike = 0;
                for (int j = i + 1; j < epochs.Count && spike <= spikeToleranceEpochs; j++)
                {
                    if (zero[j])
                    {
                        last = j;
                        spike = 0;
                    }
                    else
                        spike++;
                }
                if (last - i + 1 >= nonWearEpochs)
                    for (int j = i; j <= last; j++)
                        wear[j] = false;
                i = last + 1;
            }
            var result = new WearTimeResult();
            var periods = Periods(wear);
            foreach (var period in periods.Where(p => p.Item3 && p.Item2 - p.Item1 < ignoreWearEpochs))
                for (int j = period.Item1; j < period.Item2; j++)
                    wear[j] = false;
            periods = Periods(wear);
            foreach (var period in periods)
                if (period.Item3)
                {
                    result.WearStartTicks.Add(epochs[period.Item1].Time.Ticks);
                    result.WearStopTicks.Add(epochs[period.Item2 - 1].Time.Ticks);
                }
                else
                    result.NonWearPeriods++;
            double seconds = agd.EpochLengthInSeconds;
            result.TotalLength = TimeSpan.FromSeconds(epochs.Count * seconds);
            result.WearLength = TimeSpan.FromSeconds(wear.Count(w => w) * seconds);
            foreach (var day in epochs.Select((e, i) => new { e.Time.Date, Wear = wear[i] }).GroupBy(e => e.Date))
            {
                int worn = day.Count(e => e.Wear);
                result.Days.Add(new WearTimeDay { Date = day.Key, WearTime = TimeSpan.FromSeconds(worn * seconds), Valid = worn > 0 && worn >= minimumDayWearEpochs });
            }
            result.Valid = result.Days.Any(d => d.Valid);
            return result;
        }

        /// <summary>Runs of equal values: first index, index after the last, value.</summary>
        static List<Tuple<int, int, bool>> Periods(bool[] values)
        {
            var periods = new List<Tuple<int, int, bool>>();
            for (int i = 0; i < values.Length; )
            {
                int j = i;
                while (j < values.Length && values[j] == values[i])
                    j++;
                periods.Add(Tuple.Create(i, j, values[i]));
                i = j;
            }
            return periods;
        }

        /// <param name="minimumPercent">With percent: the share of non-zero epochs an hour needs.</param>
        /// <param name="zeroMinutes">Without percent: a run of this many minutes of zeros makes an hour not worn.</param>
        /// <param name="minCount">Counts below it are zeros.</param>
        /// <param name="maxCount">Counts above it are zeros (0: no upper bound).</param>
        public static WearTimeResult ScreeningRule(AGDdata agd, List<AGDEpoch> epochs, bool percent, int minimumPercent, int zeroMinutes, int minCount, int maxCount,
            int minimumHours, int minimumDays, int minimumWeekdays, int minimumWeekendDays)
        {
            var result = new WearTimeResult();
            int zeroRun = Epochs(zeroMinutes, true, agd.EpochLengthInSeconds);
            var hours = epochs.GroupBy(e => e.Time.Date.AddHours(e.Time.Hour)).ToList();
            var wornHours = new List<DateTime>();
            foreach (var hour in hours)
            {
                bool[] zero = hour.Select(e => e.Axis1 == 0 || e.Axis1 < minCount || (maxCount > 0 && e.Axis1 > maxCount)).ToArray();
                bool worn;
                if (percent)
                    worn = zero.Count(z => !z) * 100.0 / zero.Length >= minimumPercent;
                else
                {
                    int run = 0, longest = 0;
                    foreach (bool z in zero)
                        longest = Math.Max(longest, run = z ? run + 1 : 0);
                    worn = longest < zeroRun;
                }
                if (!worn)
                    continue;
                // Worn hours next to each other make one wear window.
                if (wornHours.Count > 0 && wornHours[wornHours.Count - 1] == hour.Key.AddHours(-1))
                    result.WearStopTicks[result.WearStopTicks.Count - 1] = hour.Last().Time.Ticks;
                else
                {
                    result.WearStartTicks.Add(hour.First().Time.Ticks);
                    result.WearStopTicks.Add(hour.Last().Time.Ticks);
                }
                wornHours.Add(hour.Key);
            }
            double seconds = agd.EpochLengthInSeconds;
            result.TotalLength = TimeSpan.FromSeconds(epochs.Count * seconds);
            result.WearLength = TimeSpan.FromSeconds(hours.Where(h => wornHours.Contains(h.Key)).Sum(h => h.Count()) * seconds);
            foreach (var day in hours.GroupBy(h => h.Key.Date))
            {
                int worn = day.Count(h => wornHours.Contains(h.Key));
                result.Days.Add(new WearTimeDay { Date = day.Key, WearTime = TimeSpan.FromHours(worn), Valid = worn >= minimumHours });
            }
            var valid = result.Days.Where(d => d.Valid).ToList();
            result.Valid = valid.Count >= minimumDays && valid.Count(d => !d.Weekend) >= minimumWeekdays && valid.Count(d => d.Weekend) >= minimumWeekendDays;
            return result;
        }
    }
}
