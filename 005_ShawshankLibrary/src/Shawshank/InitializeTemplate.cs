using System;
using System.Collections.Generic;

namespace Shawshank
{
    /// <summary>A saved set of initialization settings, kept as JSON (.agt).</summary>
    public class InitializeTemplate
    {
        public string name { get; set; }
        public DateTime updated { get; set; }
        public DateTime startDateTime { get; set; }
        /// <summary>Null when the units record until stopped.</summary>
        public DateTime? stopDateTime { get; set; }
        public int sampleRate { get; set; }
        /// <summary>Subject names, row by row of the initialize dialog's grid.</summary>
        public List<string> subjectNames { get; set; }
    }
}
