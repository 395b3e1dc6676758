/*
 * Drives the Data Vault tab's model through a DataVaultHandler, with a local licence server that
 * grants no membership and an in-process vault server. The model's events record what the tab
 * would show: listed mirrors the current folder, unqueued collects records leaving the upload
 * queue, and errors collects exceptions. Uploads and downloads finish off the test's thread, so
 * the test waits on those lists or on files with Units.WaitFor, taking the same locks as the
 * handlers that fill them. The single test runs in order, and each step acts on the folder and
 * files the earlier steps left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataVaultClient;
using DataVaultServer;
using ShawshankLibrary.DataVault;
using ShawshankLibrary.Models.DataVault;
using Xunit;

namespace Tests.Vault
{
    /// <summary>The Data Vault tab's handler: shut by the refusing licence service, then opened by the test's own call against the vault stand-in.</summary>
    public class DataVaultTabTests : IDisposable
    {
        // The service's address is the one Tests.dll.config names; parts go to the store that the client's ObjectStoreUri setting names.
        const string Service = "http://127.0.0.1:8747/DataVaultService", Store = "http://127.0.0.1:8738/store/";
        /// <summary>
        /// Holds the vault server's data and the local files to upload; Dispose deletes it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "vaulttab-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Temp files handed to the licence server; Dispose deletes them.
        /// </summary>
        readonly string meta = Path.GetTempFileName(), releases = Path.GetTempFileName();
        readonly LicenceServer.LicenceServer licence;
        readonly VaultServer vault;
        readonly VaultInterfaceModel model = new VaultInterfaceModel();
        readonly List<IVaultRecord> listed = new List<IVaultRecord>(), unqueued = new List<IVaultRecord>();
        readonly List<Exception> errors = new List<Exception>();

        public DataVaultTabTests()
        {
            // Connections kept to the vault servers of earlier tests on these addresses are dropped first.
            foreach (string address in new[] { Service, Store })
                System.Net.ServicePointManager.FindServicePoint(new Uri(address)).CloseConnectionGroup(null);
            licence = new LicenceServer.LicenceServer(meta, releases, "http://127.0.0.1:8751/");
            vault = new VaultServer(Path.Combine(root, "server"), Service, Store, 1L << 30, 1L << 31);
            // A group made the README way: its vault is set up when the handler opens it.
            Directory.CreateDirectory(Path.Combine(root, "server", "groups", "lab"));
            // Each folder change clears the listing, and additions extend it, so listed holds only
            // the current folder's records.
            model.FolderChanged += (f, trail) => { lock (listed) listed.Clear(); return VaultEventResponse.Successful; };
            model.RecordsAddedToVault += records => { lock (listed) listed.AddRange(records); return VaultEventResponse.Successful; };
            model.RecordsRemovedFromQueue += records => { lock (unqueued) unqueued.AddRange(records); return VaultEventResponse.Successful; };
            model.ExceptionOccurred += (e, report) => errors.Add(e);
        }

        public void Dispose()
        {
            vault.Dispose();
            licence.Dispose();
            foreach (string address in new[] { Service, Store })
                System.Net.ServicePointManager.FindServicePoint(new Uri(address)).CloseConnectionGroup(null);
            Directory.Delete(root, true);
            File.Delete(meta);
            File.Delete(releases);
        }

        /// <summary>
        /// Looks the name up under the same lock the handlers take; returns null when the current
        /// folder has no such record.
        /// </summary>
        IVaultRecord Listed(string name)
        {
            lock (listed)
                return listed.SingleOrDefault(r => r.Name == name);
        }

        [Fact]
        public void TheRefusingLicenceKeepsTheVaultShutAndAMemberWorksBehindIt()
        {
            var handler = new DataVaultHandler(model);
            // With no membership granted, the tab stays shut and listing folders fails.
            Units.WaitFor(() => model.Membership == VaultMembershipStatus.None);
            Assert.False(model.OnListFoldersForTreeView().Success);

            handler.Open("lab", VaultMembershipStatus.Paid);
            // Cleared so that the count below covers only the folder requests that follow.
            errors.Clear();
            VaultEventResponse created = model.OnNewFolderRequested("Data");
            Assert.True(created.Success, created.GetMessageFromFailure());
            Assert.False(model.OnNewFolderRequested("Data").Success);
            // The duplicate name fails and raises exactly one collision exception.
            Assert.True(errors.Count == 1 && errors[0] is VaultFolderNameCollisionException, string.Join("; ", errors.Select(x => x.GetType().Name + ": " + x.Message)));
            // Enters Data, so every later listing and upload concerns that folder.
            Assert.True(model.OnChangeFolderRequested(Listed("Data")).Success);

            // The tab asks from the window's thread, whose message loop has a synchronization context.
            var fromWindow = new List<VaultEventResponse>();
            // An STA thread runs a real message loop, and the calls made from Shown must complete
            // on it without blocking that loop.
            var window = new System.Threading.Thread(() =>
            {
                var form = new System.Windows.Forms.Form();
                form.Shown += (o, e) =>
                {
                    for (int i = 0; i < 3; i++)
                        fromWindow.Add(model.OnNewFolderRequested("Window " + i));
                    form.Close();
                };
                System.Windows.Forms.Application.Run(form);
            }) { IsBackground = true };
            window.SetApartmentState(System.Threading.ApartmentState.STA);
            window.Start();
            // The 60-second join turns a hung call into a failed assertion instead of a hung run.
            Assert.True(window.Join(60000), "A vault call from the window's thread did not return.");
            Assert.True(fromWindow.All(r => r.Success));

            string local = Path.Combine(root, "night.agd");
            // 70000 bytes of a repeating pattern.
            byte[] bytes = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(local, bytes);
            model.OnAddRecordsToQueueFromUI(new List<IVaultRecord> { new SimpleVaultFile(new FileInfo(local)) });
            // A record leaving the queue is the sign that its upload finished.
            Units.WaitFor(() => { lock (unqueued) return unqueued.Count == 1; });
            Assert.Equal("Uploaded", unqueued[0].Status);
            Assert.NotNull(Listed("night.agd"));
            Assert.Equal(1, model.VaultPlanTotalFiles);

            string downloads = Path.Combine(root, "downloads");
            Directory.CreateDirectory(downloads);
            model.OnDownloadRecordFromUI(Listed("night.agd"), Path.Combine(downloads, "night.agd"));
            // Waits for the full length, because the file can exist before all of its bytes are
            // written.
            Units.WaitFor(() => File.Exists(Path.Combine(downloads, "night.agd")) && new FileInfo(Path.Combine(downloads, "night.agd")).Length == bytes.Length);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(downloads, "night.agd")));

            // "Replace it?" Yes: the new night.agd takes the old one's place.
            model.UploadOverwite += record => true;
            File.WriteAllBytes(local, bytes.Take(1000).ToArray());
            model.OnAddRecordsToQueueFromUI(new List<IVaultRecord> { new SimpleVaultFile(new FileInfo(local)) });
            // The replacement also leaves the queue, making two records in total, and the listed
            // size becomes 1000.
            Units.WaitFor(() => { lock (unqueued) return unqueued.Count == 2; });
            Assert.Equal(1000, Listed("night.agd").Size);

            // A file above a part (8 MB) goes up in parts, whose folder the store keeps; one queued behind it is cancelled.
            string big = Path.Combine(root, "big.bin"), small = Path.Combine(root, "small.bin");
            // 9 MiB is above the 8 MB part size.
            var data = new byte[9 << 20];
            new Random(1).NextBytes(data);
            File.WriteAllBytes(big, data);
            File.WriteAllBytes(small, new byte[10]);
            var later = new SimpleVaultFile(new FileInfo(small));
            model.OnAddRecordsToQueueFromUI(new List<IVaultRecord> { new SimpleVaultFile(new FileInfo(big)), later });
            // The small file is cancelled while still queued behind the large one, so it is never
            // uploaded.
            Assert.True(model.OnCancelFileInQueueFromUI(later).Success);
            // Both records leave the queue, making four in total.
            Units.WaitFor(() => { lock (unqueued) return unqueued.Count == 4; });
            Assert.Equal("Cancelled", later.Status);
            // The store keeps its parts folder after the multipart upload.
            Assert.True(Directory.Exists(Path.Combine(root, "server", "store", "parts")));
            Assert.NotNull(Listed("big.bin"));
            Assert.Null(Listed("small.bin"));

            Assert.True(model.OnRenameRecordRequested(Listed("night.agd"), "night1.agd").Success);
            Assert.NotNull(Listed("night1.agd"));
            int updates = 0;
            // Counts the model updates raised from here on.
            model.ModelUpdated += () => updates++;
            // Before the delete the folder holds night1.agd and big.bin, so the plan's file count
            // drops to 1.
            Assert.True(model.OnRemoveRecordInVaultFromUI(Listed("night1.agd")).Success);
            // The tab is told of the plan after a delete.
            Assert.True(updates > 0 && model.VaultPlanTotalFiles == 1);
            // Re-entering the current folder lists it afresh, which shows the deleted record is
            // gone.
            Assert.True(model.OnChangeFolderRequested(model.CurrentFolder).Success);
            Assert.Null(Listed("night1.agd"));
        }
    }
}
