namespace ShawshankLibrary.ActiLifeWebServicesV4
{
    using System.Runtime.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://actilifev2.services.thebranoren.com/", ConfigurationName = "ActiLifeWebServicesV4.ActiLifeWebServicesSoap")]
    public interface ActiLifeWebServicesSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/ValidateSerialNumber", ReplyAction = "*")]
        ValidateSerialNumberResponse ValidateSerialNumber(ValidateSerialNumberRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/BlacklistCheck", ReplyAction = "*")]
        BlacklistCheckResponse BlacklistCheck(BlacklistCheckRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/SendMeta", ReplyAction = "*")]
        SendMetaResponse SendMeta(SendMetaRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/GetRegistrationInfo", ReplyAction = "*")]
        GetRegistrationInfoResponse GetRegistrationInfo(GetRegistrationInfoRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/SeatCheck", ReplyAction = "*")]
        SeatCheckResponse SeatCheck(SeatCheckRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/RegistrationCheckExist", ReplyAction = "*")]
        RegistrationCheckExistResponse RegistrationCheckExist(RegistrationCheckExistRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/Register", ReplyAction = "*")]
        RegisterResponse Register(RegisterRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/DecreaseSeat", ReplyAction = "*")]
        DecreaseSeatResponse DecreaseSeat(DecreaseSeatRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/IncreaseSeat", ReplyAction = "*")]
        IncreaseSeatResponse IncreaseSeat(IncreaseSeatRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/VaultSetupComplete", ReplyAction = "*")]
        VaultSetupCompleteResponse VaultSetupComplete(VaultSetupCompleteRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/GetVaultGroupInfo", ReplyAction = "*")]
        GetVaultGroupInfoResponse GetVaultGroupInfo(GetVaultGroupInfoRequest request);

        /// <summary>
        /// This function gets the client guid for the product key
        /// </summary>
        /// <param name="request">the request</param>
        /// <returns>the response</returns>
        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/ProductKeyToGUID", ReplyAction = "*")]
        ProductKeyToGUIDResponse ProductKeyToGUID(ProductKeyToGUIDRequest request);

        [System.ServiceModel.OperationContractAttribute(Action = "http://actilifev2.services.thebranoren.com/FeatureToggleList", ReplyAction = "*")]
        FeatureToggleListResponse FeatureToggleList(FeatureToggleListRequest request);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "Response", Namespace = "http://actilifev2.services.thebranoren.com/")]
    public enum Response
    {
        [EnumMember()]
        Success,
        [EnumMember()]
        Blacklisted,
        [EnumMember()]
        NotBlacklisted,
        [EnumMember()]
        ProductKeyMaxedOut,
        [EnumMember()]
        ProductKeyWasNotFound,
        [EnumMember()]
        MissingProductKey,
        [EnumMember()]
        InvalidProductKey,
        [EnumMember()]
        InvalidGroup,
        [EnumMember()]
        NoProductKeysAvailable,
        [EnumMember()]
        NoRegistrationInfo,
        [EnumMember()]
        MissingRegistrationInfo,
        [EnumMember()]
        InvalidEncodedKey,
        [EnumMember()]
        CouldNotEncodeKey,
        [EnumMember()]
        CouldNotDecodeKey,
        [EnumMember()]
        CouldNotIncreaseUsage,
        [EnumMember()]
        CouldNotDecreaseUsage,
        [EnumMember()]
        VaultAccessEnabled,
        [EnumMember()]
        VaultAccessDisabled,
        [EnumMember()]
        VaultSetupIsCompleted,
        [EnumMember()]
        VaultSetupIsNotCompleted,
        [EnumMember()]
        GeneralExceptionError
    }
}
