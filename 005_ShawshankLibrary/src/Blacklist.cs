using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using Shawshank;
using ShawshankLibrary.ActiLifeBlackListService;

namespace ShawshankLibrary
{
    /// <summary>
    /// The list of units that may not be used: the local .abl (an XmlSerializer BlacklistDevice[]),
    /// refreshed from the blacklist web service when asked. Every instance shares the one list.
    /// </summary>
    public class Blacklist
    {
        private static List<BlacklistDevice> devices = new List<BlacklistDevice>();

        public static string LocalFile
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ActiLife", "blacklist.abl"); }
        }

        public Blacklist(bool check)
        {
            bErrors = new StringBuilder();
            if (File.Exists(LocalFile))
            {
                List<BlacklistDevice> local = Read(LocalFile);
                if (local == null)
                    bErrors.AppendLine("The list of blocked devices (" + LocalFile + ") cannot be read.");
                else
                    devices = local;
            }
            if (check)
                new Thread(Refresh) { IsBackground = true }.Start();
            else
                BlackListFinished = true;
        }

        /// <summary>True once a check has finished; bErrors holds what it found.</summary>
        public bool BlackListFinished { get; set; }

        public StringBuilder bErrors { get; set; }

        private static List<BlacklistDevice> Read(string filename)
        {
            try
            {
                using (FileStream file = File.OpenRead(filename))
                    return ((BlacklistDevice[])new XmlSerializer(typeof(BlacklistDevice[])).Deserialize(file)).ToList();
            }
            catch (Exception e) when (e is InvalidOperationException || e is IOException)
            {
                return null;
            }
        }

        private static void Save(IEnumerable<BlacklistDevice> list)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LocalFile));
            using (FileStream file = File.Create(LocalFile))
                new XmlSerializer(typeof(BlacklistDevice[])).Serialize(file, list.ToArray());
        }

        /// <summary>Takes the service's list; a network failure is only logged.</summary>
        private void Refresh()
        {
            BlacklistSoapClient client;
            lock (ProtectionInterface.ClientLock)
                client = new BlacklistSoapClient();
            try
            {
                BlacklistDevice[] blocked = client.Blocked();
                client.Close();
                devices = (blocked ?? new BlacklistDevice[0]).ToList();
                Save(devices);
            }
            catch (Exception e) when (e is CommunicationException || e is TimeoutException || e is InvalidOperationException || e is IOException)
            {
                client.Abort();
                Operators.AddErrorToLogFile(e);
            }
            BlackListFinished = true;
        }

        /// <summary>An .abl handed to the program replaces the list, only when it parses.</summary>
        public void ReplaceBlacklistFile(string filename)
        {
            List<BlacklistDevice> list = Read(filename);
            if (list == null)
                return;
            devices = list;
            Save(list);
        }

        /// <summary>Marks a listed unit BlackListed with its reason; it may not be used.</summary>
        public void Mark(Device device)
        {
            BlacklistDevice listed = devices.FirstOrDefault(d => d.SerialNumber == device.SerialNumber);
            if (listed == null)
                return;
            device.BlackListed = true;
            device.BlackListedReason = listed.Reason;
            device.AllowInteraction = false;
        }
    }
}
