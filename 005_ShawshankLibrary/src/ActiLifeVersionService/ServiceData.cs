namespace ShawshankLibrary.ActiLifeVersionService
{
    using System.ServiceModel;

    /// <summary>A release the update service knows: its version and release notes.</summary>
    [System.Xml.Serialization.XmlType(Namespace = "https://actilifeversion.thebranoren.com/")]
    public class ServiceData
    {
        public string Version { get; set; }
        public string ReleaseNotes { get; set; }
    }

    /// <summary>A file the update service keeps in its cache.</summary>
    [System.Xml.Serialization.XmlType(Namespace = "https://actilifeversion.thebranoren.com/")]
    public class FileCacheDetails
    {
        public string Name { get; set; }
    }

    /// <summary>The update service's client, its endpoint named in the program's .config.</summary>
    public class ActiLifeVersionServiceSoapClient : ClientBase<ActiLifeVersionServiceSoap>, ActiLifeVersionServiceSoap
    {
        public ServiceData Latest(string ProductKey)
        {
            return Channel.Latest(ProductKey);
        }

        public ServiceData[] GetReleaseNotes(int count)
        {
            return Channel.GetReleaseNotes(count);
        }

        public ServiceData GetSpecificVersion(string Version)
        {
            return Channel.GetSpecificVersion(Version);
        }

        public ServiceData GetLatestFirmware(string identifier)
        {
            return Channel.GetLatestFirmware(identifier);
        }

        public bool RefreshCache()
        {
            return Channel.RefreshCache();
        }

        public FileCacheDetails[] CacheInfo()
        {
            return Channel.CacheInfo();
        }
    }
}
