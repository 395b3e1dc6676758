/*
 * Each test gets a fresh temporary folder holding a two-hour .agd of 15 s epochs built in the
 * constructor. The test runs the File menu conversions on that file and reads the results back,
 * through AGDdata or through the bytes and text the conversions write. Refused inputs must throw
 * InvalidDataException and leave no output behind. The clinical report is checked through the text
 * that the external pdftotext tool extracts from its PDF. Dispose removes the folder and
 * everything the test wrote into it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Shawshank;
using Xunit;

namespace Tests.Window
{
    /// <summary>The File menu's conversions and the clinical report on made-up files.</summary>
    public class FileConversionsTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance keeps the folder unique; xUnit makes one instance per test, so
        /// each test gets its own folder and its own copy of the .agd.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "conversions-" + Guid.NewGuid().ToString("N"));
        readonly string agd;
        /// <summary>
        /// With 23:00 as the start, the first calendar day gets 60 minutes of the data and the
        /// second day the other 60.
        /// </summary>
        static readonly DateTime start = new DateTime(2026, 2, 2, 23, 0, 0);

        public FileConversionsTests()
        {
            Directory.CreateDirectory(folder);
            agd = Path.Combine(folder, "s.agd");
            // Eight 15 s epochs per minute over two hours across midnight.
            AGDWriter.Write(agd, new Dictionary<string, string> { { "epochLength", "15" }, { "axisCount", "3" }, { "subjectName", "Ada" }, { "serialNumber", "NEO9" } },
                Enumerable.Range(0, 480).Select(i => new AGDEpoch { Time = start.AddSeconds(15 * i), Axis1 = i, Axis2 = 2 * i, Axis3 = 3, Steps = i % 4, HeartRate = 60 + i % 4, Lux = 10 }));
        }

        public void Dispose()
        {
            // The recursive delete removes the test's outputs together with the folder.
            Directory.Delete(folder, true);
        }

        string In(string name)
        {
            return Path.Combine(folder, name);
        }

        [Fact]
        public void EpochTextDataTableAndReintegration()
        {
            FileConversions.AGDToText(agd, In("s.csv"));
            FileConversions.TextToAGD(In("s.csv"), In("back.agd"));
            List<AGDEpoch> before = new AGDdata(agd).ReadEpochs(), after = new AGDdata(In("back.agd")).ReadEpochs();
            // Only time, the first two axes and heart rate go into the compared strings, so the
            // third axis, steps and lux are not checked by this round trip.
            Assert.Equal(before.Select(e => e.Time.Ticks + ":" + e.Axis1 + ":" + e.Axis2 + ":" + e.HeartRate), after.Select(e => e.Time.Ticks + ":" + e.Axis1 + ":" + e.Axis2 + ":" + e.HeartRate));
            Assert.Equal(15, new AGDdata(In("back.agd")).EpochLengthInSeconds);

            FileConversions.AGDToDataTable(agd, In("t.csv"));
            string[] table = File.ReadAllLines(In("t.csv"));
            Assert.Equal("dataTimestamp,date,time,axis1,axis2,axis3,steps,hr,lux,inclineOff,inclineStanding,inclineSitting,inclineLying", table[0]);
            // The table has one header line plus one row per epoch: 1 + 480.
            Assert.Equal(481, table.Length);

            FileConversions.Reintegrate(agd, In("60.agd"), 60);
            List<AGDEpoch> minutes = new AGDdata(In("60.agd")).ReadEpochs();
            // Four 15 s epochs fold into each minute: 480 / 4 = 120.
            Assert.Equal(120, minutes.Count);
            Assert.Equal(0 + 1 + 2 + 3, minutes[0].Axis1);
            // Counts and steps are summed over the four epochs: the first axis gives 0+1+2+3, and
            // steps, being i % 4, also give 0+1+2+3 = 6.
            Assert.Equal(6, minutes[0].Steps);
            // Heart rate is not summed: the first minute's rates 60, 61, 62 and 63 would add to
            // 246, yet the minute holds 62.
            Assert.Equal(62, minutes[0].HeartRate);
            // A 50 s target, which 15 s epochs do not divide into, must be refused.
            Assert.Throws<InvalidDataException>(() => FileConversions.Reintegrate(agd, In("bad.agd"), 50));
        }

        [Fact]
        public void MatlabAndAwc()
        {
            FileConversions.AGDToMatlab(agd, In("s.mat"));
            using (var reader = new BinaryReader(File.OpenRead(In("s.mat"))))
            {
                // The first five integers are read as a matrix header: 480 rows (one per epoch),
                // one column, and a name length of 14, which is the 13-letter name plus its
                // terminating zero.
                Assert.Equal(new[] { 0, 480, 1, 0, 14 }, Enumerable.Range(0, 5).Select(i => reader.ReadInt32()));
                Assert.Equal("dataTimestamp\0", Encoding.ASCII.GetString(reader.ReadBytes(14)));
                // The first stored value is the start time in ticks, written as a double.
                Assert.Equal(start.Ticks, reader.ReadDouble());
            }

            // Only the last three lines become epochs, and '0,4' and '33 M' are read by their
            // leading numbers, 0 and 33.
            File.WriteAllLines(In("a.awc"), new[] { "Bo", "03-Mar-2026", "08:30", "2", "41", "AW123", "F", "170", "65", "", "3.1", "120", "0,4", "33 M" });
            FileConversions.AWCToAGD(In("a.awc"), In("a.agd"));
            var awc = new AGDdata(In("a.agd"));
            Assert.Equal(30, awc.EpochLengthInSeconds);
            Assert.Equal(Gender.Female, awc.Gender);
            Assert.Equal(new[] { 120, 0, 33 }, awc.ReadEpochs().Select(e => e.Axis1));
            // Three 30 s epochs starting at 08:30 put the last one 60 s later, at 08:31.
            Assert.Equal(new DateTime(2026, 3, 3, 8, 31, 0), awc.LastEpoch);
        }

        [Fact]
        public void RawTextBecomesEpochs()
        {
            var lines = new List<string> { "banner", "Serial Number: RAW1", "Start Time: 09:00:00 AM", "Start Date: 3/4/2026", "Epoch Period (hh:mm:ss) 00:00:00.0333333",
                "Download Time 10:00:00 AM", "Download Date 3/4/2026", "Current Memory Address: ??", "Current Battery Voltage: ??   Mode = ??", "-----" };
            // The 1,800 samples alternate +0.5 and -0.5 in the first column and hold a steady
            // 1.000 in the third; at the 30 Hz rate given by the 1/30 s period above, they span 60
            // s.
            lines.AddRange(Enumerable.Range(0, 30 * 60).Select(i => (i % 2 == 0 ? "0.500" : "-0.500") + ",0.000,1.000,0,0,0"));
            File.WriteAllLines(In("raw.csv"), lines);
            FileConversions.RawToAGD(In("raw.csv"), In("raw.agd"), 15, 3);
            List<AGDEpoch> epochs = new AGDdata(In("raw.agd")).ReadEpochs();
            // 60 s of data in 15 s epochs gives 4 epochs, the last starting 45 s after 09:00.
            Assert.Equal(4, epochs.Count);
            Assert.Equal(new DateTime(2026, 3, 4, 9, 0, 45), epochs[3].Time);
            // Each epoch holds 450 samples of 500 milli-g magnitude, and the expected count is
            // written as 450 × 500 / 30 = 7500.
            Assert.Equal(450 * 500 / 30, epochs[0].Axis1);
            // The unvarying third column yields no count.
            Assert.Equal(0, epochs[0].Axis3);

            // A .gt3x's rate reads back exactly from its raw text (1/90 s is no whole number of milliseconds).
            using (var zip = System.IO.Compression.ZipFile.Open(In("r.gt3x"), System.IO.Compression.ZipArchiveMode.Create))
            {
                // The archive holds info.txt (serial, a 90 Hz rate and the start as ticks) and
                // activity.bin (1,080 zero bytes), which the conversion must read as 180 six-byte
                // samples.
                using (var info = new StreamWriter(zip.CreateEntry("info.txt").Open()))
                    info.Write("Serial Number: RAW2\nSample Rate: 90\nStart Date: " + start.Ticks + "\n");
                using (Stream activity = zip.CreateEntry("activity.bin").Open())
                    activity.Write(new byte[6 * 180], 0, 6 * 180);
            }
            FileConversions.GT3XToText(In("r.gt3x"), In("r.csv"));
            DateTime read;
            int rate;
            string serial;
            // ReadRaw returns the samples and gives back the start, rate and serial through its
            // out parameters.
            Assert.Equal(180, FileConversions.ReadRaw(In("r.csv"), out read, out rate, out serial).Count);
            Assert.Equal(90, rate);
        }

        [Fact]
        public void FilesThatAreNotValidAreRefusedAndNothingIsWritten()
        {
            // Epoch text has no sample period; an .agd without rows, or a file that is no .agd, is not valid.
            FileConversions.AGDToText(agd, In("epochs.csv"));
            Assert.Throws<InvalidDataException>(() => FileConversions.RawToAGD(In("epochs.csv"), In("e.agd"), 60, 3));
            // This .agd has an epoch length but no epochs at all.
            AGDWriter.Write(In("empty.agd"), new Dictionary<string, string> { { "epochLength", "60" } }, new AGDEpoch[0]);
            Assert.Throws<InvalidDataException>(() => FileConversions.AGDToText(In("empty.agd"), In("empty.csv")));
            Assert.Throws<InvalidDataException>(() => FileConversions.Reintegrate(In("epochs.csv"), In("r.agd"), 60));
            // Each refusal must come before the output file is created, since none of the three
            // targets exists afterwards.
            Assert.False(new[] { "e.agd", "empty.csv", "r.agd" }.Any(f => File.Exists(In(f))));
        }

        [Fact]
        public void ClinicalReportNamesTheSubjectAndEachDay()
        {
            ClinicalReport.Write(agd, In("r.pdf"), MiscOperators.CutPointSets[0]);
            // Redirecting the output needs UseShellExecute off, and the '-' argument makes
            // pdftotext write the text to standard output.
            var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "\"" + In("r.pdf") + "\" -") { UseShellExecute = false, RedirectStandardOutput = true });
            // Reading to the end before WaitForExit keeps a full output pipe from blocking the
            // child process.
            string text = pdftotext.StandardOutput.ReadToEnd();
            pdftotext.WaitForExit();
            Assert.Contains("Subject: Ada", text);
            // Day 1: 60 minutes of 15 s epochs counting 0, 1, 2... (4 cpm each): 25 sedentary epochs.
            Assert.Contains(start.ToString("dddd d MMMM yyyy") + ": Sedentary 6.2, Light 53.8, Moderate 0", text);
            // The second day holds epochs 240 to 479, and only its heading is checked, in the same
            // culture-dependent date format.
            Assert.Contains(start.AddDays(1).ToString("dddd d MMMM yyyy") + ": Sedentary", text);
        }
    }
}
