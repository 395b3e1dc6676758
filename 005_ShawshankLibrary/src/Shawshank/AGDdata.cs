namespace Shawshank
{
    /// <summary>An .agd data file (../shared/AGD.md).</summary>
    public class AGDdata
    {
        public AGDdata(string filename)
        {
            Filename = filename;
        }

        public string Filename { get; private set; }

        public bool ValidFile { get; private set; }
    }
}
