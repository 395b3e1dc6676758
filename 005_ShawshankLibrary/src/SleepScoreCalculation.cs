namespace ShawshankLibrary
{
    /// <summary>Sleep scoring of a loaded file.</summary>
    public class SleepScoreCalculation
    {
    }
}
