using System;
using System.Collections.Generic;
using System.Linq;

namespace Shawshank
{
    public static class MiscOperators
    {
        /// <summary>True in Lite mode, when the licence check did not pass.</summary>
        public static bool ActiLifeLite = true;

        /// <summary>The initialization template in use, or null.</summary>
        public static InitializeTemplate currentTemplate;

        /// <summary>A window of the day that scoring keeps, on the days its type picks.</summary>
        public class ScoringFilter
        {
            public enum FilterType { AllDays, SpecificDate, Weekdays, Weekends, DayOfTheWeek }

            /// <summary>A new filter keeps the whole of every day.</summary>
            public ScoringFilter()
            {
                Name = "Filter";
                StopTime = DateTime.Today.AddDays(1).AddSeconds(-1);
            }

            public bool Use { get; set; }
            public string Name { get; set; }
            public FilterType type { get; set; }
            public DateTime SpecificDate { get; set; }
            /// <summary>0 is Sunday, as DayOfWeek counts.</summary>
            public int DayOfTheWeek { get; set; }
            public DateTime StartTime { get; set; }
            public DateTime StopTime { get; set; }

            public bool Picks(DateTime day)
            {
                switch (type)
                {
                    case FilterType.SpecificDate: return day.Date == SpecificDate.Date;
                    case FilterType.Weekdays: return day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday;
                    case FilterType.Weekends: return day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday;
                    case FilterType.DayOfTheWeek: return (int)day.DayOfWeek == DayOfTheWeek;
                    default: return true;
                }
            }
        }

        /// <summary>An intensity band, in counts per minute; Max is int.MaxValue for the last band.</summary>
        public class CutPoint
        {
            public string Name { get; set; }
            public int Min { get; set; }
            public int Max { get; set; }
        }

        /// <summary>Published cut points; VectorMagnitude sets score the vector magnitude, the others axis 1.</summary>
        public class CutPointSet
        {
            public string Name { get; set; }
            public bool VectorMagnitude { get; set; }
            public List<CutPoint> CutPoints { get; set; }

            /// <param name="bands">Pairs of band name and lowest counts per minute, in rising order.</param>
            public CutPointSet(string name, bool vectorMagnitude, params object[] bands)
            {
                Name = name;
                VectorMagnitude = vectorMagnitude;
                CutPoints = new List<CutPoint>();
                for (int i = 0; i < bands.Length; i += 2)
                    CutPoints.Add(new CutPoint { Name = (string)bands[i], Min = (int)bands[i + 1], Max = i + 2 < bands.Length ? (int)bands[i + 3] - 1 : int.MaxValue });
            }

            /// <summary>The band of a counts-per-minute rate.</summary>
            public int IndexOf(double countsPerMinute)
            {
                int index = 0;
                while (index + 1 < CutPoints.Count && countsPerMinute >= CutPoints[index + 1].Min)
                    index++;
                return index;
            }

            public override string ToString()
            {
                return Name;
            }
        }

        /// <summary>The sets that Settings.CutPointSetIndex picks from.</summary>
        public static List<CutPointSet> CutPointSets = new List<CutPointSet>
        {
            new CutPointSet("Freedson Adult (1998)", false, "Sedentary", 0, "Light", 100, "Moderate", 1952, "Vigorous", 5725, "Very Vigorous", 9499),
            new CutPointSet("Freedson Adult VM (2011)", true, "Light", 0, "Moderate", 2690, "Vigorous", 6167, "Very Vigorous", 9643),
            new CutPointSet("Evenson Children (2008)", false, "Sedentary", 0, "Light", 101, "Moderate", 2296, "Vigorous", 4012),
            new CutPointSet("Troiano Adult (2008)", false, "Sedentary", 0, "Light", 100, "Moderate", 2020, "Vigorous", 5999),
        };

        /// <summary>The statistic columns of the Data Scoring results and report, in AGDStats.Columns order.</summary>
        public static Dictionary<string, ShawshankLibrary.ColumnShowColumnNumber> DataScoringColumns = StatisticColumns();

        static Dictionary<string, ShawshankLibrary.ColumnShowColumnNumber> StatisticColumns()
        {
            var columns = new Dictionary<string, ShawshankLibrary.ColumnShowColumnNumber>();
            for (int i = 0; i < AGDStats.Columns.GetLength(0); i++)
                columns.Add(AGDStats.Columns[i, 0], new ShawshankLibrary.ColumnShowColumnNumber(true, i) { Definition = AGDStats.Columns[i, 1] });
            return columns;
        }

