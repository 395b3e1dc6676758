/*
 * Scores one .agd recording for the Data Scoring tab. DataScoringData.Calculate reads all epochs
 * once and decides which of them fall inside the wear windows or date/time filters. It adds each
 * kept epoch into per-hour, per-day and whole-file totals of energy, METs, cut-point bands and
 * statistics, then turns the MET sums into means. Bouts come from BoutData and get their own
 * statistics afterwards. The static formula methods map per-minute rates to kcal per minute or
 * METs one epoch at a time, except the Crouter models, which score whole minutes before the main
 * loop runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Shawshank;

namespace ShawshankLibrary.Controls
{
    /// <summary>
    /// Value order must follow the items of the Data Scoring tab's energy combo, which casts its
    /// SelectedIndex to this type.
    /// </summary>
    public enum EEFormula { WorkEnergy, FreedsonSingleAxis, FreedsonSingleCombination, FreedsonVM, FreedsonVMCombination }

    /// <summary>
    /// Value order must likewise follow the MET combo; the last two values send scoring to
    /// CrouterMETs.
    /// </summary>
    public enum METFormula { Freedson, Childrens, CrouterAdult, CrouterChildren }

    /// <summary>What the Data Scoring tab calculates, and the bout settings (BoutData.CalculateBouts).</summary>
    public class DataScoringParameters
    {
        /// <summary>
        /// These say what is calculated; ShowResults adds a column group only for each flag that is
        /// set.
        /// </summary>
        public bool eeCalculated { get; set; }
        public bool metCalculated { get; set; }
        public bool boutCalculated { get; set; }
        public bool cutPointCalculated { get; set; }
        public EEFormula eeFormula { get; set; }
        public METFormula metFormula { get; set; }
        /// <summary>Score only the files' wear windows, where they have them.</summary>
        public bool useValidatedData { get; set; }
        /// <summary>
        /// Bout settings are passed unchanged to BoutData.CalculateBouts. Each InMinutes flag says
        /// whether its number is in minutes (or per minute) rather than in epochs.
        /// </summary>
        public int boutLength { get; set; }
        public bool minBoutLengthInMinutes { get; set; }
        public int minCount { get; set; }
        public int maxCount { get; set; }
        public bool countsInMinutes { get; set; }
        public int tolerance { get; set; }
        public bool toleranceInMinutes { get; set; }
        public bool useVM { get; set; }

        /// <summary>The tab's date/time filters, the same list that BoutData reads.</summary>
        public List<MiscOperators.ScoringFilter> ScoringFilters
        {
            get { return MiscOperators.ScoringFilters; }
        }
    }

    public class EEData
    {
        /// <summary>
        /// Hours and Days are the same lists DataScoringData builds, so index i of a total list
        /// belongs to Hours[i] or Days[i].
        /// </summary>
        public List<DateTime> Hours { get; set; }
        public List<DateTime> Days { get; set; }
        public List<double> HourTotalkCals { get; set; }
        public List<double> DayTotalkCals { get; set; }
        public double TotalkCals { get; set; }
        /// <summary>
        /// The averages divide the total by the hours or days that hold at least one scored epoch,
        /// not by every hour of the recording.
        /// </summary>
        public double AverageDailykCals { get; set; }
        public double AverageHourlykCals { get; set; }
    }

    /// <summary>Mean MET rates of the scored epochs.</summary>
    public class METData
    {
        public List<double> HourMETRates { get; set; }
        public List<double> DayMETRates { get; set; }
        public double TotalMETRate { get; set; }
    }

    /// <summary>Epochs in each band of the cut-point set, per hour, per day and in all.</summary>
    public class CutPointData
    {
        /// <summary>
        /// Each array has one slot per cut point of the set used, in the set's order; slot values
        /// are epoch counts, not minutes.
        /// </summary>
        public List<double[]> HourBreakdown { get; set; }
        public List<double[]> DayBreakdown { get; set; }
        public double[] TotalBreakdown { get; set; }
    }

    /// <summary>
    /// One .agd file scored: every clock hour and calendar day of its recording, whether scored
    /// epochs fall in it (the wear windows and date/time filters pick them), and their results.
    /// </summary>
    public class DataScoringData
    {
        public DataScoringData(AGDdata agdFile)
        {
            this.agdFile = agdFile;
        }

        /// <summary>
        /// Calculate fills every list below; until it has run they are null and Processed is false.
        /// </summary>
        public AGDdata agdFile { get; private set; }
        public bool Processed { get; private set; }
        public List<DateTime> Hours { get; private set; }
        public List<DateTime> Days { get; private set; }
        /// <summary>
        /// True for an hour or day that holds at least one scored epoch, index-aligned with Hours
        /// and Days.
        /// </summary>
        public List<bool> HoursWithWearTime { get; private set; }
        public List<bool> DaysWithWearTime { get; private set; }
        public List<StatsScored> HourStats { get; private set; }
        public List<StatsScored> DayStats { get; private set; }
        public AGDStats agdStats { get; private set; }
        public EEData eeData { get; private set; }
        public METData metData { get; private set; }
        public CutPointData cutPointData { get; private set; }
        public BoutData boutData { get; private set; }

        /// <summary>Scores the file; the Crouter models refuse a file whose epochs are not 10 seconds.</summary>
        public void Calculate(DataScoringParameters parameters, int cutPointSetIndex)
        {
            // Cleared first, so a call that throws leaves the file marked unprocessed.
            Processed = false;
            bool crouter = parameters.metFormula == METFormula.CrouterAdult || parameters.metFormula == METFormula.CrouterChildren;
            // Checked before any epoch is read; the Data Scoring tab catches this exception for
            // each file separately.
            if (parameters.metCalculated && crouter && agdFile.EpochLengthInSeconds != 10)
                throw new InvalidOperationException("The Crouter MET models need 10-second epochs; " + Path.GetFileName(agdFile.Filename) +
                                                    " has " + agdFile.EpochLengthInSeconds + "-second epochs.");
            List<AGDEpoch> epochs = agdFile.ReadEpochs();
            List<long> starts, stops;
            // starts and stops are parallel tick lists of the windows to score.
            MiscOperators.GenerateFilterArraysFromAGD(agdFile, parameters.useValidatedData, out starts, out stops);
            bool useWearWindows = parameters.useValidatedData && agdFile.wtvStartTicks.Count > 0;
            // When no date/time filters are in use, the file's own wear windows replace the
            // generated lists.
            if (!MiscOperators.UseScoringFilters() && useWearWindows)
            {
                starts = agdFile.wtvStartTicks;
                stops = agdFile.wtvStopTicks;
            }
            // When windowed is true, an epoch outside every window is skipped; otherwise every
            // epoch is scored.
            bool windowed = MiscOperators.UseScoringFilters() || useWearWindows;

            MiscOperators.CutPointSet set = MiscOperators.CutPointSets[cutPointSetIndex];
            double epochMinutes = agdFile.EpochLengthInSeconds / 60;
            // One MET value per epoch, index-aligned with epochs; the Crouter models need the
            // whole list because they score by minute.
            double[] mets = crouter ? CrouterMETs(epochs, parameters.metFormula == METFormula.CrouterAdult)
                                    : epochs.Select(e => METs(parameters.metFormula, e.Axis1 / epochMinutes, agdFile.Age)).ToArray();

            Hours = new List<DateTime>();
            // Hours run from the clock hour of the first epoch through the hour that holds the
            // last one. A first epoch at 13:20 and a last at 02:10 the next day give 13:00 to
            // 02:00, 14 hours, and Days holds the two dates.
            for (DateTime hour = agdFile.FirstEpoch.Date.AddHours(agdFile.FirstEpoch.Hour); hour <= agdFile.LastEpoch; hour = hour.AddHours(1))
                Hours.Add(hour);
            Days = new List<DateTime>();
            for (DateTime day = agdFile.FirstEpoch.Date; day <= agdFile.LastEpoch; day = day.AddDays(1))
                Days.Add(day);
            // Every per-period list is built with the same length as Hours or Days and starts at
            // zero, so the loop can index them directly.
            HoursWithWearTime = Hours.Select(h => false).ToList();
            DaysWithWearTime = Days.Select(d => false).ToList();
            HourStats = Hours.Select(h => new StatsScored()).ToList();
            DayStats = Days.Select(d => new StatsScored()).ToList();
            agdStats = new AGDStats();
            eeData = new EEData { Hours = Hours, Days = Days, HourTotalkCals = Hours.Select(h => 0.0).ToList(), DayTotalkCals = Days.Select(d => 0.0).ToList() };
            metData = new METData { HourMETRates = Hours.Select(h => 0.0).ToList(), DayMETRates = Days.Select(d => 0.0).ToList() };
            cutPointData = new CutPointData
            {
                HourBreakdown = Hours.Select(h => new double[set.CutPoints.Count]).ToList(),
                DayBreakdown = Days.Select(d => new double[set.CutPoints.Count]).ToList(),
                TotalBreakdown = new double[set.CutPoints.Count]
            };
            // Scored-epoch counts per hour and per day, used afterwards as the MET divisors.
            var hourEpochs = new int[Hours.Count];
            var dayEpochs = new int[Days.Count];
            int scored = 0;

            for (int i = 0; i < epochs.Count; i++)
            {
                AGDEpoch epoch = epochs[i];
                long tick = epoch.Time.Ticks;
                bool inWindow = false;
                // Windows are searched in order, both ends inclusive, stopping at the first window
                // that holds the tick.
                for (int w = 0; w < starts.Count && !inWindow; w++)
                    inWindow = tick >= starts[w] && tick <= stops[w];
                if (windowed && !inWindow)
                    continue;
                // h is the index of the epoch's clock hour counted from Hours[0]: an epoch at
                // 14:35 on the first day, with Hours[0] at 13:00, gets 1. d counts whole dates
                // from Days[0].
                int h = (int)(epoch.Time.Date.AddHours(epoch.Time.Hour) - Hours[0]).TotalHours;
                int d = (epoch.Time.Date - Days[0]).Days;
                HoursWithWearTime[h] = DaysWithWearTime[d] = true;
                hourEpochs[h]++;
                dayEpochs[d]++;
                scored++;
                HourStats[h].Stats.AddEpoch(epoch, agdFile.EpochLengthInSeconds);
                DayStats[d].Stats.AddEpoch(epoch, agdFile.EpochLengthInSeconds);
                agdStats.AddEpoch(epoch, agdFile.EpochLengthInSeconds);

                // The formula gives kcal per minute from per-minute rates, so its result is
                // multiplied back by the epoch length in minutes.
                double kCals = KCalsPerMinute(parameters.eeFormula, epoch.Axis1 / epochMinutes, epoch.VectorMagnitude / epochMinutes, agdFile.WeightInKG) * epochMinutes;
                eeData.HourTotalkCals[h] += kCals;
                eeData.DayTotalkCals[d] += kCals;
                eeData.TotalkCals += kCals;
                metData.HourMETRates[h] += mets[i];
                metData.DayMETRates[d] += mets[i];
                metData.TotalMETRate += mets[i];
                // The band comes from vector magnitude or from axis 1, as the set requires, taken
                // per minute; the epoch adds one to that band at every level.
                int band = set.IndexOf((set.VectorMagnitude ? epoch.VectorMagnitude : epoch.Axis1) / epochMinutes);
                cutPointData.HourBreakdown[h][band]++;
                cutPointData.DayBreakdown[d][band]++;
                cutPointData.TotalBreakdown[band]++;
            }
            // The MET sums become means over the scored epochs.
            for (int h = 0; h < Hours.Count; h++)
                metData.HourMETRates[h] = hourEpochs[h] > 0 ? metData.HourMETRates[h] / hourEpochs[h] : 0;
            for (int d = 0; d < Days.Count; d++)
                metData.DayMETRates[d] = dayEpochs[d] > 0 ? metData.DayMETRates[d] / dayEpochs[d] : 0;
            metData.TotalMETRate = scored > 0 ? metData.TotalMETRate / scored : 0;
            // Only periods with scored epochs count towards the averages; when there are none at
            // all, both averages are 0.
            int wornHours = HoursWithWearTime.Count(w => w), wornDays = DaysWithWearTime.Count(w => w);
            eeData.AverageHourlykCals = wornHours > 0 ? eeData.TotalkCals / wornHours : 0;
            eeData.AverageDailykCals = wornDays > 0 ? eeData.TotalkCals / wornDays : 0;

            if (parameters.boutCalculated)
            {
                // A new BoutData is made on each run, so bouts never carry over from an earlier
                // Calculate.
                boutData = new BoutData(agdFile);
                // Windows that a filter left empty leave no bouts: CalculateBouts takes no windows as no filter.
                if (!windowed || starts.Count > 0)
                    boutData.CalculateBouts(parameters.boutLength, parameters.minBoutLengthInMinutes, parameters.minCount, parameters.maxCount,
                        parameters.countsInMinutes, parameters.tolerance, parameters.toleranceInMinutes, parameters.useValidatedData, 0, 0, parameters.useVM, true);
                // Each bout's statistics gather the epochs whose ticks lie from the bout's start
                // tick through its stop tick, both inclusive.
                for (int b = 0; b < boutData.boutStartTicks.Count; b++)
                    foreach (AGDEpoch epoch in epochs.Where(e => e.Time.Ticks >= boutData.boutStartTicks[b] && e.Time.Ticks <= boutData.boutStopTicks[b]))
                        boutData.BoutStats[b].Stats.AddEpoch(epoch, agdFile.EpochLengthInSeconds);
            }
            // A recording with no hours gives no rows in the tab.
            Processed = Hours.Count > 0;
        }

        /// <summary>
        /// kcal per minute: Work-Energy (cpm × 0.0000191 × kg), Freedson 1998, Freedson VM 2011, and
        /// their combinations, which use Work-Energy at or below 1951 cpm (2453 VM cpm).
        /// </summary>
        public static double KCalsPerMinute(EEFormula formula, double cpm, double vmCpm, double kg)
        {
            // For example, at 2000 cpm and 70 kg, FreedsonSingleCombination is above 1951 and uses
            // 0.00094 × 2000 + 0.1346 × 70 − 7.37418 ≈ 3.93. At 1000 cpm it falls to Work-Energy:
            // 1000 × 0.0000191 × 70 ≈ 1.34.
            switch (formula)
            {
                case EEFormula.WorkEnergy:
                    return cpm * 0.0000191 * kg;
                case EEFormula.FreedsonSingleAxis:
                    return 0.00094 * cpm + 0.1346 * kg - 7.37418;
                case EEFormula.FreedsonSingleCombination:
                    return cpm > 1951 ? KCalsPerMinute(EEFormula.FreedsonSingleAxis, cpm, vmCpm, kg) : KCalsPerMinute(EEFormula.WorkEnergy, cpm, vmCpm, kg);
                case EEFormula.FreedsonVM:
                    return 0.001064 * vmCpm + 0.087512 * kg - 5.500229;
                default:
                    // Every other value, FreedsonVMCombination here, ends in this branch; its
                    // Work-Energy side is given the VM rate as cpm.
                    return vmCpm > 2453 ? KCalsPerMinute(EEFormula.FreedsonVM, cpm, vmCpm, kg) : KCalsPerMinute(EEFormula.WorkEnergy, vmCpm, vmCpm, kg);
            }
        }

        /// <summary>METs of Freedson 1998 (adults) or the children's equation, which takes the age in years.</summary>
        public static double METs(METFormula formula, double cpm, double age)
        {
            // age is used only by the children's equation; Calculate sends the Crouter formulas to
            // CrouterMETs, so they never reach this method.
            if (formula == METFormula.Childrens)
                return 2.757 + 0.0015 * cpm - 0.08957 * age - 0.000038 * cpm * age;
            return 1.439008 + 0.000795 * cpm;
        }

        /// <summary>
        /// The two-regression models (Crouter adult 2006, Crouter children 2012) on 10-second axis 1
        /// counts: each minute's coefficient of variation of its 10-second counts picks the
        /// walk/run or the lifestyle regression; every epoch of the minute gets the minute's METs.
        /// </summary>
        static double[] CrouterMETs(List<AGDEpoch> epochs, bool adult)
        {
            var mets = new double[epochs.Count];
            for (int first = 0; first < epochs.Count; )
            {
                // The minute is the epoch's time truncated to a whole minute in ticks: 10:03:25
                // gives 10:03:00, and epochs up to but not including 10:04:00 join it.
                DateTime minute = new DateTime(epochs[first].Time.Ticks - epochs[first].Time.Ticks % TimeSpan.TicksPerMinute);
                int next = first;
                var counts = new List<double>();
                while (next < epochs.Count && epochs[next].Time.Ticks - minute.Ticks < TimeSpan.TicksPerMinute)
                    counts.Add(epochs[next++].Axis1);
                // cpm is six times the mean 10-second count. A minute whose mean is 0 gets a CV of
                // 0 rather than a division by zero.
                double mean = counts.Average(), cpm = mean * 6;
                double cv = mean > 0 ? MiscOperators.GetStdev(counts) / mean * 100 : 0;
                double value;
                // For adults, at most 50 cpm is 1 MET; a CV of at most 10 takes the exponential
                // walk/run regression, and anything else takes the cubic lifestyle one. Six equal
                // counts give a CV of 0 and so the exponential. The children's thresholds use the
                // mean 10-second count, not cpm.
                if (adult)
                    value = cpm <= 50 ? 1.0
                          : cv <= 10 ? 2.379833 * Math.Exp(0.00013529 * cpm)
                          : 2.330519 + 0.001646 * cpm - 1.2017e-7 * cpm * cpm + 3.3779e-12 * cpm * cpm * cpm;
                else
                    value = mean <= 8 ? 1.0
                          : cv <= 35 ? 1.982 * Math.Exp(0.00101 * mean)
                          : 2.8323 + 0.00254 * mean;
                // Every epoch of the minute gets the same value, and the outer loop resumes at the
                // first epoch of the next minute.
                for (int i = first; i < next; i++)
                    mets[i] = value;
                first = next;
            }
            return mets;
        }
    }
}
