namespace ShawshankLibrary.ActiLifeBlackListService
{
    /// <summary>A unit that may not be used, and why.</summary>
    [System.Xml.Serialization.XmlType(Namespace = "http://blacklist.example/")]
    public class BlacklistDevice
    {
        public string SerialNumber { get; set; }
        public string Reason { get; set; }
    }
}
