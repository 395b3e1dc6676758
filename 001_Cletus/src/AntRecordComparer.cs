/*
 * Treats records as equal when serial numbers match, ignoring LastBeaconTime, and hashes by the
 * serial number cast to int.
 */
using System.Collections.Generic;

namespace Cletus {
    public class AntRecordComparer : IEqualityComparer<AntRecord> {
        #region IEqualityComparer<AntRecord> Members

        public int GetHashCode(AntRecord record) {
            return (int)record.AntSerialNumber;
        }

        public bool Equals(AntRecord a, AntRecord b) {
            return a.AntSerialNumber == b.AntSerialNumber;
        }

        #endregion
    }
}
