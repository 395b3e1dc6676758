namespace Shawshank
{
    /// <summary>A saved set of initialization settings, kept as JSON.</summary>
    public class InitializeTemplate
    {
        public string name { get; set; }
    }
}
