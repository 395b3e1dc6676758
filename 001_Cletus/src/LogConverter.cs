/*
 * Turns a device's 2048-byte configuration block and its stream of log records into CSV output.
 * Parse reads the configuration block first, which fixes the serial number, sample rate, start
 * time and stop time. It then sorts records of five known types into time-ordered queues, tracking
 * each queue's latest timestamp. GetEnumerator walks a clock from startTime to stopTime at the
 * sample rate and merges the queues into rows, holding each stream's last value until its next
 * entry is due. The queues are consumed as they are read, so a queue written by one method is
 * empty for any later one; WriteCsv and WriteHeartRateCsv share the heart-rate queue.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Cletus
{
    public class LogConverter
    {
        /// <summary>
        /// Pairs a value with its timestamp and orders by Key alone, so PriorityQueue returns
        /// entries oldest first; entries with equal keys come out in no fixed order.
        /// </summary>
        internal class Data<T> : IComparable
        {
            public DateTime Key { get; set; }
            public T Value { get; set; }

            public Data(DateTime key, T value)
            {
                this.Key = key;
                this.Value = value;
            }

            /// <summary>
            /// Compares with another Data&lt;T&gt; by key, and hands any other object to
            /// DateTime.CompareTo. That branch lets GetEnumerator test an entry against a boxed
            /// DateTime; a non-DateTime argument makes DateTime.CompareTo throw ArgumentException.
            /// Null sorts first.
            /// </summary>
            public int CompareTo(object obj)
            {
                if (obj == null) return 1;
                var rhs = obj as Data<T>;
                if (rhs != null) return Key.CompareTo(rhs.Key);
                else return Key.CompareTo(obj);
            }
        }

        /// <summary>
        /// One merged output row: the three activity axes plus the heart-rate, light and
        /// temperature values held at that tick.
        /// </summary>
        public class UnpackedData
        {
            public float Axis1 { get; set; }
            public float Axis2 { get; set; }
            public float Axis3 { get; set; }
            public byte HeartRate { get; set; }
            public float Lux { get; set; }
            public float Temperature { get; set; }
        }

        /// <summary>
        /// One min-heap per stream, keyed by timestamp, filled by ParseRecords and drained by the
        /// writers and GetEnumerator.
        /// </summary>
        private PriorityQueue<Data<float[]>> activity;
        private PriorityQueue<Data<byte>> heartRate;
        private PriorityQueue<Data<float>> lux;
        private PriorityQueue<Data<float>> battery;
        private PriorityQueue<Data<float>> temperature;

        /// <summary>
        /// Latest key enqueued into each queue. The heap exposes only its minimum, so GetEnumerator
        /// compares these with stopTime to decide whether a stream needs a zero entry at stopTime.
        /// </summary>
        private DateTime activityKeyMax;
        private DateTime heartRateKeyMax;
        private DateTime luxKeyMax;
        private DateTime batteryKeyMax;
        private DateTime temperatureKeyMax;

        private string serialNumber;
        private int sampleRate;
        private DateTime downloadTime;
        private DateTime startTime;
        private DateTime stopTime;
        /// <summary>
        /// Set when the configuration block holds a zero stop time; ParseRecords then raises
        /// stopTime to the latest record timestamp.
        /// </summary>
        private bool isStopTimeRecoveryRequired;

        public LogConverter()
        {
            activity = new PriorityQueue<Data<float[]>>();
            heartRate = new PriorityQueue<Data<byte>>();
            lux = new PriorityQueue<Data<float>>();
            battery = new PriorityQueue<Data<float>>();
            temperature = new PriorityQueue<Data<float>>();
        }

        internal void ParseEeprom(Stream stream)
        {
            // Reads until the 2048-byte block is full or the stream ends.
            var eeprom = new byte[2048];
            for (int read = 0, n; read < eeprom.Length && (n = stream.Read(eeprom, read, eeprom.Length - read)) > 0; read += n) ;

            System.Text.Encoding enc = new System.Text.ASCIIEncoding();
            // The first SERIAL_NUMBER_SIZE bytes are decoded as ASCII with no trimming, so every
            // byte in that range stays in the string.
            serialNumber = enc.GetString(eeprom, 0, Interface.SERIAL_NUMBER_SIZE);
            // A single byte, so the rate is 0 to 255. It must be nonzero, since ParseActivity
            // divides by it and GetEnumerator uses it as a modulus.
            sampleRate = eeprom[110];
            UInt32 unixTime = BitConverter.ToUInt32(eeprom, 164);
            startTime = DeviceUtilities.DateTime.FromUnixTime(unixTime);

            byte mode = eeprom[175];

            // Only modes 2 and 3 are accepted. Mode 2 takes stopTime from downloadTime, which
            // Parse sets before calling this method; calling ParseEeprom on its own leaves
            // downloadTime at its default.
            if (2 == mode)
            {
                stopTime = downloadTime;
                isStopTimeRecoveryRequired = false;
            }
            else if (3 == mode)
            {
                // Mode 3 reads the stop time from offset 104, and a zero value there turns on
                // recovery from the record timestamps.
                unixTime = BitConverter.ToUInt32(eeprom, 104);
                isStopTimeRecoveryRequired = (0 == unixTime);
                stopTime = DeviceUtilities.DateTime.FromUnixTime(unixTime);
            }
            else
            {
                throw new Exception("The device is not in the HALT or ACTIVE state.");
            }
        }

        /// <summary>
        /// Decodes one activity record into sampleRate rows spaced 1/sampleRate seconds apart from
        /// the record timestamp; with sampleRate 4 the rows fall at +0, +0.25, +0.5 and +0.75 s.
        /// </summary>
        internal void ParseActivity(LogRecord record)
        {
            var timestamp = record.Header.TimeStamp;
            double epochOffsetTimestamp = 1.0 / sampleRate;
            double seconds = 0;
            int bitReadPosition = 0;
            
            // A record whose header size is 1 carries no samples and becomes a single all-zero row
            // at its timestamp.
            if(1 == record.Header.Size) 
            {
                var item = new Data<float[]>(timestamp, new float[3] { 0.000f, 0.000f, 0.000f });

                if (item.Key > activityKeyMax)
                {
                    activityKeyMax = item.Key;
                }
            
            activity.Enqueue(ref item);
            }
            else
            {
             for (int k = 0; k < sampleRate; ++k)
            {
                var item = new Data<float[]>(timestamp + TimeSpan.FromSeconds(seconds), new float[3]);

                // Each axis value is a 12-bit two's-complement number packed back to back, so a
                // row takes 36 bits and bitReadPosition alternates between byte-aligned and
                // mid-byte. The position is not reset between rows, so a full record needs
                // sampleRate × 4.5 bytes of payload, 135 bytes at rate 30.
                for (int axisOffset = 0; axisOffset < Interface.NUM_AXES; ++axisOffset) {

                    UInt16 i;
                    // Aligned case: the whole byte gives the top 8 bits and the next byte's high
                    // nibble gives the low 4. For bytes 0x12 0x34 0x56 this yields 0x123 and
                    // leaves the position at bit 12.
                    if ((bitReadPosition & 7) == 0) {
                        // supposed to be byte aligned
                        i = (UInt16)((record.Payload[bitReadPosition >> 3] & 0xff) << 4);
                        bitReadPosition += 8;
                        i |= (UInt16)((record.Payload[bitReadPosition >> 3] & 0xf0) >> 4);
                        bitReadPosition += 4;
                    } else
                    {
                        // Mid-byte case: the current byte's low nibble gives the top 4 bits and
                        // the next whole byte gives the low 8. Continuing the example yields 0x456
                        // and returns to byte alignment.
                        i = (UInt16)((record.Payload[bitReadPosition >> 3] & 0x0f) << 8);
                        bitReadPosition += 4;
                        i |= (UInt16)((record.Payload[bitReadPosition >> 3] & 0xff));
                        bitReadPosition += 8;
                    }

                    // Sign-extends bit 11 into the top nibble so the cast to Int16 is negative:
                    // 0xFFF becomes -1 and 0x800 becomes -2048, for a range of -2048 to 2047
                    // before scaling.
                    if ((i & (1 << 11)) != 0) {
                        i |= 0xF000;
                    }

                    item.Value[axisOffset] = (Int16)i / Interface.ACTIVITY_SCALE_FACTOR;          //341 was determined through successful lab comparisons
                    
                }
                
                // end of row
                if (item.Key > activityKeyMax) activityKeyMax = item.Key;
                activity.Enqueue(ref item);
                seconds += epochOffsetTimestamp;
            }
            }
        }

        /// <summary>
        /// Reads records until LogRecord.Unpack throws EndOfStreamException, the only normal way
        /// out of the loop. Any other exception propagates and leaves the queues holding what was
        /// parsed so far.
        /// </summary>
        internal void ParseRecords(Stream stream)
        {
            try
            {
                while (true)
                {
                    var record = LogRecord.Unpack(stream);

                    // Record types other than these five are skipped but still count toward
                    // stop-time recovery below.
                    switch (record.Header.Type)
                    {
                        case LogRecord.Activity:
                            ParseActivity(record);
                            break;

                        case LogRecord.Battery:
                            // Each scalar record takes a machine-endian Int16 from its first two
                            // payload bytes. Battery is divided by 1000, so 3700 gives 3.7;
                            // temperature is divided by 10, so 253 gives 25.3; light keeps the raw
                            // integer.
                            var batteryItem = new Data<float>(record.Header.TimeStamp, BitConverter.ToInt16(record.Payload, 0) / 1000F);

                            if (batteryItem.Key > batteryKeyMax) batteryKeyMax = batteryItem.Key;
                            battery.Enqueue(ref batteryItem);
                            break;

                        case LogRecord.HeartRate:
                            // Heart rate is the first payload byte, 0 to 255.
                            var heartRateItem = new Data<byte>(record.Header.TimeStamp, record.Payload[0]);

                            if (heartRateItem.Key > heartRateKeyMax) heartRateKeyMax = heartRateItem.Key;
                            heartRate.Enqueue(ref heartRateItem);
                            break;

                        case LogRecord.OpticalLight:
                            var lightItem = new Data<float>(record.Header.TimeStamp, BitConverter.ToInt16(record.Payload, 0));

                            if (lightItem.Key > luxKeyMax) luxKeyMax = lightItem.Key;
                            lux.Enqueue(ref lightItem);
                            break;

                        case LogRecord.Temperature:
                            var temperatureItem = new Data<float>(record.Header.TimeStamp, BitConverter.ToInt16(record.Payload, 0) / 10F);

                            if (temperatureItem.Key > temperatureKeyMax) temperatureKeyMax = temperatureItem.Key;
                            temperature.Enqueue(ref temperatureItem);
                            break;
                    }

                    // With recovery on, stopTime becomes the latest timestamp among all records,
                    // whatever their type.
                    if (isStopTimeRecoveryRequired)
                    {
                        if (record.Header.TimeStamp > stopTime) stopTime = record.Header.TimeStamp;
                    }
                }
            }
            catch (EndOfStreamException)
            {
            }
        }

        /// <summary>
        /// Sets downloadTime from the local clock before ParseEeprom, which may copy it into
        /// stopTime. The configuration stream is read for at most 2048 bytes and the log stream to
        /// its end.
        /// </summary>
        public void Parse(Stream eepromStream, Stream logStream)
        {
            downloadTime = DateTime.Now;
            ParseEeprom(eepromStream);
            ParseRecords(logStream);
        }

        /// <summary>
        /// Writes the text header that precedes the merged rows. The epoch period is 1/sampleRate
        /// shown as a TimeSpan, so rate 4 prints 00:00:00.2500000.
        /// </summary>
        public void WriteCsvHeader(StreamWriter writer)
        {
            writer.Write("------------ Data File Created By Cletus GUI ------------\n");
            writer.Write("Serial Number: " + serialNumber + "\n");
            writer.Write("Start Time: " + startTime.ToString("hh:mm:ss tt") + "\n");
            writer.Write("Start Date: " + startTime.ToString("M/d/yyyy") + "\n");
            writer.Write("Epoch Period (hh:mm:ss) " + TimeSpan.FromSeconds(1.0 / sampleRate).ToString() + "\n");
            writer.Write("Download Time " + downloadTime.ToString("hh:mm:ss tt") + "\n");
            writer.Write("Download Date " + downloadTime.ToString("M/d/yyyy") + "\n");
            writer.Write("Current Memory Address: ??\n");
            writer.Write("Current Battery Voltage: ??   Mode = ??\n");
            writer.Write("--------------------------------------------------\n");
        }

        /// <summary>
        /// Drains the battery queue oldest first into "timestamp, value" lines. Closing the
        /// StreamWriter also closes the caller's stream, so the stream cannot be reused afterwards.
        /// </summary>
        public void WriteBatteryCsv(Stream stream)
        {
            var writer = new StreamWriter(stream);

            while (battery.Count > 0)
            {
                var item = battery.Dequeue();
                var csvLine = String.Format("{0}, {1}\n", item.Key.ToString("MM/dd/yy H:mm:ss tt"), item.Value);

                writer.Write(csvLine);
            }

            writer.Close();
        }

        /// <summary>
        /// Same pattern as the battery writer, and it empties the heart-rate queue that
        /// GetEnumerator also reads.
        /// </summary>
        public void WriteHeartRateCsv(Stream stream)
        {
            var writer = new StreamWriter(stream);

            while (heartRate.Count > 0)
            {
                var item = heartRate.Dequeue();
                var csvLine = String.Format("{0}, {1}\n", item.Key.ToString("MM/dd/yy H:mm:ss tt"), item.Value);

                writer.Write(csvLine);
            }

            writer.Close();
        }

        /// <summary>
        /// Writes the header, then one line per GetEnumerator row with the axes to three decimals.
        /// Like the other writers it closes the passed stream and consumes the queues it reads.
        /// </summary>
        public void WriteCsv(Stream stream)
        {
            var writer = new StreamWriter(stream);
            WriteCsvHeader(writer);

            foreach (var record in GetEnumerator())
            {
                var csvLine = String.Format("{0:0.000},{1:0.000},{2:0.000},{3},{4},{5}\n", record.Axis1, record.Axis2, record.Axis3, record.HeartRate, record.Lux, record.Temperature);

                writer.Write(csvLine);
            }

            writer.Close();
        }

        /// <summary>
        /// Lazy iterator: nothing below runs until enumeration starts. Enumerating consumes the
        /// activity, heart-rate, light and temperature queues, so a second full enumeration yields
        /// only all-zero padding rows.
        /// </summary>
        public IEnumerable<UnpackedData> GetEnumerator()
        {
            var time = startTime;
            var currentTime = time;

            // Each stream is padded with a zero entry at startTime if its earliest entry (Peek(0)
            // of the min-heap) is later, and at stopTime if its latest is earlier; an empty stream
            // gets both. This keeps the Dequeue below from meeting an empty queue, and a stream
            // reads zero until its first real entry.
            if (activity.Count > 0)
            {
                if (activity.Peek(0).Key > startTime)
                {
                    var item = new Data<float[]>(startTime, new float[3] { 0.000f, 0.000f, 0.000f });
                    activity.Enqueue(ref item);
                }

                if (activityKeyMax < stopTime)
                {
                    var item = new Data<float[]>(stopTime, new float[3] { 0.000f, 0.000f, 0.000f });
                    activity.Enqueue(ref item);
                }
            }
            else
            {
                var item = new Data<float[]>(startTime, new float[3] { 0.000f, 0.000f, 0.000f });
                activity.Enqueue(ref item);

                item = new Data<float[]>(stopTime, new float[3] { 0.000f, 0.000f, 0.000f });
                activity.Enqueue(ref item);
            }

            // Held values start at zero, and the first pending entry is pulled ahead so the loop
            // can compare its key with the clock.
            var axis = new float[3] { 0.000f, 0.000f, 0.000f };
            var activityItem = new Data<float[]>(time, axis);
            var nextActivityItem = activity.Dequeue();

            // Same padding as for activity, with zero as the heart-rate filler; light and
            // temperature follow the same steps below.
            if (heartRate.Count > 0)
            {
                if (heartRate.Peek(0).Key > startTime)
                {
                    var item = new Data<byte>(startTime, 0);
                    heartRate.Enqueue(ref item);
                }

                if (heartRateKeyMax < stopTime)
                {
                    var item = new Data<byte>(stopTime, 0);
                    heartRate.Enqueue(ref item);
                }
            }
            else
            {
                var item = new Data<byte>(startTime, 0);
                heartRate.Enqueue(ref item);

                item = new Data<byte>(stopTime, 0);
                heartRate.Enqueue(ref item);
            }

            var heartRateItem = new Data<byte>(time, 0);
            var nextHeartRateItem = heartRate.Dequeue();

            if (lux.Count > 0)
            {
                if (lux.Peek(0).Key > startTime)
                {
                    var item = new Data<float>(startTime, 0F);
                    lux.Enqueue(ref item);
                }

                if (luxKeyMax < stopTime)
                {
                    var item = new Data<float>(stopTime, 0F);
                    lux.Enqueue(ref item);
                }
            }
            else
            {
                var item = new Data<float>(startTime, 0F);
                lux.Enqueue(ref item);

                item = new Data<float>(stopTime, 0F);
                lux.Enqueue(ref item);
            }

            var luxItem = new Data<float>(time, 0F);
            var nextLuxItem = lux.Dequeue();

            if (temperature.Count > 0)
            {
                if (temperature.Peek(0).Key > startTime)
                {
                    var item = new Data<float>(startTime, 0F);
                    temperature.Enqueue(ref item);
                }

                if (temperatureKeyMax < stopTime)
                {
                    var item = new Data<float>(stopTime, 0F);
                    temperature.Enqueue(ref item);
                }
            }
            else
            {
                var item = new Data<float>(startTime, 0F);
                temperature.Enqueue(ref item);

                item = new Data<float>(stopTime, 0F);
                temperature.Enqueue(ref item);
            }

            var temperatureItem = new Data<float>(time, 0F);
            var nextTemperatureItem = temperature.Dequeue();

            // The clock advances by 1/sampleRate within a second but restarts from the whole
            // second every sampleRate ticks, so rounding in the summed steps never carries across
            // seconds. At rate 4, currentTime runs +0.25, +0.5, +0.75 and then time + 1 s exactly.
            var tick = 1.0 / sampleRate;
            var seconds = 0.0;

            int epochCount = 0; //extra bookkeeping required for round test of 1hz epoch (sec)

            // The loop tests only the whole-second time, so every second that starts before
            // stopTime is emitted in full: a start of 10:00:00 and a stop of 10:00:02.5 give 3 ×
            // sampleRate rows.
            while (time < stopTime)
            {
                // seek forward through the collections until the (current) greater
                // than or equal to the computed timestamp, then backup
                if (nextActivityItem.CompareTo(currentTime) <= 0)
                {
                    // Each stream moves forward by at most one entry per tick. Once its queue is
                    // empty, the last entry stays pending and is taken again on later ticks with
                    // the same value.
                    activityItem = nextActivityItem;

                    if (0 < activity.Count)
                    {
                        nextActivityItem = activity.Dequeue();
                    }
                }

                if (nextHeartRateItem.CompareTo(currentTime) <= 0)
                {
                    heartRateItem = nextHeartRateItem;

                    if (0 < heartRate.Count)
                    {
                        nextHeartRateItem = heartRate.Dequeue();
                    }
                }

                if (nextLuxItem.CompareTo(currentTime) <= 0)
                {
                    luxItem = nextLuxItem;

                    if (0 < lux.Count)
                    {
                        nextLuxItem = lux.Dequeue();
                    }
                }

                if (nextTemperatureItem.CompareTo(currentTime) <= 0)
                {
                    temperatureItem = nextTemperatureItem;

                    if (0 < temperature.Count)
                    {
                        nextTemperatureItem = temperature.Dequeue();
                    }
                }

                // Every row repeats the most recent due value of each stream, so slow streams such
                // as temperature are held across many activity ticks.
                yield return new UnpackedData
                {
                    Axis1 = activityItem.Value[0],
                    Axis2 = activityItem.Value[1],
                    Axis3 = activityItem.Value[2],
                    HeartRate = heartRateItem.Value,
                    Lux = luxItem.Value,
                    Temperature = temperatureItem.Value
                };

                seconds += tick;
                currentTime = time + TimeSpan.FromSeconds(seconds);

                // epochCount counts every row, and at each multiple of sampleRate the sub-second
                // offset resets to zero.
                if (++epochCount % sampleRate == 0)
                {
                    seconds = 0;
                    time = time.AddSeconds(1);
                    currentTime = time;
                }
            }
        }
    }
}
