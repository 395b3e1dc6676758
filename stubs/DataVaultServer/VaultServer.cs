// Stand-in for the vault's servers: starts the vault service and its object store on this machine
// (by default http://127.0.0.1:8737/DataVaultService and http://127.0.0.1:8738/store/), keeping
// everything under a root folder.
using System;
using System.ServiceModel;
using System.Threading;

namespace DataVaultServer
{
    public class VaultServer : IDisposable
    {
        readonly ServiceHost host;
        readonly ObjectStore store;

        public VaultServer(string root, string serviceAddress = "http://127.0.0.1:8737/DataVaultService",
            string storeAddress = "http://127.0.0.1:8738/store/", long sizeLimit = 1L << 30, long maxFileSize = 1L << 31)
        {
            // Mono's service host waits for requests on pool threads: at the pool's minimum its replies starve for seconds.
            ThreadPool.SetMinThreads(32, 32);
            var service = new VaultService(root, storeAddress, sizeLimit, maxFileSize);
            host = new ServiceHost(service, new Uri(serviceAddress));
            host.AddServiceEndpoint(typeof(DataVaultClient.Service.IDataVaultService),
                new BasicHttpBinding { MaxReceivedMessageSize = 1 << 26 }, "");
            store = new ObjectStore(storeAddress, service);
            store.Start();
            host.Open();
        }

        public void Dispose()
        {
            store.Stop();
            host.Close();
        }

        /// <summary>DataVaultServer.exe ROOT [SERVICE-ADDRESS STORE-ADDRESS]: serves until stopped.</summary>
        public static void Main(string[] args)
        {
            using (args.Length > 2 ? new VaultServer(args[0], args[1], args[2]) : new VaultServer(args[0]))
            {
                Console.WriteLine("Vault stand-in serving " + args[0] + "; groups are the folders under groups/.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
