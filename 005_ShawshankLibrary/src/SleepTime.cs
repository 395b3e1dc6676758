using System;

namespace ShawshankLibrary
{
    /// <summary>One sleep period: when the subject went to bed and got up.</summary>
    public class SleepTime
    {
        public DateTime InBedTime { get; set; }
        public DateTime OutBedTime { get; set; }
    }
}
