/*
 * Holds a device serial number with the time of its last beacon; the one-argument constructor
 * stamps the current local time.
 */
using System;

namespace Cletus {
    public class AntRecord {
        public uint AntSerialNumber {
            get;
            set;
        }

        public DateTime LastBeaconTime {
            get;
            set;
        }

        public AntRecord(uint sn, DateTime d)
            : this() {
            AntSerialNumber = sn;
            LastBeaconTime = d;
        }

        public AntRecord(uint sn)
            : this(sn, DateTime.Now) {
        }

        public AntRecord() { }
    }
}
