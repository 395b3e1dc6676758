namespace ShawshankLibrary.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Shawshank.Models;

    /// <summary>
    /// Sequential epoch reader over a data file; disposal releases the underlying reader.
    /// </summary>
    public interface IEpochReadable : IDisposable
    {
        /// <summary>
        /// Method that returns the nexxt epoch
        /// </summary>
        /// <returns>Return Value</returns>
        Epoch Next();

        /// <summary>
        /// Method that SEEKS to the give location
        /// </summary>
        /// <param name="index">the number of bytes to seek from the begining of the file</param>
        void Seek(long index);

        /// <summary>
        /// reposition the file to the begining of the data section
        /// </summary>
        void Reset();

        /// <summary>
        /// Method that returns the first epoch in the memory, loads if not loaded
        /// </summary>
        /// <returns>Return Value</returns>
        Epoch First();

        /// <summary>
        /// Get the last epoch
        /// </summary>
        /// <returns>Return Value</returns>
        Epoch Last();

        /// <summary>
        /// Get the data on range
        /// </summary>
        /// <param name="start">start of the range</param>
        /// <param name="end">end of the range</param>
        /// <returns>Return Value</returns>
        List<Epoch> GetDataOnRange(DateTime start, DateTime end);

        /// <summary>
        /// Get the count of the list
        /// </summary>
        /// <returns>Return Value</returns>
        long Count();
    }
}
