namespace ShawshankLibrary
{
    /// <summary>
    /// Is a placeholder until multiple formats are supported.
    /// </summary>
    public enum RawFileType
    {
        // ALL cannont be used for compare types. it is only usable as the extns string
        /// <summary>
        /// All file extensions
        /// </summary>
        ALL,

        /// <summary>
        /// =>.gt3x
        /// </summary>
        GT3X,

        /// <summary>
        /// => .agd
        /// </summary>
        AGD,

        /// <summary>
        /// => .dat
        /// </summary>
        DAT,

        /// <summary>
        /// => .csv
        /// </summary>
        CSV
    }
}
