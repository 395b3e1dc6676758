// Stand-in for the maker's licence web service, update service and blacklist service, on this machine. The licence
// service refuses every licence call (no key is ever valid here), answers vault access disabled,
// an empty feature list and "not blacklisted", and appends each SendMeta payload to a file. The
// update service answers from a file of releases, one "version<TAB>release notes" line each; the
// blacklist service serves the blocked units of a file it is given (an .abl: XmlSerializer of
// BlacklistDevice[]), none when there is no such file.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Xml.Serialization;
using ShawshankLibrary.ActiLifeBlackListService;
using ShawshankLibrary.ActiLifeVersionService;
using ShawshankLibrary.ActiLifeWebServicesV4;

namespace LicenceServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class LicenceService : ActiLifeWebServicesSoap
    {
        readonly string metaFile;

        public LicenceService(string metaFile)
        {
            this.metaFile = metaFile;
        }

        const Response Refused = Response.InvalidProductKey;

        public ValidateSerialNumberResponse ValidateSerialNumber(ValidateSerialNumberRequest request) { return new ValidateSerialNumberResponse { ValidateSerialNumberResult = Refused }; }
        public BlacklistCheckResponse BlacklistCheck(BlacklistCheckRequest request) { return new BlacklistCheckResponse { BlacklistCheckResult = Response.NotBlacklisted }; }
        public GetRegistrationInfoResponse GetRegistrationInfo(GetRegistrationInfoRequest request) { return new GetRegistrationInfoResponse { GetRegistrationInfoResult = Refused, registrationInfo = "" }; }
        public SeatCheckResponse SeatCheck(SeatCheckRequest request) { return new SeatCheckResponse { SeatCheckResult = Refused }; }
        public RegistrationCheckExistResponse RegistrationCheckExist(RegistrationCheckExistRequest request) { return new RegistrationCheckExistResponse { RegistrationCheckExistResult = Refused }; }
        public RegisterResponse Register(RegisterRequest request) { return new RegisterResponse { RegisterResult = Refused }; }
        public DecreaseSeatResponse DecreaseSeat(DecreaseSeatRequest request) { return new DecreaseSeatResponse { DecreaseSeatResult = Refused }; }
        public IncreaseSeatResponse IncreaseSeat(IncreaseSeatRequest request) { return new IncreaseSeatResponse { IncreaseSeatResult = Refused }; }
        public ProductKeyToGUIDResponse ProductKeyToGUID(ProductKeyToGUIDRequest request) { return new ProductKeyToGUIDResponse { ProductKeyToGUIDResult = Refused, clientGuid = "" }; }
        public VaultSetupCompleteResponse VaultSetupComplete(VaultSetupCompleteRequest request) { return new VaultSetupCompleteResponse { VaultSetupCompleteResult = Response.VaultSetupIsNotCompleted }; }
        public GetVaultGroupInfoResponse GetVaultGroupInfo(GetVaultGroupInfoRequest request) { return new GetVaultGroupInfoResponse { GetVaultGroupInfoResult = Response.VaultAccessDisabled, groupName = "" }; }
        public FeatureToggleListResponse FeatureToggleList(FeatureToggleListRequest request) { return new FeatureToggleListResponse { FeatureToggleListResult = Response.Success, features = new string[0] }; }

        public SendMetaResponse SendMeta(SendMetaRequest request)
        {
            File.AppendAllText(metaFile, request.meta + Environment.NewLine);
            return new SendMetaResponse { SendMetaResult = Response.Success };
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class VersionService : ActiLifeVersionServiceSoap
    {
        readonly string releasesFile;

        public VersionService(string releasesFile)
        {
            this.releasesFile = releasesFile;
        }

        /// <summary>The releases, newest first.</summary>
        ServiceData[] Releases()
        {
            return (File.Exists(releasesFile) ? File.ReadAllLines(releasesFile) : new string[0])
                .Where(l => l.Contains('\t')).Select(l => new ServiceData { Version = l.Split('\t')[0], ReleaseNotes = l.Split('\t')[1] })
                .OrderByDescending(r => new Version(r.Version)).ToArray();
        }

        public ServiceData Latest(string ProductKey) { return Releases().FirstOrDefault(); }
        public ServiceData[] GetReleaseNotes(int count) { return Releases().Take(count).ToArray(); }
        public ServiceData GetSpecificVersion(string Version) { return Releases().FirstOrDefault(r => r.Version == Version); }
        public ServiceData GetLatestFirmware(string identifier) { return null; }
        public bool RefreshCache() { return true; }
        public FileCacheDetails[] CacheInfo() { return new FileCacheDetails[0]; }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class BlacklistService : BlacklistSoap
    {
        readonly string blacklistFile;

        public BlacklistService(string blacklistFile)
        {
            this.blacklistFile = blacklistFile;
        }

        public BlacklistDevice[] Blocked()
        {
            if (blacklistFile == null || !File.Exists(blacklistFile))
                return new BlacklistDevice[0];
            using (FileStream file = File.OpenRead(blacklistFile))
                return (BlacklistDevice[])new XmlSerializer(typeof(BlacklistDevice[])).Deserialize(file);
        }

        public BlacklistDevice[] OnlyActive() { return Blocked(); }
        public string LastUpdated() { return blacklistFile != null && File.Exists(blacklistFile) ? File.GetLastWriteTimeUtc(blacklistFile).ToString("o") : ""; }
    }

    /// <summary>The services on one address: base/ActiLifeWebServices, base/ActiLifeVersion and base/Blacklist.</summary>
    public class LicenceServer : IDisposable
    {
        readonly ServiceHost licence, version, blacklist;

        public LicenceServer(string metaFile, string releasesFile, string baseAddress = "http://127.0.0.1:8741/", string blacklistFile = null)
        {
            // Mono's service host waits for requests on pool threads: at the pool's minimum its replies starve for seconds.
            ThreadPool.SetMinThreads(32, 32);
            blacklist = new ServiceHost(new BlacklistService(blacklistFile), new Uri(baseAddress + "Blacklist"));
            blacklist.AddServiceEndpoint(typeof(BlacklistSoap), new BasicHttpBinding(), "");
            blacklist.Open();
            licence = new ServiceHost(new LicenceService(metaFile), new Uri(baseAddress + "ActiLifeWebServices"));
            licence.AddServiceEndpoint(typeof(ActiLifeWebServicesSoap), new BasicHttpBinding(), "");
            version = new ServiceHost(new VersionService(releasesFile), new Uri(baseAddress + "ActiLifeVersion"));
            version.AddServiceEndpoint(typeof(ActiLifeVersionServiceSoap), new BasicHttpBinding(), "");
            licence.Open();
            version.Open();
        }

        public void Dispose()
        {
            licence.Close();
            version.Close();
            blacklist.Close();
        }

        public static void Main(string[] args)
        {
            using (new LicenceServer(args[0], args[1], "http://127.0.0.1:8741/", args.Length > 2 ? args[2] : null))
            {
                Console.WriteLine("Licence, update and blacklist services on http://127.0.0.1:8741/; Enter stops them.");
                Console.ReadLine();
            }
        }
    }
}
