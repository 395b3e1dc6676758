using System;
using System.Collections.Generic;
using System.Linq;
using Shawshank;

namespace ShawshankLibrary.PLM
{
    /// <summary>
    /// Periodic limb movements of one leg in one sleep period, on 1-second epochs: a leg movement
    /// is a run of 1-10 epochs with counts above zero (0.5-10 s); a series (bout) is at least 4
    /// movements whose onsets are 5-90 s apart; the index (PLMI) is movements in series per hour
    /// in bed. A bout lasts from its first onset to its last movement's end; its intensity is the
    /// share of its seconds with movement, in percent.
    /// </summary>
    public class PLMSleepPeriodStats
    {
        public int m_PLMMovements;
        public double m_PLMI;
        public double m_LengthOfPLMInMinutes;
        public int m_PLMBoutsCount;
        public double m_AvgLengthOfPLMBoutInMinutes;
        public double m_AvgPLMBoutIntensity;

        static double Count(AGDEpoch epoch, Axis axis)
        {
            switch (axis)
            {
                case Axis.Axis2: return epoch.Axis2;
                case Axis.Axis3: return epoch.Axis3;
                case Axis.VM: return epoch.VectorMagnitude;
                default: return epoch.Axis1;
            }
        }

        /// <param name="epochs">The leg's 1-second epochs.</param>
        public static PLMSleepPeriodStats Analyze(List<AGDEpoch> epochs, Axis axis, SleepTime period)
        {
            var inBed = epochs.Where(e => e.Time >= period.InBedTime && e.Time < period.OutBedTime).ToList();
            // Movements: onset index and length in seconds.
            var movements = new List<Tuple<int, int>>();
            for (int i = 0; i < inBed.Count; )
            {
                if (Count(inBed[i], axis) <= 0)
                {
                    i++;
                    continue;
                }
                int end = i;
                while (end < inBed.Count && Count(inBed[end], axis) > 0 && inBed[end].Time - inBed[i].Time == TimeSpan.FromSeconds(end - i))
                    end++;
                if (end - i <= 10)
                    movements.Add(Tuple.Create(i, end - i));
                i = end;
            }
            var stats = new PLMSleepPeriodStats();
            double boutSeconds = 0, intensity = 0;
            for (int first = 0; first < movements.Count; )
            {
                int last = first;
                while (last + 1 < movements.Count)
                {
                    double gap = (inBed[movements[last + 1].Item1].Time - inBed[movements[last].Item1].Time).TotalSeconds;
                    if (gap < 5 || gap > 90)
                        break;
                    last++;
                }
                if (last - first + 1 >= 4)
                {
                    double seconds = (inBed[movements[last].Item1].Time - inBed[movements[first].Item1].Time).TotalSeconds + movements[last].Item2;
                    stats.m_PLMBoutsCount++;
                    stats.m_PLMMovements += last - first + 1;
                    boutSeconds += seconds;
                    intensity += 100.0 * Enumerable.Range(first, last - first + 1).Sum(m => movements[m].Item2) / seconds;
                }
                first = last + 1;
            }
            double hours = (period.OutBedTime - period.InBedTime).TotalHours;
            stats.m_PLMI = hours > 0 ? stats.m_PLMMovements / hours : 0;
            stats.m_LengthOfPLMInMinutes = boutSeconds / 60;
            stats.m_AvgLengthOfPLMBoutInMinutes = stats.m_PLMBoutsCount > 0 ? stats.m_LengthOfPLMInMinutes / stats.m_PLMBoutsCount : 0;
            stats.m_AvgPLMBoutIntensity = stats.m_PLMBoutsCount > 0 ? intensity / stats.m_PLMBoutsCount : 0;
            return stats;
        }
    }
}
