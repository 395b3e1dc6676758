/*
 * Declares the wrapped SOAP messages of the licence web service and a thin client that sends them.
 * Each request type puts its fields inside one wrapper element named after the operation. Each
 * reply is read from a wrapper named after the operation plus Response, and its parts come in the
 * order given by their Order numbers. The client passes every request unchanged to a channel that
 * ClientBase builds from the program's .config and returns the reply that the channel decodes. The
 * calls share no state other than that channel.
 */
namespace ShawshankLibrary.ActiLifeWebServicesV4
{
    using System.ServiceModel;

    // The messages of the licence web service's contract (ActiLifeWebServicesV4.cs): each request
    // carries the key (or serial number) it asks about, each response the service's Response.
    [MessageContract(WrapperName = "ValidateSerialNumber", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class ValidateSerialNumberRequest
    {
        /// <summary>
        /// No Name is given, so the field name productKey is the element name, and renaming the
        /// field changes the message. The Namespace must stay the same as the wrapper's, or the
        /// element is written in a different namespace.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        /// <summary>
        /// Leaves productKey null. The field is public, so it can be set after construction.
        /// </summary>
        public ValidateSerialNumberRequest() { }

        public ValidateSerialNumberRequest(string productKey) { this.productKey = productKey; }
    }

    /// <summary>
    /// A reply must consist of one ValidateSerialNumberResponse element in this namespace. Its
    /// child element is read into the Response field below.
    /// </summary>
    [MessageContract(WrapperName = "ValidateSerialNumberResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class ValidateSerialNumberResponse
    {
        /// <summary>
        /// The element name is the field name ValidateSerialNumberResult, so the field must keep
        /// the service's exact spelling.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response ValidateSerialNumberResult;
    }

    [MessageContract(WrapperName = "BlacklistCheck", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class BlacklistCheckRequest
    {
        /// <summary>
        /// The only body element of this operation is serialNumber, not productKey, so the value is
        /// sent under that name.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string serialNumber;

        public BlacklistCheckRequest() { }

        public BlacklistCheckRequest(string serialNumber) { this.serialNumber = serialNumber; }
    }

    [MessageContract(WrapperName = "BlacklistCheckResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class BlacklistCheckResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response BlacklistCheckResult;
    }

    [MessageContract(WrapperName = "SendMeta", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class SendMetaRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        /// <summary>
        /// Order 0 and Order 1 put productKey before meta inside the wrapper. Swapping the numbers
        /// swaps the order of the two elements on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string meta;

        public SendMetaRequest() { }

        /// <summary>
        /// The arguments fill the fields in the same order as their Order values.
        /// </summary>
        public SendMetaRequest(string productKey, string meta) { this.productKey = productKey; this.meta = meta; }
    }

    [MessageContract(WrapperName = "SendMetaResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class SendMetaResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response SendMetaResult;
    }

    [MessageContract(WrapperName = "GetRegistrationInfo", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class GetRegistrationInfoRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        public GetRegistrationInfoRequest() { }

        public GetRegistrationInfoRequest(string productKey) { this.productKey = productKey; }
    }

    [MessageContract(WrapperName = "GetRegistrationInfoResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class GetRegistrationInfoResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response GetRegistrationInfoResult;

        /// <summary>
        /// The reply has two body parts inside the same wrapper: the Response first, then
        /// registrationInfo as a plain string.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string registrationInfo;
    }

    [MessageContract(WrapperName = "SeatCheck", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class SeatCheckRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        /// <summary>
        /// Sent after productKey. SeatCheck, DecreaseSeat and IncreaseSeat all take this same pair
        /// in this same order.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string computerId;

        public SeatCheckRequest() { }

        public SeatCheckRequest(string productKey, string computerId) { this.productKey = productKey; this.computerId = computerId; }
    }

    [MessageContract(WrapperName = "SeatCheckResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class SeatCheckResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response SeatCheckResult;
    }

    [MessageContract(WrapperName = "RegistrationCheckExist", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class RegistrationCheckExistRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        public RegistrationCheckExistRequest() { }

        public RegistrationCheckExistRequest(string productKey) { this.productKey = productKey; }
    }

    [MessageContract(WrapperName = "RegistrationCheckExistResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class RegistrationCheckExistResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response RegistrationCheckExistResult;
    }

    [MessageContract(WrapperName = "Register", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class RegisterRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        /// <summary>
        /// Uses the same element name as the string that GetRegistrationInfoResponse returns.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string registrationInfo;

        public RegisterRequest() { }

        public RegisterRequest(string productKey, string registrationInfo) { this.productKey = productKey; this.registrationInfo = registrationInfo; }
    }

    [MessageContract(WrapperName = "RegisterResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class RegisterResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response RegisterResult;
    }

    [MessageContract(WrapperName = "DecreaseSeat", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class DecreaseSeatRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string computerId;

        public DecreaseSeatRequest() { }

        public DecreaseSeatRequest(string productKey, string computerId) { this.productKey = productKey; this.computerId = computerId; }
    }

    [MessageContract(WrapperName = "DecreaseSeatResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class DecreaseSeatResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response DecreaseSeatResult;
    }

    [MessageContract(WrapperName = "IncreaseSeat", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class IncreaseSeatRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string computerId;

        public IncreaseSeatRequest() { }

        public IncreaseSeatRequest(string productKey, string computerId) { this.productKey = productKey; this.computerId = computerId; }
    }

    [MessageContract(WrapperName = "IncreaseSeatResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class IncreaseSeatResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response IncreaseSeatResult;
    }

    [MessageContract(WrapperName = "VaultSetupComplete", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class VaultSetupCompleteRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        public VaultSetupCompleteRequest() { }

        public VaultSetupCompleteRequest(string productKey) { this.productKey = productKey; }
    }

    [MessageContract(WrapperName = "VaultSetupCompleteResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class VaultSetupCompleteResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response VaultSetupCompleteResult;
    }

    [MessageContract(WrapperName = "GetVaultGroupInfo", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class GetVaultGroupInfoRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        public GetVaultGroupInfoRequest() { }

        public GetVaultGroupInfoRequest(string productKey) { this.productKey = productKey; }
    }

    [MessageContract(WrapperName = "GetVaultGroupInfoResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class GetVaultGroupInfoResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response GetVaultGroupInfoResult;

        /// <summary>
        /// A plain string next to the Result. It stays null when the reply has no element with this
        /// name.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string groupName;
    }

    [MessageContract(WrapperName = "ProductKeyToGUID", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class ProductKeyToGUIDRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        public ProductKeyToGUIDRequest() { }

        public ProductKeyToGUIDRequest(string productKey) { this.productKey = productKey; }
    }

    [MessageContract(WrapperName = "ProductKeyToGUIDResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class ProductKeyToGUIDResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response ProductKeyToGUIDResult;

        /// <summary>
        /// Arrives as a string, not a Guid, so any parsing is left to the caller.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string clientGuid;
    }

    [MessageContract(WrapperName = "FeatureToggleList", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class FeatureToggleListRequest
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public string productKey;

        public FeatureToggleListRequest() { }

        public FeatureToggleListRequest(string productKey) { this.productKey = productKey; }
    }

    [MessageContract(WrapperName = "FeatureToggleListResponse", WrapperNamespace = "http://actilifev2.services.thebranoren.com/", IsWrapped = true)]
    public class FeatureToggleListResponse
    {
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 0)]
        public Response FeatureToggleListResult;

        /// <summary>
        /// A string array that stays null when the reply leaves the element out, so check it before
        /// iterating.
        /// </summary>
        [MessageBodyMember(Namespace = "http://actilifev2.services.thebranoren.com/", Order = 1)]
        public string[] features;
    }

    /// <summary>The licence web service's client, its endpoint named in the program's .config.</summary>
    public class ActiLifeWebServicesSoapClient : ClientBase<ActiLifeWebServicesSoap>, ActiLifeWebServicesSoap
    {
        /// <summary>
        /// The base constructor looks in the program's .config for the endpoint configured for this
        /// contract. It throws InvalidOperationException here if it finds none, or more than one.
        /// </summary>
        public ActiLifeWebServicesSoapClient()
        {
        }

        /// <summary>
        /// Channel is created the first time it is used and opens on the first call. Every
        /// operation blocks until the reply arrives, and a SOAP fault or a transport failure is
        /// thrown as an exception rather than returned.
        /// </summary>
        public ValidateSerialNumberResponse ValidateSerialNumber(ValidateSerialNumberRequest request)
        {
            return Channel.ValidateSerialNumber(request);
        }

        public BlacklistCheckResponse BlacklistCheck(BlacklistCheckRequest request)
        {
            // The client adds nothing to the call: there is no retry, no caching and no check of
            // the returned Response.
            return Channel.BlacklistCheck(request);
        }

        public SendMetaResponse SendMeta(SendMetaRequest request)
        {
            return Channel.SendMeta(request);
        }

        public GetRegistrationInfoResponse GetRegistrationInfo(GetRegistrationInfoRequest request)
        {
            return Channel.GetRegistrationInfo(request);
        }

        public SeatCheckResponse SeatCheck(SeatCheckRequest request)
        {
            return Channel.SeatCheck(request);
        }

        public RegistrationCheckExistResponse RegistrationCheckExist(RegistrationCheckExistRequest request)
        {
            return Channel.RegistrationCheckExist(request);
        }

        public RegisterResponse Register(RegisterRequest request)
        {
            return Channel.Register(request);
        }

        public DecreaseSeatResponse DecreaseSeat(DecreaseSeatRequest request)
        {
            // DecreaseSeat and IncreaseSeat send the same productKey and computerId pair. The
            // outcome of either call is reported only in the Response it returns.
            return Channel.DecreaseSeat(request);
        }

        public IncreaseSeatResponse IncreaseSeat(IncreaseSeatRequest request)
        {
            return Channel.IncreaseSeat(request);
        }

        public VaultSetupCompleteResponse VaultSetupComplete(VaultSetupCompleteRequest request)
        {
            return Channel.VaultSetupComplete(request);
        }

        public GetVaultGroupInfoResponse GetVaultGroupInfo(GetVaultGroupInfoRequest request)
        {
            return Channel.GetVaultGroupInfo(request);
        }

        public ProductKeyToGUIDResponse ProductKeyToGUID(ProductKeyToGUIDRequest request)
        {
            return Channel.ProductKeyToGUID(request);
        }

        public FeatureToggleListResponse FeatureToggleList(FeatureToggleListRequest request)
        {
            // Close the client after use, or Abort it after a call has thrown, because Close on a
            // faulted client throws an exception of its own.
            return Channel.FeatureToggleList(request);
        }
    }
}
