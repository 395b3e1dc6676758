/*
 * Finds activity bouts in an AGD file's SQLite data table. A bout is a run of epochs whose count
 * (axis1, or the three-axis vector magnitude) stays between a minimum and maximum for at least a
 * minimum length, with a limited amount of off-range time allowed. CalculateBouts converts the
 * caller's thresholds to per-epoch values, opens the database, picks the time ranges to scan, and
 * calls CalculateStuff repeatedly for each range until it returns false; afterwards it totals and
 * averages the bout lengths. CalculateStuff keeps its scan position in fields between calls, so it
 * only works inside CalculateBouts, after the command exists and that state has been reset.
 * Results accumulate in parallel public lists, with one entry per bout at the same index.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Shawshank;

// ReSharper disable once CheckNamespace
namespace ShawshankLibrary {
    public class BoutData {
        /// <summary>
        /// Per-epoch count limits, already converted from per-minute values when requested; both
        /// bounds are inclusive, as in SQL BETWEEN.
        /// </summary>
        private int minCount, maxCount;
        /// <summary>
        /// Created in CalculateBouts on the open connection and reused by every CalculateStuff
        /// call, so CalculateStuff must not run outside that connection's using block.
        /// </summary>
        private SQLiteCommand cmd;
        private SQLiteDataReader reader;
        private double countsum;
        private string queryText;
        /// <summary>
        /// When true and the file has three axes, counts are the vector magnitude of all three axes
        /// instead of axis1 alone.
        /// </summary>
        private bool useVM;

        /// <summary>
        /// Minimum bout duration and the total off-range time allowed within one bout.
        /// </summary>
        private TimeSpan boutTotalLength, boutToleranceLength;
        /// <summary>
        /// True when either the start or end zero-epoch count is positive; it turns on the epoch
        /// ring buffer and the start/end checks in CalculateStuff.
        /// </summary>
        private bool use10ConsectutiveEpochs;
        private int startEpochsMustBeZero;
        private int endEpochsMustBeZero;

        public string Filename { get; set; }
        public AGDdata agdFile { get; set; }

        public List <long> boutStartTicks { get; set; }

        public List <long> boutStopTicks { get; set; }

        public List <DateTime> boutStartDateTime { get; set; }

        public List <DateTime> boutStopDateTime { get; set; }

        public List <double> totalCounts { get; set; }

        public List <double> boutStdDeviation { get; set; }

        public List <TimeSpan> boutLength { get; set; }

        public List <StatsScored> BoutStats { get; set; }

        public TimeSpan avgBoutTime { get; set; }

        public TimeSpan totalBoutTime { get; set; }

        public double allCounts { get; set; }

        public bool ValidFile { get; set; }

        public bool useVerifiedData { get; set; }



        /// <summary>
        /// Scan state carried between CalculateStuff calls: currentEpoch is the tick where the next
        /// scan starts, and firstGoodEpochAfterBad, when not -1, is a restart point that lets the
        /// next call skip its search query.
        /// </summary>
        private long firstGoodEpochAfterBad = -1, currentEpoch = 1;
        private double counts = -1;
        private bool minBoutLengthInMinutes = true, countsInMinutes = true, toleranceInMinutes = true;

        /// <summary>
        /// Takes the file name and validity from the AGD object and creates empty result lists;
        /// nothing is computed until CalculateBouts is called.
        /// </summary>
        public BoutData(AGDdata AGDFile) {
            Filename = AGDFile.Filename;
            agdFile = AGDFile;
            ValidFile = agdFile.ValidFile;
            boutStartTicks = new List <long>();
            boutStopTicks = new List <long>();
            boutStartDateTime = new List <DateTime>();
            boutStopDateTime = new List <DateTime>();
            totalCounts = new List <double>();
            boutStdDeviation = new List <double>();
            boutLength = new List <TimeSpan>();
        }

        /// <summary>
        /// Recomputes all bouts from scratch. Results are cleared first, so a repeated call
        /// replaces earlier results rather than adding to them.
        /// </summary>
        public void CalculateBouts(
            int MinBoutLength,
            bool MinBoutLengthInMinutes,

            int MinCount,
            int MaxCount,
            bool CountsInMinutes,

            int Tolerance,
            bool ToleranceInMinutes,

            bool useVerifiedData,
            int startEpochsToBeZero,
            int endEpochsToBeZero,
            bool vm,
            bool useDateTimeFilters) {

            useVM = vm;
            this.useVerifiedData = useVerifiedData;
            startEpochsMustBeZero = startEpochsToBeZero;
            endEpochsMustBeZero = endEpochsToBeZero;
            // For example, start 0 and end 2 enables the buffer; 0 and 0 leaves it off.
            use10ConsectutiveEpochs = (startEpochsMustBeZero + endEpochsToBeZero) > 0;
            if (CountsInMinutes) {
                // Per-minute counts are scaled to one epoch and truncated, e.g. 100 counts/min
                // with 15 s epochs gives 100*15/60 = 25 per epoch.
                minCount = (int) (MinCount * (agdFile.EpochLengthInSeconds) / 60d);
                maxCount = (int) (MaxCount * (agdFile.EpochLengthInSeconds) / 60d);
            } else {
                minCount = MinCount;
                maxCount = MaxCount;
            }
            minBoutLengthInMinutes = MinBoutLengthInMinutes;
            countsInMinutes = CountsInMinutes;
            toleranceInMinutes = ToleranceInMinutes;
            if (minBoutLengthInMinutes) {
                boutTotalLength = new TimeSpan(0, MinBoutLength, 0);
            } else {
                // Lengths given in epochs become seconds, e.g. 10 epochs of 60 s is a 600 s
                // minimum bout.
                boutTotalLength = new TimeSpan(0, 0, (int) (MinBoutLength * (agdFile.EpochLengthInSeconds)));
            }
            if (toleranceInMinutes) {
                boutToleranceLength = new TimeSpan(0, Tolerance, 0);
            } else {
                boutToleranceLength = new TimeSpan(0, 0, (int) (Tolerance * agdFile.EpochLengthInSeconds));
            }

            boutStartTicks.Clear();
            boutStopTicks.Clear();
            boutStopDateTime.Clear();
            boutStartDateTime.Clear();
            totalCounts.Clear();
            boutStdDeviation.Clear();
            boutLength.Clear();
            allCounts = 0;
            String queryString = "Data Source=\"" + Filename + "\"; Synchronous=Off; Cache Size=1048576;FailIfMissing=True;Legacy Format=False; auto_vacuum=1";
            using (var connection = new SQLiteConnection(queryString)) {
                try {
                    connection.Open();
                    cmd = connection.CreateCommand();

                    List <long> filterStartArray, filterStopArray;
                    List <int> scoringFiltersUsed = new List <int>();
                    // Scoring filters marked Use are switched off while the filter arrays are
                    // built and switched back on right after, so only the other filters shape the
                    // scan ranges unless date-time filters are requested.
                    if (!useDateTimeFilters && MiscOperators.UseScoringFilters()) {
                        for (int i = 0; i < MiscOperators.ScoringFilters.Count; i++) {
                            if (MiscOperators.ScoringFilters[i].Use) {
                                scoringFiltersUsed.Add(i);
                                MiscOperators.ScoringFilters[i].Use = false;
                            }
                        }
                    }
                    MiscOperators.GenerateFilterArraysFromAGD(agdFile, useVerifiedData, out filterStartArray, out filterStopArray);
                    for (int i = 0; i < scoringFiltersUsed.Count; i++) {
                        MiscOperators.ScoringFilters[scoringFiltersUsed[i]].Use = true;
                    }

                    // Reset once per calculation, not per range, so currentEpoch carries forward
                    // from one range to the next.
                    firstGoodEpochAfterBad = -1;
                    countsum = 0;
                    counts = -1;
                    currentEpoch = 1;

                    // Filter ranges take priority over wear-time ranges; with neither, the whole
                    // file is scanned once, and -1 tells CalculateStuff to add no range clause.
                    if (filterStartArray.Count > 0) {
                        for (int i = 0; i < filterStartArray.Count; i++) {
                            while (CalculateStuff(filterStartArray[i], filterStopArray[i])) { } //do our query(ies)
                        }
                    } else if (useVerifiedData && agdFile.wtvStartTicks.Count > 0) {
                        for (int i = 0; i < agdFile.wtvStartTicks.Count; i++) {
                            while (CalculateStuff(agdFile.wtvStartTicks[i], agdFile.wtvStopTicks[i])) { } //do our query(ies)
                        }
                    }else {
                        while (CalculateStuff(-1, -1)) { } //do our query(ies)
                    }
                } catch (SQLiteException e) {
                    Shawshank.Operators.AddErrorToLogFile(e);
                    MessageBoxActiLife.Show(e.Message, "Could not calculate Bouts!", e);
                    // On a database error the totals, average and BoutStats keep their earlier
                    // values, while the bout lists have already been cleared.
                    return;
                }
            } //end using  
            avgBoutTime = new TimeSpan(0);
            totalBoutTime = new TimeSpan(0);
            for (int i = 0; i < boutLength.Count; i++) {
                totalBoutTime += boutLength[i];
            }
            if (boutStopTicks.Count > 0) {
                // Mean bout length, e.g. bouts of 10 and 20 minutes give 15 minutes.
                avgBoutTime = new TimeSpan((long) (totalBoutTime.Ticks / boutStopTicks.Count));
            }
            // One empty StatsScored per bout, matched to the bout lists by index.
            BoutStats = new List <StatsScored>();//must be new on each calculation
            for (int i = 0; i < boutStopTicks.Count; i++) {
                BoutStats.Add(new StatsScored());
            }

        }

        /// <summary>
        /// Performs one scan step from currentEpoch. It returns false when no further qualifying
        /// epoch exists or the end of data is reached, and true otherwise, whether or not a bout
        /// was recorded.
        /// </summary>
        private bool CalculateStuff(long firstTick, long lastTick) {
            String wherePart = "";
            // The range clause is added only for a positive first tick, which keeps both queries
            // inside the current filter or wear-time range.
            if ((firstTick > 0) && (lastTick > -1)) {
                wherePart = " AND ";
                wherePart += "dataTimestamp between " + firstTick + " AND " + lastTick;
            }
            // Runs only when the previous step left no restart point; it moves currentEpoch to the
            // next in-range epoch, or ends the range when none exists.
            if (firstGoodEpochAfterBad == -1) {
                // First execute a query to find the first matching row
                if (useVM && agdFile.AxisCount == 3) {
                    queryText = "SELECT dataTimestamp FROM data WHERE dataTimestamp >= " + (currentEpoch) + " AND SQRT(POWER(axis1, 2) + POWER(axis2, 2) + POWER(axis3, 2)) between " + minCount + " AND " + maxCount + wherePart + " ORDER BY dataTimestamp limit 1";
                } else {
                    queryText = "SELECT dataTimestamp FROM data WHERE dataTimestamp >= " + (currentEpoch) + " AND axis1 between " + minCount + " AND " + maxCount + wherePart + " ORDER BY dataTimestamp limit 1";
                }
                cmd.CommandText = queryText;
                using (reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        currentEpoch = long.Parse(reader[0].ToString());
                    } else {
                        return false;
                    }
                }
            }
            int epochsCounted = 0;
            int nonFittingEpochs = 0;
            long lastEpoch = 0;
            List <double> boutCounts = new List <double>();
            long tempGoodEpoch = 0;
            countsum = 0;
            // Clearing the restart point here lets the loop below record the first in-range epoch
            // that follows an off-range one in this scan.
            firstGoodEpochAfterBad = -1;

            bool maxBoutTimeProcuded = false;

            // now get the rows
            if ((firstTick > 0)) {
                if (useVM && agdFile.AxisCount == 3) {
                    queryText =
                        @"SELECT dataTimestamp, SQRT(POWER(axis1, 2) + POWER(axis2, 2) + POWER(axis3, 2)) FROM data WHERE dataTimestamp between " + currentEpoch + " AND " +
                            agdFile.LastTick + wherePart + " ORDER BY dataTimestamp";
                } else {
                    queryText =
                        @"SELECT dataTimestamp, axis1 FROM data WHERE dataTimestamp between " + currentEpoch + " AND " +
                            lastTick + wherePart + " ORDER BY dataTimestamp";
                }
            } else {
                if (useVM && agdFile.AxisCount == 3) {
                    queryText =
                        @"SELECT dataTimestamp, SQRT(POWER(axis1, 2) + POWER(axis2, 2) + POWER(axis3, 2)) FROM data WHERE dataTimestamp between " + currentEpoch + " AND " +
                            agdFile.LastTick + " ORDER BY dataTimestamp";
                } else {
                    queryText =
                        @"SELECT dataTimestamp, axis1 FROM data WHERE dataTimestamp between " + currentEpoch + " AND " +
                            agdFile.LastTick + " ORDER BY dataTimestamp";
                }
            }
            cmd.CommandText = queryText;

            int epochCount = 0;
            List <double> epochRecord = new List <double>();
            // The ring buffer holds two slots per tolerance minute; it stays empty when tolerance
            // is under one minute, and the zero checks further down index into it.
            for (int i = 0; i < (int) boutToleranceLength.TotalMinutes * 2; i++) {
                epochRecord.Add(0);
            }
            using (reader = cmd.ExecuteReader()) {
                while (reader.Read()) {
                    lastEpoch = long.Parse(reader[0].ToString());
                    counts = double.Parse(reader[1].ToString());
                    countsum += counts;
                    boutCounts.Add(counts);
                    epochsCounted++;
                    if ((counts >= minCount) && (counts <= maxCount)) {
                        // Records once that the in-range epochs reached the minimum length,
                        // counting every epoch read so far, including off-range ones.
                        if (new TimeSpan(0, 0, (epochsCounted) * (int) (agdFile.EpochLengthInSeconds)) >= boutTotalLength && !maxBoutTimeProcuded) {
                            maxBoutTimeProcuded = true;
                        }
                        // The bout's stop is the last in-range epoch, so trailing off-range epochs
                        // are not part of its length.
                        tempGoodEpoch = lastEpoch;

                        if ((firstGoodEpochAfterBad == -1) && (nonFittingEpochs > 0)) {
                            firstGoodEpochAfterBad = lastEpoch;
                        }
                    } else {
                        // Counts all off-range epochs in the scan, not just consecutive ones, so
                        // scattered dips together use up the tolerance.
                        nonFittingEpochs++;
                    }
                    if (use10ConsectutiveEpochs) {
                        epochRecord.Add(counts);
                        if (epochRecord.Count > (int) boutToleranceLength.TotalMinutes * 2) {
                            epochRecord.RemoveAt(0);
                        }
                        // During the first startEpochsMustBeZero epochs any off-range epoch ends
                        // the scan immediately.
                        if ((epochCount++ < startEpochsMustBeZero) && (nonFittingEpochs != 0)) {
                            break;
                        }
                    }
                    // Ends the scan once off-range time exceeds the tolerance, e.g. with 2 minutes
                    // and 60 s epochs the third off-range epoch (180 s > 120 s) stops it.
                    if (new TimeSpan(0, 0, (nonFittingEpochs) * (int) (agdFile.EpochLengthInSeconds)) > boutToleranceLength) {
                        break; //stop when the limit is reached.
                    }
                }
            }
            // A bout needs both the total scanned length and the flag set while reading in-range
            // epochs; otherwise the scan is discarded and only currentEpoch moves.
            if (new TimeSpan(0, 0, (epochsCounted) * (int) (agdFile.EpochLengthInSeconds)) >= boutTotalLength
                && maxBoutTimeProcuded != false) {
                if (use10ConsectutiveEpochs) {
                    int zeroCount = 0;
                    DateTime newStopTime = new DateTime(lastEpoch);
                    // Walks the buffer from newest to oldest, counting consecutive zeros. With
                    // endEpochsMustBeZero 2, a nonzero newest slot followed by two zeros reaches
                    // the count at i=2, and the stop moves back (2-1)=1 epoch from lastEpoch. If
                    // no such run is found, the stop stays at the last in-range epoch.
                    for (int i = 0; i < (int) boutToleranceLength.TotalMinutes * 2; i++) {
                        if (epochRecord[((int) boutToleranceLength.TotalMinutes * 2) - 1 - i] == 0) {
                            zeroCount++;
                        } else {
                            zeroCount = 0;
                        }
                        if (zeroCount >= endEpochsMustBeZero) {
                            newStopTime = newStopTime.AddSeconds(-1 * (i - (endEpochsMustBeZero - 1)) * agdFile.EpochLengthInSeconds);
                            tempGoodEpoch = newStopTime.Ticks;
                            break;
                        }
                    }
                }
                // The start is the first in-range epoch found; countsum and the standard deviation
                // include any off-range epochs read in the scan.
                boutStartTicks.Add(currentEpoch);
                boutStartDateTime.Add(new DateTime(currentEpoch));
                boutStopTicks.Add(tempGoodEpoch);
                boutStopDateTime.Add(new DateTime(tempGoodEpoch));
                totalCounts.Add(countsum);
                // One epoch is added because start and stop are both epoch timestamps, e.g. 10:00
                // to 10:09 with 60 s epochs is 10 minutes.
                boutLength.Add((new TimeSpan(tempGoodEpoch - currentEpoch)).Add(TimeSpan.FromSeconds(agdFile.EpochLengthInSeconds)));
                allCounts += countsum;
                boutStdDeviation.Add(MiscOperators.GetStdev(boutCounts));
                firstGoodEpochAfterBad = -1;
                // The next search starts one tick after the last row read, so epochs already
                // scanned are not reused for another bout.
                currentEpoch = lastEpoch + 1;
                // Lets the Windows Forms message loop run between bouts during long calculations.
                Application.DoEvents();

            } else {
                if (firstGoodEpochAfterBad == -1) {
                    //if this is the end of the file, then stop
                    if (currentEpoch == lastEpoch || currentEpoch == agdFile.LastTick) {
                        return false;
                    }
                    //we are not at the end of the file, and the data is too smeared
                    //here it is impossible to calculate more bouts
                    //but move currentEpoch to the end point and keep going.
                    currentEpoch = lastEpoch; //smeared at the end, move to the end point and keep going.
                } else {
                    // The next call skips the search and starts a new scan at the first in-range
                    // epoch that followed an off-range one.
                    currentEpoch = firstGoodEpochAfterBad; // too smeared, start where you found the problem.
                }
            }


            return true;
        }
    } //end class
}
