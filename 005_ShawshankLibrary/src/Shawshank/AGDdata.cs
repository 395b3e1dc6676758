/*
 * Reads and writes .agd files, which are SQLite databases with a settings table, a data table and
 * an optional wearPeriods table. The AGDdata constructor loads only metadata: settings, the first
 * and last epoch timestamps and the wear windows, then sets ValidFile. ReadEpochs reopens the file
 * later to load every epoch. Timestamps are stored as DateTime ticks: readers rebuild them with
 * new DateTime(ticks) and AGDWriter stores Time.Ticks. AGDWriter creates files in the same table
 * layout and updates settings or wear windows in place, and both classes get their connections
 * from AGDdata.Open.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;

namespace Shawshank
{
    /// <summary>
    /// Parsed from the gender setting by a case-sensitive match of the enum name. Anything
    /// unparsable or missing becomes Unspecified.
    /// </summary>
    public enum Gender { Unspecified, Male, Female }

    /// <summary>
    /// An .agd data file (../shared/AGD.md): its settings, the span of its epochs and its wear
    /// windows. ValidFile is false when the file does not open, has no epochs or no epoch length.
    /// </summary>
    public class AGDdata
    {
        /// <summary>
        /// Reads in order: settings, then the epoch span, then the wear windows. An empty data
        /// table returns early, skipping the wear windows and leaving ValidFile false. A
        /// SQLiteException at any step also leaves ValidFile false, keeping whatever was read
        /// before it.
        /// </summary>
        public AGDdata(string filename)
        {
            Filename = filename;
            // The name, serial number and wear lists are set before the try, so a file that fails
            // to open still gives empty values rather than null for them.
            SubjectName = SerialNumber = "";
            wtvStartTicks = new List<long>();
            wtvStopTicks = new List<long>();
            wtvStartTimes = new List<DateTime>();
            wtvStopTimes = new List<DateTime>();
            try
            {
                using (var connection = Open(filename))
                {
                    var settings = new Dictionary<string, string>();
                    using (var command = new SQLiteCommand("SELECT settingName, settingValue FROM settings", connection))
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                            settings[reader.GetString(0)] = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    // Missing or unparsable numeric settings become 0 through Number. An
                    // epochLength of 0 is what later makes ValidFile false.
                    EpochLengthInSeconds = Number(settings, "epochLength");
                    AxisCount = (int)Number(settings, "axisCount");
                    WeightInKG = Number(settings, "weightKg");
                    Age = Number(settings, "age");
                    HeightCm = Number(settings, "heightCm");
                    Notes = settings.ContainsKey("notes") ? settings["notes"] : "";
                    SubjectName = settings.ContainsKey("subjectName") ? settings["subjectName"] : "";
                    SerialNumber = settings.ContainsKey("serialNumber") ? settings["serialNumber"] : "";
                    Gender gender;
                    Gender = settings.ContainsKey("gender") && Enum.TryParse(settings["gender"], out gender) ? gender : Gender.Unspecified;

                    // One query gives the span and the count. MIN and MAX are NULL on an empty
                    // table, so the count is checked before they are read as Int64.
                    using (var command = new SQLiteCommand("SELECT MIN(dataTimestamp), MAX(dataTimestamp), COUNT(*) FROM data", connection))
                    using (var reader = command.ExecuteReader())
                    {
                        reader.Read();
                        // With no epochs, FirstEpoch, LastEpoch and LastTick stay at their
                        // defaults (DateTime.MinValue and 0).
                        if (reader.GetInt64(2) == 0)
                            return;
                        FirstEpoch = new DateTime(reader.GetInt64(0));
                        LastTick = reader.GetInt64(1);
                        LastEpoch = new DateTime(LastTick);
                    }

                    // The wearPeriods table is optional.
                    bool wearPeriods;
                    // sqlite_master lists the database's tables. Selecting from wearPeriods
                    // directly would throw on files without that table.
                    using (var command = new SQLiteCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = 'wearPeriods'", connection))
                        wearPeriods = Convert.ToInt64(command.ExecuteScalar()) > 0;
                    if (wearPeriods)
                        using (var command = new SQLiteCommand("SELECT startTimestamp, stopTimestamp FROM wearPeriods ORDER BY startTimestamp", connection))
                        using (var reader = command.ExecuteReader())
                            while (reader.Read())
                            {
                                // One row fills all four lists, so index i of each list describes
                                // the same window, sorted by start. The tick lists hold the raw
                                // values of the DateTime lists.
                                wtvStartTicks.Add(reader.GetInt64(0));
                                wtvStopTicks.Add(reader.GetInt64(1));
                                wtvStartTimes.Add(new DateTime(reader.GetInt64(0)));
                                wtvStopTimes.Add(new DateTime(reader.GetInt64(1)));
                            }
                    // Reached only when every query succeeded and the file has epochs. A positive
                    // epoch length then decides validity.
                    ValidFile = EpochLengthInSeconds > 0;
                }
            }
            catch (SQLiteException)
            {
                ValidFile = false;
            }
        }

        /// <summary>The file's epochs in time order.</summary>
        public List<AGDEpoch> ReadEpochs()
        {
            // Opens its own connection on each call, so the file must still be readable. All rows
            // are loaded into memory, sorted by timestamp.
            var epochs = new List<AGDEpoch>();
            using (var connection = Open(Filename))
            using (var command = new SQLiteCommand("SELECT dataTimestamp, axis1, axis2, axis3, steps, hr, lux, inclineOff, inclineStanding, inclineSitting, inclineLying FROM data ORDER BY dataTimestamp", connection))
            using (var reader = command.ExecuteReader())
                while (reader.Read())
                    epochs.Add(new AGDEpoch
                    {
                        Time = new DateTime(reader.GetInt64(0)), Axis1 = reader.GetInt32(1), Axis2 = reader.GetInt32(2), Axis3 = reader.GetInt32(3),
                        Steps = reader.GetInt32(4), HeartRate = reader.GetInt32(5), Lux = reader.GetInt32(6), InclineOff = reader.GetInt32(7),
                        InclineStanding = reader.GetInt32(8), InclineSitting = reader.GetInt32(9), InclineLying = reader.GetInt32(10)
                    });
            return epochs;
        }

        internal static SQLiteConnection Open(string filename)
        {
            // FailIfMissing makes opening a missing path throw instead of creating an empty
            // database. The caller owns the returned, already-open connection and must dispose it.
            var connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = filename, FailIfMissing = true }.ToString());
            connection.Open();
            return connection;
        }

        static double Number(Dictionary<string, string> settings, string name)
        {
            double value;
            // Parsing uses the invariant culture, so "2.5" reads the same whatever the machine's
            // locale. A missing key or text such as "abc" gives 0.
            return settings.ContainsKey(name) && double.TryParse(settings[name], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public string Filename { get; private set; }
        public bool ValidFile { get; private set; }
        public double EpochLengthInSeconds { get; private set; }
        public int AxisCount { get; private set; }
        public DateTime FirstEpoch { get; private set; }
        public DateTime LastEpoch { get; private set; }
        public long LastTick { get; private set; }
        public string SubjectName { get; private set; }
        public Gender Gender { get; private set; }
        public double WeightInKG { get; private set; }
        public double Age { get; private set; }
        public double HeightCm { get; private set; }
        public string Notes { get; private set; }
        public string SerialNumber { get; private set; }
        public List<long> wtvStartTicks { get; private set; }
        public List<long> wtvStopTicks { get; private set; }
        public List<DateTime> wtvStartTimes { get; private set; }
        public List<DateTime> wtvStopTimes { get; private set; }
    }

    /// <summary>One epoch of an .agd file; channels a source lacks stay 0.</summary>
    public class AGDEpoch
    {
        public DateTime Time { get; set; }
        public int Axis1 { get; set; }
        public int Axis2 { get; set; }
        public int Axis3 { get; set; }
        public int Steps { get; set; }
        public int HeartRate { get; set; }
        public int Lux { get; set; }
        public int InclineOff { get; set; }
        public int InclineStanding { get; set; }
        public int InclineSitting { get; set; }
        public int InclineLying { get; set; }
        /// <summary>
        /// Euclidean length of the three axes, computed in double so squares of large counts cannot
        /// overflow int. For example, axes 3, 4 and 0 give 5.
        /// </summary>
        public double VectorMagnitude { get { return Math.Sqrt((double)Axis1 * Axis1 + (double)Axis2 * Axis2 + (double)Axis3 * Axis3); } }
    }

    /// <summary>Writes .agd files in the one layout of ../shared/AGD.md.</summary>
    public static class AGDWriter
    {
        /// <summary>Creates the file (replacing one that is there) with its settings and epochs.</summary>
        public static void Write(string filename, IDictionary<string, string> settings, IEnumerable<AGDEpoch> epochs)
        {
            // Removing an existing file first means the tables below are created in a fresh
            // database.
            if (System.IO.File.Exists(filename))
                System.IO.File.Delete(filename);
            SQLiteConnection.CreateFile(filename);
            using (var connection = AGDdata.Open(filename))
            using (var transaction = connection.BeginTransaction())
            {
                // All tables and rows are written inside one transaction that is committed at the
                // end, so nothing after the table creation is kept if an insert fails. The
                // wearPeriods table is created empty.
                Execute(connection, "CREATE TABLE data (dataTimestamp INTEGER PRIMARY KEY, axis1 INTEGER, axis2 INTEGER, axis3 INTEGER, steps INTEGER, " +
                    "hr INTEGER, lux INTEGER, inclineOff INTEGER, inclineStanding INTEGER, inclineSitting INTEGER, inclineLying INTEGER)");
                Execute(connection, "CREATE TABLE settings (settingName TEXT PRIMARY KEY, settingValue TEXT)");
                Execute(connection, "CREATE TABLE wearPeriods (startTimestamp INTEGER, stopTimestamp INTEGER)");
                // Settings are bound as parameters, so names or values containing quotes are
                // stored as given.
                foreach (var setting in settings)
                    Execute(connection, "INSERT INTO settings VALUES (@p0, @p1)", setting.Key, setting.Value);
                using (var insert = new SQLiteCommand("INSERT INTO data VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", connection))
                {
                    // One command is reused for every epoch. Parameters @p0 to @p10 match the
                    // eleven data columns in table order.
                    for (int i = 0; i <= 10; i++)
                        insert.Parameters.Add(new SQLiteParameter("@p" + i));
                    foreach (AGDEpoch e in epochs)
                    {
                        // The value order must match the CREATE TABLE column order. Time is stored
                        // as ticks, which ReadEpochs turns back into a DateTime. dataTimestamp is
                        // the primary key, so two epochs with the same time make the insert throw.
                        object[] values = { e.Time.Ticks, e.Axis1, e.Axis2, e.Axis3, e.Steps, e.HeartRate, e.Lux, e.InclineOff, e.InclineStanding, e.InclineSitting, e.InclineLying };
                        for (int i = 0; i < values.Length; i++)
                            insert.Parameters[i].Value = values[i];
                        insert.ExecuteNonQuery();
                    }
                }
                transaction.Commit();
            }
        }

        /// <summary>Sets one of the file's settings.</summary>
        public static void WriteSetting(string filename, string name, string value)
        {
            // INSERT OR REPLACE relies on settingName being the primary key: an existing name is
            // overwritten and a new one is added.
            using (var connection = AGDdata.Open(filename))
                Execute(connection, "INSERT OR REPLACE INTO settings VALUES (@p0, @p1)", name, value);
        }

        /// <summary>Replaces the file's wear windows, making their optional table when the file lacks it.</summary>
        public static void WriteWearPeriods(string filename, IList<long> startTicks, IList<long> stopTicks)
        {
            using (var connection = AGDdata.Open(filename))
            using (var transaction = connection.BeginTransaction())
            {
                // The table may be missing in read files, so it is created if needed. All old rows
                // are then deleted and the new ones inserted within the same transaction.
                Execute(connection, "CREATE TABLE IF NOT EXISTS wearPeriods (startTimestamp INTEGER, stopTimestamp INTEGER)");
                Execute(connection, "DELETE FROM wearPeriods");
                // Pairs are taken by index up to startTicks.Count, so stopTicks must have at least
                // as many entries.
                for (int i = 0; i < startTicks.Count; i++)
                    Execute(connection, "INSERT INTO wearPeriods VALUES (@p0, @p1)", startTicks[i], stopTicks[i]);
                transaction.Commit();
            }
        }

        static void Execute(SQLiteConnection connection, string sql, params object[] values)
        {
            using (var command = new SQLiteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }
    }
}
