/*
 * Converts activity data between .agd databases and text, MATLAB and .awc files, and turns raw
 * samples into epochs. Each conversion reads the whole source into memory and maps it through
 * Values or Epoch, so columns keep the DataColumns order. AGDWriter then receives the epochs with
 * a settings dictionary, either built by Settings or copied from the source. Text files share the
 * 10-line block written by Header and parsed back by ReadHeader, and Separator picks the delimiter
 * from the extension on both sides. ReadRaw is the one reader behind RawToAGD and GT3XToText.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace Shawshank
{
    /// <summary>
    /// The File menu's conversions between .agd and the text, MATLAB, .awc and raw layouts.
    /// Epoch text (.csv, or .dat with spaces) is the 10-line header of 001's LogConverter, then
    /// one row per epoch of the .agd data columns; raw text has the same header with the period
    /// 1 / sample rate, then "axis1,axis2,axis3,hr,lux,temp" rows in g.
    /// </summary>
    public static class FileConversions
    {
        /// <summary>
        /// Column order shared by Values, Epoch, the table and the MAT-file; Reintegrate relies on
        /// hr and lux sitting at indexes 4 and 5.
        /// </summary>
        public static readonly string[] DataColumns = { "axis1", "axis2", "axis3", "steps", "hr", "lux", "inclineOff", "inclineStanding", "inclineSitting", "inclineLying" };
        static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

        /// <summary>
        /// Only a .dat extension, in any case, gives a space; every other name, including one with
        /// no extension, gives a comma: "out.DAT" gives ' ', "out.txt" gives ','.
        /// </summary>
        public static char Separator(string filename)
        {
            return Path.GetExtension(filename).ToLower() == ".dat" ? ' ' : ',';
        }

        static int[] Values(AGDEpoch e)
        {
            return new[] { e.Axis1, e.Axis2, e.Axis3, e.Steps, e.HeartRate, e.Lux, e.InclineOff, e.InclineStanding, e.InclineSitting, e.InclineLying };
        }

        /// <summary>
        /// Missing trailing values become 0 and values past the tenth are ignored, so a row of
        /// three counts yields an epoch whose steps, heart rate and the rest are zero.
        /// </summary>
        static AGDEpoch Epoch(DateTime time, IList<int> v)
        {
            Func<int, int> at = i => i < v.Count ? v[i] : 0;
            return new AGDEpoch
            {
                Time = time, Axis1 = at(0), Axis2 = at(1), Axis3 = at(2), Steps = at(3), HeartRate = at(4), Lux = at(5),
                InclineOff = at(6), InclineStanding = at(7), InclineSitting = at(8), InclineLying = at(9)
            };
        }

        /// <summary>The header lines of 001's LogConverter.WriteCsvHeader.</summary>
        static string[] Header(string serial, DateTime start, TimeSpan period)
        {
            // The download time and date are the moment of conversion, not anything read from the
            // source.
            DateTime now = DateTime.Now;
            return new[]
            {
                "------------ Data File Created By ShawshankLibrary ------------", "Serial Number: " + serial,
                "Start Time: " + start.ToString("hh:mm:ss tt", invariant), "Start Date: " + start.ToString("M/d/yyyy", invariant),
                "Epoch Period (hh:mm:ss) " + period.ToString(), "Download Time " + now.ToString("hh:mm:ss tt", invariant),
                "Download Date " + now.ToString("M/d/yyyy", invariant), "Current Memory Address: ??", "Current Battery Voltage: ??   Mode = ??",
                "--------------------------------------------------"
            };
        }

        /// <summary>Serial number, start and period of a header.</summary>
        static void ReadHeader(string[] lines, out string serial, out DateTime start, out TimeSpan period)
        {
            if (lines.Length < 10 || !lines[1].StartsWith("Serial Number: ") || !lines[4].StartsWith("Epoch Period (hh:mm:ss) "))
                throw new InvalidDataException("The file has no data file header.");
            serial = lines[1].Substring("Serial Number: ".Length).Trim();
            // Date and time are rejoined in the order Header writes them, with a 12-hour clock and
            // AM/PM.
            start = DateTime.ParseExact(lines[3].Substring("Start Date: ".Length).Trim() + " " + lines[2].Substring("Start Time: ".Length).Trim(), "M/d/yyyy hh:mm:ss tt", invariant);
            // Accepts the TimeSpan.ToString form Header writes, such as 00:01:00 for a minute or
            // 00:00:00.0100000 for 100 Hz.
            period = TimeSpan.Parse(lines[4].Substring("Epoch Period (hh:mm:ss) ".Length).Trim(), invariant);
        }

        /// <summary>
        /// The only settings written for a newly built file; the epoch length is in invariant
        /// seconds and can be fractional, e.g. 0.01 for a 10 ms period.
        /// </summary>
        static Dictionary<string, string> Settings(TimeSpan period, int axes, string serial)
        {
            return new Dictionary<string, string>
            {
                { "epochLength", period.TotalSeconds.ToString(invariant) }, { "axisCount", axes.ToString(invariant) }, { "serialNumber", serial }
            };
        }

        /// <summary>The .agd file; InvalidDataException when it is not a valid one (no data or no epoch length).</summary>
        static AGDdata ValidAGD(string agdFile)
        {
            var agd = new AGDdata(agdFile);
            if (!agd.ValidFile)
                throw new InvalidDataException("The file is not a valid .agd file.");
            return agd;
        }

        public static void AGDToText(string agdFile, string textFile)
        {
            var agd = ValidAGD(agdFile);
            char separator = Separator(textFile);
            var lines = Header(agd.SerialNumber, agd.FirstEpoch, TimeSpan.FromSeconds(agd.EpochLengthInSeconds)).ToList();
            // Every epoch becomes one row of all ten columns in DataColumns order.
            lines.AddRange(agd.ReadEpochs().Select(e => string.Join(separator.ToString(), Values(e))));
            File.WriteAllLines(textFile, lines);
        }

        public static void TextToAGD(string textFile, string agdFile)
        {
            string[] lines = File.ReadAllLines(textFile);
            string serial;
            DateTime start;
            TimeSpan period;
            ReadHeader(lines, out serial, out start, out period);
            char separator = Separator(textFile);
            // Blank lines are dropped before numbering, so the i-th non-blank row is stamped start
            // + i × period: with a 60 s period the third row gets start + 120 s.
            // RemoveEmptyEntries collapses repeated separators, which lets space-aligned .dat rows
            // parse; a non-integer value throws FormatException.
            var epochs = lines.Skip(10).Where(l => l.Trim().Length > 0)
                .Select((l, i) => Epoch(start + TimeSpan.FromTicks(period.Ticks * i), l.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Select(v => int.Parse(v.Trim(), invariant)).ToList()))
                .ToList();
            // The axis count is 3 if any epoch has a nonzero axis 2 or 3 and 1 otherwise, so a
            // three-axis file whose second and third axes are all zero is written as one-axis.
            AGDWriter.Write(agdFile, Settings(period, epochs.Any(e => e.Axis2 != 0 || e.Axis3 != 0) ? 3 : 1, serial), epochs);
        }

        /// <summary>Every data column by name, the timestamp also as date and time.</summary>
        public static void AGDToDataTable(string agdFile, string csvFile)
        {
            // No ValidFile check and no header block here; dataTimestamp is the raw DateTime
            // ticks.
            var lines = new List<string> { "dataTimestamp,date,time," + string.Join(",", DataColumns) };
            // The same time is repeated as a date and as a 24-hour time with milliseconds.
            lines.AddRange(new AGDdata(agdFile).ReadEpochs().Select(e => e.Time.Ticks + "," + e.Time.ToString("yyyy-MM-dd", invariant) + "," +
                                                                          e.Time.ToString("HH:mm:ss.fff", invariant) + "," + string.Join(",", Values(e))));
            File.WriteAllLines(csvFile, lines);
        }

        /// <summary>A Level-4 MAT-file: one n×1 double matrix per data column, the timestamp as ticks first.</summary>
        public static void AGDToMatlab(string agdFile, string matFile)
        {
            List<AGDEpoch> epochs = new AGDdata(agdFile).ReadEpochs();
            using (var writer = new BinaryWriter(File.Create(matFile)))
                foreach (string name in new[] { "dataTimestamp" }.Concat(DataColumns))
                {
                    // dataTimestamp is not in DataColumns, so its index is -1 and its matrix holds
                    // the ticks; every other name indexes into Values.
                    int column = Array.IndexOf(DataColumns, name);
                    writer.Write(0);                 // little-endian, double, full numeric matrix
                    writer.Write(epochs.Count);      // rows
                    writer.Write(1);                 // columns
                    writer.Write(0);                 // no imaginary part
                    // The name length counts the terminating zero byte written next.
                    writer.Write(name.Length + 1);
                    writer.Write(Encoding.ASCII.GetBytes(name + "\0"));
                    // Data is stored column by column, each value as an 8-byte little-endian
                    // double, one full matrix per name.
                    foreach (AGDEpoch e in epochs)
                        writer.Write(column < 0 ? (double)e.Time.Ticks : Values(e)[column]);
                }
        }

        /// <summary>
        /// An .awc: subject, start date (dd-MMM-yyyy), start time (HH:mm), epoch code (1 = 15 s,
        /// 2 = 30 s, 4 = 60 s), age, serial, gender, height, weight, unused, battery; then a line
        /// per epoch: counts or "counts,steps", optionally ending in the marker M.
        /// </summary>
        public static void AWCToAGD(string awcFile, string agdFile)
        {
            string[] lines = File.ReadAllLines(awcFile);
            if (lines.Length < 11)
                throw new InvalidDataException("The .awc file has no 11-line header.");
            // Invariant culture means English month abbreviations and a 24-hour time.
            DateTime start = DateTime.ParseExact(lines[1].Trim() + " " + lines[2].Trim(), "dd-MMM-yyyy HH:mm", invariant);
            int code = int.Parse(lines[3].Trim(), invariant);
            if (code != 1 && code != 2 && code != 4)
                throw new InvalidDataException("The .awc epoch code " + code + " is not 1, 2 or 4.");
            // The code times 15 s: code 2 gives 30 s, code 4 gives 60 s.
            TimeSpan period = TimeSpan.FromSeconds(15 * code);
            // The M marker is stripped before blank lines are dropped, so a line holding only "M"
            // is skipped and does not take an epoch slot.
            var epochs = lines.Skip(11).Select(l => l.Trim().TrimEnd('M', 'm').Trim()).Where(l => l.Length > 0)
                .Select((l, i) =>
                {
                    // Only the first two comma parts are used; a non-integer part throws
                    // FormatException.
                    int[] v = l.Split(',').Select(p => int.Parse(p.Trim(), invariant)).ToArray();
                    return new AGDEpoch { Time = start + TimeSpan.FromTicks(period.Ticks * i), Axis1 = v[0], Steps = v.Length > 1 ? v[1] : 0 };
                }).ToList();
            var settings = Settings(period, 1, lines[5].Trim());
            settings["subjectName"] = lines[0].Trim();
            settings["age"] = lines[4].Trim();
            string gender = lines[6].Trim().ToUpperInvariant();
            // Matched by first letter in any case: "m" or "Male" gives Male; anything not starting
            // with M or F gives an empty value.
            settings["gender"] = gender.StartsWith("M") ? "Male" : gender.StartsWith("F") ? "Female" : "";
            settings["heightCm"] = lines[7].Trim();
            settings["weightKg"] = lines[8].Trim();
            AGDWriter.Write(agdFile, settings, epochs);
        }

        /// <summary>
        /// A new epoch length that is a multiple of the old: counts, steps and inclinometer seconds
        /// are summed, heart rate and lux averaged.
        /// </summary>
        public static void Reintegrate(string agdFile, string newAgdFile, int epochLengthInSeconds)
        {
            var agd = ValidAGD(agdFile);
            // The truncated quotient of new over old length: 10 s to 60 s gives 6, while 10 s to
            // 45 s gives 4, and 4 × 10 ≠ 45 is rejected below.
            int factor = (int)(epochLengthInSeconds / agd.EpochLengthInSeconds);
            if (factor < 1 || factor * agd.EpochLengthInSeconds != epochLengthInSeconds)
                throw new InvalidDataException("The new epoch length must be a multiple of " + agd.EpochLengthInSeconds + " s.");
            List<AGDEpoch> epochs = agd.ReadEpochs();
            var merged = new List<AGDEpoch>();
            // Only whole groups are kept, so trailing epochs that cannot fill one are dropped: 13
            // epochs at factor 6 give 2 merged epochs.
            for (int first = 0; first + factor <= epochs.Count; first += factor)
            {
                var group = epochs.Skip(first).Take(factor).Select(Values).ToList();
                // A merged epoch takes its first member's time; columns 4 and 5 are rounded means
                // and every other column is a sum. Math.Round rounds halves to even, so heart
                // rates 70 and 71 average 70.5 and give 70.
                merged.Add(Epoch(epochs[first].Time, Enumerable.Range(0, DataColumns.Length)
                    .Select(c => c == 4 || c == 5 ? (int)Math.Round(group.Average(v => v[c])) : group.Sum(v => v[c])).ToList()));
            }
            // Every source setting is copied and only epochLength replaced, so serial, axis count
            // and subject settings carry over.
            var settings = new Dictionary<string, string>(ReadSettings(agdFile)) { ["epochLength"] = epochLengthInSeconds.ToString(invariant) };
            AGDWriter.Write(newAgdFile, settings, merged);
        }

        /// <summary>
        /// Reads the settings table directly; a null value becomes an empty string and a repeated
        /// name keeps its last value.
        /// </summary>
        static Dictionary<string, string> ReadSettings(string agdFile)
        {
            var settings = new Dictionary<string, string>();
            using (var connection = AGDdata.Open(agdFile))
            using (var command = new System.Data.SQLite.SQLiteCommand("SELECT settingName, settingValue FROM settings", connection))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    settings[reader.GetString(0)] = reader.IsDBNull(1) ? "" : reader.GetString(1);
            return settings;
        }

        /// <summary>Raw samples (milli-g), their start and sample rate, from raw text, a raw .agd or a .gt3x.</summary>
        public static List<double[]> ReadRaw(string rawFile, out DateTime start, out int sampleRate, out string serial)
        {
            // The extension picks one of three readers; anything other than .gt3x or .agd is
            // parsed as raw text.
            string extension = Path.GetExtension(rawFile).ToLower();
            if (extension == ".gt3x")
                using (ZipArchive zip = ZipFile.OpenRead(rawFile))
                {
                    // Each info.txt line is split at its first ": "; a repeated key makes
                    // ToDictionary throw, and a missing Sample Rate, Start Date or Serial Number
                    // throws KeyNotFoundException.
                    var info = new StreamReader(zip.GetEntry("info.txt").Open()).ReadToEnd().Split('\n').Where(l => l.Contains(": "))
                        .ToDictionary(l => l.Substring(0, l.IndexOf(": ")), l => l.Substring(l.IndexOf(": ") + 2).Trim());
                    sampleRate = int.Parse(info["Sample Rate"], invariant);
                    // Start Date is read as a count of DateTime ticks, not as a formatted date.
                    start = new DateTime(long.Parse(info["Start Date"], invariant));
                    serial = info["Serial Number"];
                    using (var bytes = new MemoryStream())
                    {
                        // The whole activity.bin is buffered in memory before
                        // RawConverter.ReadActivity decodes it.
                        zip.GetEntry("activity.bin").Open().CopyTo(bytes);
                        return RawConverter.ReadActivity(bytes.ToArray());
                    }
                }
            if (extension == ".agd")
            {
                var agd = new AGDdata(rawFile);
                List<AGDEpoch> epochs = agd.ReadEpochs();
                start = agd.FirstEpoch;
                serial = agd.SerialNumber;
                // The rate comes from the gap between the first two epochs: 100000 ticks gives
                // 10,000,000 / 100000 = 100 Hz; with one or no epoch it falls back to 1. Axis
                // counts are returned unscaled.
                sampleRate = epochs.Count > 1 ? (int)Math.Round(TimeSpan.TicksPerSecond / (double)(epochs[1].Time.Ticks - epochs[0].Time.Ticks)) : 1;
                return epochs.Select(e => new double[] { e.Axis1, e.Axis2, e.Axis3 }).ToList();
            }
            string[] lines = File.ReadAllLines(rawFile);
            TimeSpan period;
            ReadHeader(lines, out serial, out start, out period);
            // A 0.01 s period gives 100; a period of 2 s or more rounds to 0 and is rejected
            // below.
            sampleRate = (int)Math.Round(1 / period.TotalSeconds);
            if (sampleRate < 1)
                throw new InvalidDataException("The file is not valid raw data: its period " + period + " is no sample period.");
            char separator = Separator(rawFile);
            // Only the first three fields are kept and multiplied by 1000, turning g into milli-g,
            // the inverse of GT3XToText's division.
            return lines.Skip(10).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).Take(3).Select(v => double.Parse(v, invariant) * 1000).ToArray()).ToList();
        }

        /// <summary>Raw to Epoch: this program's counts (RawConverter) at the epoch length, on the given axes.</summary>
        public static void RawToAGD(string rawFile, string agdFile, int epochLengthInSeconds, int axes)
        {
            DateTime start;
            int sampleRate;
            string serial;
            List<double[]> samples = ReadRaw(rawFile, out start, out sampleRate, out serial);
            // Any axes value other than 1 is recorded as three axes, while the value itself still
            // goes to ToEpochs.
            AGDWriter.Write(agdFile, Settings(TimeSpan.FromSeconds(epochLengthInSeconds), axes == 1 ? 1 : 3, serial),
                RawConverter.ToEpochs(samples, start, sampleRate, epochLengthInSeconds, axes));
        }

        /// <summary>.GT3X → .CSV: the raw text of a downloaded recording.</summary>
        public static void GT3XToText(string gt3xFile, string textFile)
        {
            DateTime start;
            int sampleRate;
            string serial;
            // ReadRaw chooses by extension, so a raw .agd or raw text file passes through here
            // too.
            List<double[]> samples = ReadRaw(gt3xFile, out start, out sampleRate, out serial);
            string separator = Separator(textFile).ToString();
            // In ticks: TimeSpan.FromSeconds keeps whole milliseconds, and 60, 80 or 90 Hz would not read back.
            var lines = Header(serial, start, TimeSpan.FromTicks((long)Math.Round(TimeSpan.TicksPerSecond / (double)sampleRate))).ToList();
            // Each row is the three axes in g to three decimals followed by zeros for hr, lux and
            // temp.
            lines.AddRange(samples.Select(s => string.Join(separator, s.Select(v => (v / 1000).ToString("0.000", invariant))) + separator + "0" + separator + "0" + separator + "0"));
            File.WriteAllLines(textFile, lines);
        }
    }
}
