using System;
using System.IO;
using System.Linq;
using System.Threading;

namespace Cletus
{
    /// <summary>
    /// What a caller of the library does: lists the attached devices, reads the first one's EEPROM and
    /// log and writes its CSV files (activity, battery, heart rate) into the folder given (default: the
    /// current one), then scans ANT beacons for a few seconds and prints the serial numbers heard.
    /// </summary>
    public static class Example
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ".";
            var finder = new UsbFinder();
            string[] serials = finder.GetSerialNumbers().ToArray();
            foreach (string serial in serials)
                Console.WriteLine("Device " + serial + ": " + finder.GetRegistryEntry(serial).SymbolicName);

            if (serials.Length > 0)
            {
                string serial = serials[0];
                byte[] eeprom, log;
                using (UsbConnection connection = finder.Open(serial))
                {
                    uint logSize;
                    connection.Get(Interface.ADDRESS_SPACE_READONLY, Interface.VAR_LOG_SIZE, out logSize);
                    eeprom = connection.Read(Interface.LUN_EEPROM, Interface.EEPROM_SERIAL_NUMBER_ADDRESS, 2048);
                    log = connection.Read(Interface.LUN_LOG, 0, logSize);
                }

                var converter = new LogConverter();
                converter.Parse(new MemoryStream(eeprom), new MemoryStream(log));
                converter.WriteBatteryCsv(File.Create(Path.Combine(folder, serial + "_battery.csv")));
                converter.WriteCsv(File.Create(Path.Combine(folder, serial + ".csv")));
                // WriteCsv drains the heart rate queue, so the heart rate file takes a parse of its own.
                converter = new LogConverter();
                converter.Parse(new MemoryStream(eeprom), new MemoryStream(log));
                converter.WriteHeartRateCsv(File.Create(Path.Combine(folder, serial + "_heartrate.csv")));
                Console.WriteLine("Wrote " + serial + ".csv, " + serial + "_battery.csv and " + serial + "_heartrate.csv");
            }

            var ant = new AntFinder();
            ant.RecordAdded += (record, sender) => Console.WriteLine("ANT beacon from " + record.AntSerialNumber);
            ant.BeginScan();
            Thread.Sleep(3000);
            ant.EndScan();
            Console.WriteLine("ANT sensors heard: " + string.Join(", ", ant.GetRecords().Select(r => r.AntSerialNumber)));
        }
    }
}
