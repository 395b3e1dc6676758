/*
 * Accumulates count totals over any run of epochs and reports them by column name. AddEpoch adds
 * one epoch, and AddTotalsToStats folds in another accumulator, so smaller runs can be merged into
 * larger ones. GetStringFromName derives the per-minute rates from the summed totals only when
 * asked, so merged stats give rates over the whole merged span.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Shawshank
{
    /// <summary>
    /// Count statistics over a set of epochs (an hour, a day, a bout, a file). Columns names each
    /// statistic and its definition, in the order of MiscOperators.DataScoringColumns.
    /// </summary>
    public class AGDStats
    {
        /// <summary>
        /// The first column holds the names GetStringFromName switches on. A name changed here must
        /// change in the switch too, or it yields an empty string.
        /// </summary>
        public static readonly string[,] Columns =
        {
            { "Minutes", "Minutes of epochs scored" },
            { "Axis 1 Counts", "Total axis 1 counts" },
            { "Axis 2 Counts", "Total axis 2 counts" },
            { "Axis 3 Counts", "Total axis 3 counts" },
            { "Vector Magnitude Counts", "Total vector magnitude counts" },
            { "Steps", "Total steps" },
            { "Axis 1 CPM", "Axis 1 counts per minute" },
            { "Vector Magnitude CPM", "Vector magnitude counts per minute" },
            { "Max Axis 1 Counts", "The highest axis 1 count of an epoch" },
        };

        /// <summary>
        /// All totals start at zero, so maxAxis1 never reports less than 0.
        /// </summary>
        private double minutes, axis1, axis2, axis3, vectorMagnitude, steps, maxAxis1;

        public void AddEpoch(AGDEpoch epoch, double epochLengthInSeconds)
        {
            // Minutes come from the epoch length: a 60 s epoch adds 1 and a 15 s epoch adds 0.25.
            minutes += epochLengthInSeconds / 60;
            axis1 += epoch.Axis1;
            axis2 += epoch.Axis2;
            axis3 += epoch.Axis3;
            vectorMagnitude += epoch.VectorMagnitude;
            steps += epoch.Steps;
            maxAxis1 = Math.Max(maxAxis1, epoch.Axis1);
        }

        public void AddTotalsToStats(AGDStats stats)
        {
            minutes += stats.minutes;
            axis1 += stats.axis1;
            axis2 += stats.axis2;
            axis3 += stats.axis3;
            vectorMagnitude += stats.vectorMagnitude;
            steps += stats.steps;
            // Sums add while the maximum keeps the larger value, so the order in which stats are
            // merged does not change the result.
            maxAxis1 = Math.Max(maxAxis1, stats.maxAxis1);
        }

        /// <summary>The statistic named by a Columns name, to two decimals when rounded; "" for an unknown name.</summary>
        public string GetStringFromName(string name, bool rounded)
        {
            double value;
            switch (name)
            {
                case "Minutes": value = minutes; break;
                case "Axis 1 Counts": value = axis1; break;
                case "Axis 2 Counts": value = axis2; break;
                case "Axis 3 Counts": value = axis3; break;
                case "Vector Magnitude Counts": value = vectorMagnitude; break;
                case "Steps": value = steps; break;
                // Rates come from the totals: 1200 axis-1 counts over 4 minutes give 300 CPM. With
                // no minutes the rate is 0, not a division by zero.
                case "Axis 1 CPM": value = minutes > 0 ? axis1 / minutes : 0; break;
                case "Vector Magnitude CPM": value = minutes > 0 ? vectorMagnitude / minutes : 0; break;
                case "Max Axis 1 Counts": value = maxAxis1; break;
                default: return "";
            }
            // Rounding happens before formatting, and the current culture picks the decimal
            // separator.
            return (rounded ? Math.Round(value, 2) : value).ToString(CultureInfo.CurrentCulture);
        }
    }
}
