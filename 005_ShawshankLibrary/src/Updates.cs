/*
 * Asks the version web service for its latest release and turns the outcome into a message for the
 * user instead of throwing on network failure. The client is created under
 * ProtectionInterface.ClientLock, and each service call runs through
 * ProtectionInterface.WithoutContext. After a normal answer the client is closed; after a
 * communication, timeout or invalid-operation error it is aborted and the error text is returned.
 */
using System;
using System.ServiceModel;
using ShawshankLibrary.ActiLifeVersionService;

namespace ShawshankLibrary
{
    /// <summary>Help > Check For Updates: the update service's latest release against this program's version.</summary>
    public static class Updates
    {
        public static string Check(Version current)
        {
            ActiLifeVersionServiceSoapClient client;
            lock (ProtectionInterface.ClientLock)
                client = new ActiLifeVersionServiceSoapClient();
            try
            {
                ServiceData latest = ProtectionInterface.WithoutContext(() => client.Latest(ProtectionInterface.ProductKey));
                // A null answer counts as up to date, and release notes are then never requested.
                if (latest == null || new Version(latest.Version) <= current)
                {
                    client.Close();
                    return "This program (version " + current + ") is up to date.";
                }
                // Only the first note's text is shown; a null or empty list adds nothing after the
                // version line.
                ServiceData[] notes = ProtectionInterface.WithoutContext(() => client.GetReleaseNotes(1));
                client.Close();
                return "Version " + latest.Version + " is available (this is " + current + ").\r\n\r\n" +
                       (notes != null && notes.Length > 0 ? notes[0].ReleaseNotes : "");
            }
            catch (Exception e) when (e is CommunicationException || e is TimeoutException || e is InvalidOperationException)
            {
                client.Abort();
                return "The update service did not answer: " + e.Message;
            }
        }
    }
}
