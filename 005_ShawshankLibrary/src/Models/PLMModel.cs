/*
 * Builds a PLM report model from one or two legs' recordings and each night's statistics. The
 * constructor stores its inputs, works out age and device serial numbers, then calls
 * CalculatePLMData. That method pairs each night's in-bed and out-of-bed times with the legs'
 * stats to build PLMSleepPeriod entries, summing time and movements and averaging the per-hour
 * rate. GenerateHTMLReport passes the finished model to ReportGenerator. Every exception from the
 * age step is caught, including the one raised when both recordings are null, and the age is then
 * set to 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ShawshankLibrary.PLM;
using ShawshankLibrary.Reports;
using Shawshank;

namespace ShawshankLibrary.Models
{
    public class PLMModel : IReportHTMLViewable
    {
        public string PatientName { get; set; }
        public Shawshank.Gender Gender { get; set; }
        public DateTime DOB { get; set; }
        public int Age { get; set; }

        public TimeSpan TotalScoredPLMTime { get; set; }
        public int TotalSleepPeriods { get; set; }
        public double AveragePLMI { get; set; }
        public double TotalPLMMovements { get; set; }

        public string LeftLimbDeviceSN { get; set; }
        public string RightLimbDeviceSN { get; set; }

        /// <summary>
        /// Either leg's recording may be null; only the non-null ones supply a serial number, and
        /// the age date comes from the left leg first.
        /// </summary>
        private AGDdata leftAGD;
        private AGDdata rightAGD;
        /// <summary>
        /// Read by index in step with the leg stats lists, with one entry per night.
        /// </summary>
        private List<SleepTime> sleepTimes;
        private List<PLMSleepPeriodStats> leftLegStats;
        private List<PLMSleepPeriodStats> rightLegStats;
        private string notes;

        /// <summary>The notes given with the analysis, for the report.</summary>
        public string Notes
        {
            get { return notes; }
        }

        private List<PLMSleepPeriod> _periods;

        /// <summary>
        /// Because this constructor is private, outside code must use the full constructor, which
        /// also runs the calculation.
        /// </summary>
        private PLMModel() { }

        public PLMModel(AGDdata leftAGD, AGDdata rightAGD, List<PLMSleepPeriodStats> leftLegStats, List<PLMSleepPeriodStats> rightLegStats, string patientName, Shawshank.Gender gender, string notes, DateTime dob, List<SleepTime> sleepTimes)
        {
            this.leftAGD = leftAGD;
            this.rightAGD = rightAGD;
            this.leftLegStats = leftLegStats;
            this.rightLegStats = rightLegStats;
            this.notes = notes;
            this.PatientName = patientName;
            this.Gender = gender;
            this.DOB = dob;
            this.sleepTimes = sleepTimes;

            try
            {
                // Whole-year age from the elapsed ticks since birth; ticks on their own count from
                // year 1, so 30.5 years elapsed gives Year 31, minus 1 is 30. The leg recorded
                // (left, else right) gives the date; a birth date after it falls back to 0.
                this.Age = new DateTime((leftAGD ?? rightAGD).FirstEpoch.Subtract(DOB).Ticks).Year - 1;
            }
            catch
            {
                // Reached on any failure in the age step, such as both recordings being null or a
                // birth date later than the first epoch.
                this.Age = 0;
            }

            if (leftAGD != null)
                this.LeftLimbDeviceSN = leftAGD.SerialNumber;
            if (rightAGD != null)
                this.RightLimbDeviceSN = rightAGD.SerialNumber;

            // Runs last, once every field it reads has been set.
            CalculatePLMData();
        }

        public List<PLMSleepPeriod> SleepPeriods
        {
            get { return _periods; }
        }

        private void CalculatePLMData()
        {
            // One period per night from whichever leg has more entries; a missing (null) leg has
            // none. sleepTimes must hold at least this many entries, and a leg list that is
            // non-empty but shorter than the other will fail on indexing.
            this.TotalSleepPeriods = Math.Max(leftLegStats == null ? 0 : leftLegStats.Count, rightLegStats == null ? 0 : rightLegStats.Count);
            // TotalScoredPLMTime is not reset here; it starts at its default of zero and is only
            // added to in the loop.
            this.TotalPLMMovements = 0;
            this._periods = new List<PLMSleepPeriod>(this.TotalSleepPeriods);

            for (int i = 0; i < TotalSleepPeriods; i++)
            {
                PLMSleepPeriod period = new PLMSleepPeriod();
                period.AnalysisStart = this.sleepTimes[i].InBedTime;
                period.AnalysisEnd = this.sleepTimes[i].OutBedTime;
                
                // Adds each night's in-bed to out-of-bed span; for example, 22:00 to 06:30 adds
                // 8.5 hours.
                this.TotalScoredPLMTime += period.AnalysisTotalTime;

                // A null or empty leg gets a PLMLimb with every value at 0 rather than null, so
                // later reads of its fields do not fail.
                if (leftLegStats != null && leftLegStats.Count > 0)
                {
                    period.LeftLimb = new PLMSleepPeriod.PLMLimb(leftLegStats[i]);
                    // Movement counts are added across both legs, not averaged as the BothLimbs
                    // figures are.
                    this.TotalPLMMovements += leftLegStats[i].m_PLMMovements;
                }
                else
                    period.LeftLimb = new PLMSleepPeriod.PLMLimb();

                if (rightLegStats != null && rightLegStats.Count > 0)
                {
                    period.RightLimb = new PLMSleepPeriod.PLMLimb(rightLegStats[i]);
                    this.TotalPLMMovements += rightLegStats[i].m_PLMMovements;
                }
                else
                    period.RightLimb = new PLMSleepPeriod.PLMLimb();

                // With one leg missing, BothLimbs is the same object as the present leg's PLMLimb,
                // so a change to one shows in the other.
                if (leftLegStats == null || leftLegStats.Count == 0)
                    period.BothLimbs = period.RightLimb;
                else if (rightLegStats == null || rightLegStats.Count == 0)
                    period.BothLimbs = period.LeftLimb;
                else //both present: average everything together.
                {
                    period.BothLimbs = new PLMSleepPeriod.PLMLimb();
                    // This is a plain mean of the two legs with no weighting by recording time;
                    // for example, 12 and 20 per hour give 16.
                    period.BothLimbs.PLMPerHour = (period.LeftLimb.PLMPerHour + period.RightLimb.PLMPerHour) / 2.0;
                    period.BothLimbs.MinutesOfPLM = (period.LeftLimb.MinutesOfPLM + period.RightLimb.MinutesOfPLM) / 2.0;
                    period.BothLimbs.NumberOfPLMBouts = (period.LeftLimb.NumberOfPLMBouts + period.RightLimb.NumberOfPLMBouts) / 2.0;
                    period.BothLimbs.AvgPLMBoutLength = (period.LeftLimb.AvgPLMBoutLength + period.RightLimb.AvgPLMBoutLength) / 2.0;
                    period.BothLimbs.PLMIntensityPercent = (period.LeftLimb.PLMIntensityPercent + period.RightLimb.PLMIntensityPercent) / 2.0;
                }


                this._periods.Add(period);
            }
            // Mean of the nightly BothLimbs rates; for example, nights of 16 and 10 give 13. With
            // no nights the result is 0, avoiding the exception Average throws on an empty
            // sequence.
            this.AveragePLMI = this._periods.Count > 0 ? this._periods.Average(p => p.BothLimbs.PLMPerHour) : 0;
        }

        public string GenerateHTMLReport()
        {
            return ReportGenerator.RenderPLMReport(this);
        }

        public class PLMSleepPeriod
        {
            public class PLMLimb
            {
                public PLMLimb() { }
                /// <summary>
                /// Copies the stats fields one to one, with m_PLMI becoming PLMPerHour and
                /// m_AvgPLMBoutIntensity becoming PLMIntensityPercent.
                /// </summary>
                public PLMLimb(PLMSleepPeriodStats stats)
                {
                    this.PLMPerHour = stats.m_PLMI;
                    this.MinutesOfPLM = stats.m_LengthOfPLMInMinutes;
                    this.NumberOfPLMBouts = stats.m_PLMBoutsCount;
                    this.AvgPLMBoutLength = stats.m_AvgLengthOfPLMBoutInMinutes;
                    this.PLMIntensityPercent = stats.m_AvgPLMBoutIntensity;
                }

                public double PLMPerHour { get; set; }
                public double MinutesOfPLM { get; set; }
                public double NumberOfPLMBouts { get; set; }
                public double AvgPLMBoutLength { get; set; }
                public double PLMIntensityPercent { get; set; }
            }

            public DateTime AnalysisStart { get; set; }
            public DateTime AnalysisEnd { get; set; }
            /// <summary>
            /// Computed on each read from the two times, so an out time earlier than the in time
            /// gives a negative span.
            /// </summary>
            public TimeSpan AnalysisTotalTime { get { return this.AnalysisEnd - this.AnalysisStart; } }

            public PLMLimb LeftLimb { get; set; }
            public PLMLimb RightLimb { get; set; }
            public PLMLimb BothLimbs { get; set; }


        }
    }
}
