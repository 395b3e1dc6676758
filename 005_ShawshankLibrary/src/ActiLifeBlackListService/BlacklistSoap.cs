namespace ShawshankLibrary.ActiLifeBlackListService
{
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://blacklist.example/", ConfigurationName = "ActiLifeBlackListService.BlacklistSoap")]
    public interface BlacklistSoap
    {
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://blacklist.example/Blocked", ReplyAction = "*")]
        BlacklistDevice[] Blocked();

        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        [System.ServiceModel.OperationContractAttribute(Action = "http://blacklist.example/OnlyActive", ReplyAction = "*")]
        BlacklistDevice[] OnlyActive();

        [System.ServiceModel.OperationContractAttribute(Action = "http://blacklist.example/LastUpdated", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults = true)]
        string LastUpdated();
    }
}
