namespace ShawshankLibrary.ActiLifeVersionService
{
    using System.ServiceModel;

    [ServiceContractAttribute(
                 Namespace = "https://actilifeversion.thebranoren.com/",
                 ConfigurationName = "ActiLifeVersionService.ActiLifeVersionServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ActiLifeVersionServiceSoap
    {
        [OperationContractAttribute(Action = "https://actilifeversion.thebranoren.com/Latest", ReplyAction = "*")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        ServiceData Latest(string ProductKey);

        [OperationContractAttribute(Action = "https://actilifeversion.thebranoren.com/GetReleaseNotes", ReplyAction = "*")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        ServiceData[] GetReleaseNotes(int count);

        [OperationContractAttribute(Action = "https://actilifeversion.thebranoren.com/GetSpecificVersion", ReplyAction = "*")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        ServiceData GetSpecificVersion(string Version);


        [OperationContractAttribute(Action = "https://actilifeversion.thebranoren.com/GetLatestFirmware", ReplyAction = "*")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        ServiceData GetLatestFirmware(string identifier);

        [OperationContractAttribute(Action = "https://actilifeversion.thebranoren.com/RefreshCache", ReplyAction = "*")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        bool RefreshCache();

        [OperationContractAttribute(Action = "https://actilifeversion.thebranoren.com/CacheInfo", ReplyAction = "*")]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        FileCacheDetails[] CacheInfo();
    }
}
