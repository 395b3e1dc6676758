namespace ShawshankLibrary
{
    /// <summary>Grid behaviour the program adds to SourceGrid's.</summary>
    public class SourceGridOvrride
    {
    }
}
