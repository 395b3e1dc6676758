namespace ShawshankLibrary
{
    /// <summary>Which optional features are switched on.</summary>
    public class FeatureToggle
    {
    }
}
