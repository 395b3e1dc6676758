/*
 * Holds one unit's mode settings as plain properties and compares two modes field by field, so
 * modes match by value rather than by reference.
 */
namespace Shawshank
{
    /// <summary>
    /// A unit's mode: which channels it records and how it shows them.
    /// </summary>
    public class ModeWord
    {
        public int ModeNumber { get; set; }
        public int NumberAxis { get; set; }
        public bool Steps { get; set; }
        public bool HeartRate { get; set; }
        public bool Lux { get; set; }
        public bool Inclinometer { get; set; }
        public bool DisplayEnabled { get; set; }
        public bool FlashWhileInActiveMode { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ModeWord;
            return other != null && other.ModeNumber == ModeNumber && other.NumberAxis == NumberAxis && other.Steps == Steps
                && other.HeartRate == HeartRate && other.Lux == Lux && other.Inclinometer == Inclinometer
                && other.DisplayEnabled == DisplayEnabled && other.FlashWhileInActiveMode == FlashWhileInActiveMode;
        }

        public override int GetHashCode()
        {
            // Only ModeNumber feeds the hash; Equals compares it too, so equal modes always hash
            // alike, while modes differing only in other fields share a hash.
            return ModeNumber;
        }
    }
}
