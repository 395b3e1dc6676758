using System.Text;

namespace ShawshankLibrary
{
    /// <summary>The list of units that may not be used.</summary>
    public class Blacklist
    {
        public Blacklist(bool check)
        {
            bErrors = new StringBuilder();
        }

        /// <summary>True once a check has finished; bErrors holds what it found.</summary>
        public bool BlackListFinished { get; set; }

        public StringBuilder bErrors { get; set; }

        public void ReplaceBlacklistFile(string filename)
        {
        }
    }
}
