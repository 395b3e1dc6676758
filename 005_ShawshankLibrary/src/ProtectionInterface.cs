using System;
using System.ServiceModel;
using System.Threading;
using Shawshank;
using ShawshankLibrary.ActiLifeWebServicesV4;

namespace ShawshankLibrary
{
    /// <summary>
    /// The licence check: the stored product key validated through the licence web service (seat
    /// check, then registration). Every status but Valid keeps the program in Lite mode.
    /// </summary>
    public class ProtectionInterface
    {
        public ProtectionInterface(bool validate)
        {
            Status = ProductKeyStatus.NotChecked;
            LastAnswer = "";
            if (validate)
                Validate();
        }

        public ProductKeyStatus Status { get; private set; }

        /// <summary>Mono's WCF is unsafe across threads: the program's service clients are made, and the licence service asked, one at a time.</summary>
        internal static readonly object ClientLock = new object();

        /// <summary>The service's last answer, or why there was none.</summary>
        public string LastAnswer { get; private set; }

        public static string ProductKey
        {
            get { return Properties.Settings.Default.ProductKey ?? ""; }
        }

        /// <summary>The stored key with all but its last four characters hidden.</summary>
        public static string MaskedProductKey
        {
            get { return ProductKey.Length <= 4 ? ProductKey : new string('*', ProductKey.Length - 4) + ProductKey.Substring(ProductKey.Length - 4); }
        }

        /// <summary>
        /// Mono's HTTP client posts a reply to the calling thread's synchronization context: the
        /// window's thread, blocked waiting for that reply, would never get it. The program's web-service calls run without it.
        /// </summary>
        internal static T WithoutContext<T>(Func<T> call)
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                return call();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        /// <summary>Runs a call on a new client; null (and LastAnswer says why) when the service does not answer.</summary>
        private Response? Call(Func<ActiLifeWebServicesSoapClient, Response> call)
        {
            lock (ClientLock)
            {
                var client = new ActiLifeWebServicesSoapClient();
                try
                {
                    Response answer = WithoutContext(() => call(client));
                    LastAnswer = answer.ToString();
                    client.Close();
                    return answer;
                }
                catch (Exception e) when (e is CommunicationException || e is TimeoutException || e is InvalidOperationException)
                {
                    LastAnswer = "No answer: " + e.Message;
                    client.Abort();
                    return null;
                }
            }
        }

        public void Validate()
        {
            string key = ProductKey;
            if (key.Length == 0)
                LastAnswer = Response.MissingProductKey.ToString();
            Response? seat = key.Length == 0 ? Response.MissingProductKey
                : Call(c => c.SeatCheck(new SeatCheckRequest(key, Environment.MachineName)).SeatCheckResult);
            if (seat == Response.Success)
                Status = Call(c => c.RegistrationCheckExist(new RegistrationCheckExistRequest(key)).RegistrationCheckExistResult) == Response.Success
                    ? ProductKeyStatus.Valid : ProductKeyStatus.MissingRegistration;
            else
                Status = seat == Response.ProductKeyMaxedOut ? ProductKeyStatus.MaxedOut : ProductKeyStatus.Invalid;
            MiscOperators.ActiLifeLite = Status != ProductKeyStatus.Valid;
        }

        /// <summary>Takes a seat for the key; the key is stored only when the service says Success.</summary>
        public bool Activate(string key)
        {
            if (Call(c => c.IncreaseSeat(new IncreaseSeatRequest(key, Environment.MachineName)).IncreaseSeatResult) != Response.Success)
                return false;
            Properties.Settings.Default.ProductKey = key;
            Properties.Settings.Default.Save();
            string answer = LastAnswer;
            Validate();
            LastAnswer = answer;
            return true;
        }

        /// <summary>Gives the seat back; the key is kept unless the service says Success.</summary>
        public bool Deactivate()
        {
            string key = ProductKey;
            if (Call(c => c.DecreaseSeat(new DecreaseSeatRequest(key, Environment.MachineName)).DecreaseSeatResult) != Response.Success)
                return false;
            Properties.Settings.Default.ProductKey = "";
            Properties.Settings.Default.Save();
            Status = ProductKeyStatus.Invalid;
            MiscOperators.ActiLifeLite = true;
            return true;
        }

        /// <summary>Sends the usage counts; the service's answer, or why there was none.</summary>
        public string SendMeta(string meta)
        {
            Call(c => c.SendMeta(new SendMetaRequest(ProductKey, meta)).SendMetaResult);
            return LastAnswer;
        }
    }
}
