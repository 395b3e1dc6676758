using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>Statistics scored over one period (an hour, a day, a bout).</summary>
    public class StatsScored
    {
        public AGDStats Stats { get; private set; }

        public StatsScored()
        {
            Stats = new AGDStats();
        }
    }
}
