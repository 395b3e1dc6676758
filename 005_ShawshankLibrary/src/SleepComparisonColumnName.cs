namespace ShawshankLibrary
{
    /// <summary>
    /// Values are grid column indexes, so order must match the comparison table columns.
    /// </summary>
    public enum SleepComparisonColumnName : int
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
        /// column of the data is present is in CSV file or not
        /// </summary>
        validatedData = 3,

        /// <summary>
        /// Columns from here to the end hold the per-dataset sleep measurements.
        /// </summary>
        inBed = 4,

        outBed = 5,

        latency = 6,

        efficiency = 7,

        timeInBed = 8,

        totalSleepTime = 9,

        /// <summary>
        /// Values are column positions; renumbering shifts every following column.
        /// </summary>
        waso = 10,  //waso – Wake After Sleep Onset(Total minutes of awake time after the first sleep epoch through the last sleep epoch in the sleep interval)

        awakeningCount = 11,

        avgAwakeningLength = 12
    }
}
