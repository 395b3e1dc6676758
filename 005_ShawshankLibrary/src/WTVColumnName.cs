namespace ShawshankLibrary
{
    /// <summary>
    /// Column Name in WTV
    /// </summary>
    public enum WTVColumnName : int
    {
        /// <summary>
        /// Column of the indication of use
        /// </summary>
        use = 0,

        /// <summary>
        /// Column of datafile original name and directory path
        /// </summary>
        dataSet = 1,

        /// <summary>
        /// column of the details of each sleep measurement
        /// </summary>
        details = 2,

        /// <summary>
        /// Pairs share an index because wear-period and day-based layouts reuse the same column
        /// slots, for example wearPeriods and totalDays are both column 3.
        /// </summary>
        wearPeriods = 3,
        totalDays = 3,

        nonWearPeriods = 4,
        validDays = 4,

        totalDatasetLength = 5,
        invalidDays = 5,

        wearLength = 6,
        totalWeekdays = 6,

        nonWearLength = 7,
        validWeekdays = 7,

        avgLengthWearPeriod = 8,
        invalidWeekdays = 8,

        avgLengthNonWearPeriod = 9,
        totalWeekendDays = 9,

        wearPercent = 10,
        validWeekendDays = 10,

        nonWearPercent = 11,
        invalidWeekendDays = 11,

        /// <summary>
        /// Only columns 12 and 13 have no alias.
        /// </summary>
        avgWearTimePerDay = 12,
        avgNonWearTimePerDay = 13,
    }
}
