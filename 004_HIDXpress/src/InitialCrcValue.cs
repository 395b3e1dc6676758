namespace HIDXpress
{
    /// <summary>
    /// Avoid CRCs with leading zero bits by using an initial value of something
    ///   other than zero!
    /// </summary>
    public enum InitialCrcValue
    {
        /// <summary>
        /// The protocol uses NonZero1 for its CRC.
        /// </summary>
        Zeros = 0,
        NonZero1 = 0xffff,
        NonZero2 = 0x1D0F,
    }
}