        /// <summary>The date/time filters of the Data Scoring tab.</summary>
        public static List<ScoringFilter> ScoringFilters = new List<ScoringFilter>();

        public static bool UseScoringFilters()
        {
            return ScoringFilters.Any(f => f.Use);
        }

        /// <summary>
        /// The windows (start and stop ticks) of the file that the filters in use keep, cut to the
        /// file's wear windows when useVerifiedData; none when no filter is in use.
        /// </summary>
        public static void GenerateFilterArraysFromAGD(AGDdata agd, bool useVerifiedData, out List<long> starts, out List<long> stops)
        {
            starts = new List<long>();
            stops = new List<long>();
            if (!UseScoringFilters())
                return;
            for (DateTime day = agd.FirstEpoch.Date; day <= agd.LastEpoch.Date; day = day.AddDays(1))
                foreach (ScoringFilter filter in ScoringFilters.Where(f => f.Use && f.Picks(day)))
                {
                    long start = (day + filter.StartTime.TimeOfDay).Ticks, stop = (day + filter.StopTime.TimeOfDay).Ticks;
                    if (!useVerifiedData)
                    {
                        starts.Add(start);
                        stops.Add(stop);
                        continue;
                    }
                    for (int i = 0; i < agd.wtvStartTicks.Count; i++)
                        if (agd.wtvStartTicks[i] <= stop && agd.wtvStopTicks[i] >= start)
                        {
                            starts.Add(Math.Max(start, agd.wtvStartTicks[i]));
                            stops.Add(Math.Min(stop, agd.wtvStopTicks[i]));
                        }
                }
        }

        /// <summary>The sample standard deviation; 0 for fewer than two values.</summary>
        public static double GetStdev(List<double> values)
        {
            if (values.Count < 2)
                return 0;
            double mean = values.Average();
            return Math.Sqrt(values.Sum(v => (v - mean) * (v - mean)) / (values.Count - 1));
        }

        /// <summary>The charge left, as a whole percentage, for a battery voltage between 3.4 V (empty) and 4.2 V (full).</summary>
        public static string GetBatteryPercentString(double volts)
        {
            return ((int)Math.Round(Math.Max(0, Math.Min(1, (volts - 3.4) / 0.8)) * 100)).ToString();
        }

        /// <summary>Days, hours, minutes and seconds, for example "2 days 03:04:05".</summary>
        public static string TimeSpanIntoString(TimeSpan span)
        {
            return (span.Days > 0 ? span.Days + (span.Days == 1 ? " day " : " days ") : "") + span.ToString(@"hh\:mm\:ss");
        }

        /// <summary>The AGD File Viewer: the file's settings and a read-only grid of its data.</summary>
        public static void OpenAGDViewerByFilename(string filename, int top, int left)
        {
            var agd = new AGDdata(filename);
            var form = new System.Windows.Forms.Form { Text = "AGD File Viewer: " + System.IO.Path.GetFileName(filename), Top = top + 30, Left = left + 30, Width = 760, Height = 520,
                StartPosition = System.Windows.Forms.FormStartPosition.Manual };
            var grid = new System.Windows.Forms.DataGridView { Dock = System.Windows.Forms.DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            grid.Columns.Add("time", "Date/Time");
            foreach (string column in FileConversions.DataColumns)
                grid.Columns.Add(column, column);
            if (agd.ValidFile)
                foreach (AGDEpoch e in agd.ReadEpochs())
                    grid.Rows.Add(new object[] { e.Time.ToString("G"), e.Axis1, e.Axis2, e.Axis3, e.Steps, e.HeartRate, e.Lux, e.InclineOff, e.InclineStanding, e.InclineSitting, e.InclineLying });
            form.Controls.Add(grid);
            form.Controls.Add(new System.Windows.Forms.Label
            {
                Dock = System.Windows.Forms.DockStyle.Top, Height = 40,
                Text = agd.ValidFile ? "Subject: " + agd.SubjectName + "   Serial: " + agd.SerialNumber + "   Epoch: " + agd.EpochLengthInSeconds + " s   Axes: " + agd.AxisCount +
                                       "\r\n" + agd.FirstEpoch.ToString("g") + " - " + agd.LastEpoch.ToString("g")
                                     : "Not a valid .agd file."
            });
            form.Show();
        }
    }
}
