using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Shawshank;
using ShawshankLibrary.Controls;

namespace ShawshankLibrary
{
    /// <summary>One person of the Data Comparison tab: a user's subject or a row of the reference population.</summary>
    public class ComparisonSubject
    {
        public Gender Gender { get; set; }
        public double Age { get; set; }
        public double WeightKg { get; set; }
        public double HeightCm { get; set; }
        public double CountsPerMinute { get; set; }
        public double KCalsPerDay { get; set; }

        public double BMI
        {
            get { return HeightCm > 0 ? WeightKg / Math.Pow(HeightCm / 100, 2) : 0; }
        }
    }

    /// <summary>
    /// The user's subjects against a reference population. The reference is a CSV whose path is
    /// a setting, one row per participant: gender (Male/Female or M/F), age in years, weight kg,
    /// height cm, counts per minute, kcal per day; a first line that is not numbers is a header.
    /// </summary>
    public static class DataComparison
    {
        public static List<ComparisonSubject> LoadReference(string csv)
        {
            var subjects = new List<ComparisonSubject>();
            foreach (string line in File.ReadAllLines(csv).Where(l => l.Trim().Length > 0))
            {
                string[] v = line.Split(',').Select(p => p.Trim()).ToArray();
                double[] numbers = new double[5];
                if (v.Length < 6 || Enumerable.Range(0, 5).Any(i => !double.TryParse(v[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i])))
                    continue;
                string gender = v[0].ToUpperInvariant();
                subjects.Add(new ComparisonSubject
                {
                    Gender = gender.StartsWith("M") ? Gender.Male : gender.StartsWith("F") ? Gender.Female : Gender.Unspecified,
                    Age = numbers[0], WeightKg = numbers[1], HeightCm = numbers[2], CountsPerMinute = numbers[3], KCalsPerDay = numbers[4]
                });
            }
            return subjects;
        }

        /// <summary>
        /// A subject from an .agd: axis 1 summed per minute (only in the wear windows when asked
        /// and present), its mean counts per minute, and kcal per day by the Freedson combination.
        /// Null, with the reason, when the file lacks what the comparison needs.
        /// </summary>
        public static ComparisonSubject FromAGD(AGDdata agd, bool useValidated, out string problem)
        {
            problem = !agd.ValidFile ? "not a valid .agd file" : agd.Gender == Gender.Unspecified ? "no gender" : agd.Age <= 0 ? "no age"
                    : agd.WeightInKG <= 0 ? "no weight" : agd.HeightCm <= 0 ? "no height" : null;
            if (problem != null)
                return null;
            bool windows = useValidated && agd.wtvStartTicks.Count > 0;
            var minutes = agd.ReadEpochs()
                .Where(e => !windows || Enumerable.Range(0, agd.wtvStartTicks.Count).Any(i => e.Time.Ticks >= agd.wtvStartTicks[i] && e.Time.Ticks <= agd.wtvStopTicks[i]))
                .GroupBy(e => e.Time.Ticks / TimeSpan.TicksPerMinute)
                .Select(m => new { Axis1 = m.Sum(e => (double)e.Axis1), VM = m.Sum(e => e.VectorMagnitude) }).ToList();
            if (minutes.Count == 0)
            {
                problem = "no data in its wear windows";
                return null;
            }
            double kcals = minutes.Sum(m => DataScoringData.KCalsPerMinute(EEFormula.FreedsonSingleCombination, m.Axis1, m.VM, agd.WeightInKG));
            return new ComparisonSubject
            {
                Gender = agd.Gender, Age = agd.Age, WeightKg = agd.WeightInKG, HeightCm = agd.HeightCm,
                CountsPerMinute = minutes.Average(m => m.Axis1), KCalsPerDay = kcals / (minutes.Count / 1440.0)
            };
        }
    }

    /// <summary>The Data Comparison filter: gender (0 all, 1 male, 2 female) and optional ranges.</summary>
    public class ComparisonFilter
    {
        public int Gender { get; set; }
        public Tuple<double, double> Age { get; set; }
        public Tuple<double, double> WeightKg { get; set; }
        public Tuple<double, double> HeightCm { get; set; }
        public Tuple<double, double> BMI { get; set; }

        static bool In(Tuple<double, double> range, double value)
        {
            return range == null || (value >= range.Item1 && value <= range.Item2);
        }

        public bool Matches(ComparisonSubject s)
        {
            return (Gender == 0 || (Gender == 1 && s.Gender == Shawshank.Gender.Male) || (Gender == 2 && s.Gender == Shawshank.Gender.Female))
                   && In(Age, s.Age) && In(WeightKg, s.WeightKg) && In(HeightCm, s.HeightCm) && In(BMI, s.BMI);
        }
    }
}
