/*
 * Computes the CRC one byte at a time, high bit first, starting from the stored initial value. An
 * empty array returns that value unchanged.
 */
namespace HIDXpress
{
    /// <summary>
    /// CRC-16/CCITT (polynomial 0x1021, no reflection) over the unframed value of a report.
    /// </summary>
    public class CCITTCRC
    {
        const ushort poly = 0x1021;
        ushort initialValue;

        public CCITTCRC(InitialCrcValue initialValue)
        {
            this.initialValue = (ushort)initialValue;
        }

        public ushort ComputeChecksum(byte[] bytes)
        {
            ushort crc = initialValue;
            foreach (byte b in bytes)
            {
                crc ^= (ushort)(b << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    // Example: start value 0 and the single byte 0x01 give 0x0100, and eight
                    // shifts, the last of which XORs in the polynomial, give 0x1021.
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ poly) : (ushort)(crc << 1);
                }
            }
            return crc;
        }
    }
}
