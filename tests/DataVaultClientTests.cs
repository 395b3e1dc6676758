/*
 * Runs the DataVault Client against an in-process VaultServer on fixed local addresses. It covers
 * setup, account figures, how server statuses map to exceptions, compressed and multipart uploads,
 * cancellation, and folder and file management. Each test starts the server, usually through
 * Serve, which also creates the group folder and sets up group1's vault; the test then drives the
 * client and checks listings and downloads. Upload sources are written under a per-test temp root,
 * and the server keeps its data under root/server. Every test reuses the same two addresses, so
 * Dispose stops the server and drops pooled HTTP connections before the next test starts its own
 * server.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using DataVaultClient;
using DataVaultClient.Model;
using DataVaultClient.Service;
using DataVaultServer;
using Xunit;

namespace Tests
{
    public class DataVaultClientTests : IDisposable
    {
        // The service's address is the one Tests.dll.config names; the store's is DataVaultClient's setting.
        const string Service = "http://127.0.0.1:8747/DataVaultService", Store = "http://127.0.0.1:8738/store/";
        /// <summary>
        /// A unique root per test; Dispose deletes it recursively, together with everything the
        /// server stored.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "vault-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Null until a test starts a server, which is why Dispose checks it first.
        /// </summary>
        VaultServer server;
        readonly Client client = new Client("group1");

        public DataVaultClientTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "groups", "group1"));
            Directory.CreateDirectory(Path.Combine(root, "files"));
        }

        /// <summary>
        /// The fourth argument is the vault's total space (1 GiB here) and the fifth is the largest
        /// accepted file (2 GiB by default). The group folder must exist under the server's groups,
        /// and the vault is already set up when the test body begins.
        /// </summary>
        void Serve(long maxFileSize = 1L << 31, string storeAddress = null)
        {
            server = new VaultServer(Path.Combine(root, "server"), Service, storeAddress ?? Store, 1L << 30, maxFileSize);
            Directory.CreateDirectory(Path.Combine(root, "server", "groups", "group1"));
            client.SetupVault();
        }

        public void Dispose()
        {
            if (server != null)
                server.Dispose();
            // The next test serves the same address anew: drop the connections kept to this server.
            foreach (string address in new[] { Service, Store })
                System.Net.ServicePointManager.FindServicePoint(new Uri(address)).CloseConnectionGroup(null);
            Directory.Delete(root, true);
        }

        string Write(string name, byte[] bytes)
        {
            string path = Path.Combine(root, "files", name);
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Seeded with the size, so a given size always gives the same bytes, and random bytes like
        /// these don't compress, unlike the repeated text.
        /// </summary>
        static byte[] Random(int size)
        {
            var bytes = new byte[size];
            new Random(size).NextBytes(bytes);
            return bytes;
        }

        /// <summary>
        /// Throws unless exactly one file of that name is listed. ListFiles with no folder spans
        /// every folder, as the folder test shows.
        /// </summary>
        S3File Listed(string name)
        {
            return client.ListFiles().Files.Single(f => f.FileName == name);
        }

        /// <summary>
        /// The copy is named by FileID, so two downloads in one test never overwrite each other.
        /// </summary>
        byte[] Download(S3File file)
        {
            string path = Path.Combine(root, "files", "download-" + file.FileID);
            client.DownloadFile(file, path, null);
            return File.ReadAllBytes(path);
        }

        [Fact]
        public void SetsUpTheVaultAndReportsItsAccount()
        {
            // Started without Serve, so the vault is not set up yet; it has 1000000 bytes of space
            // and a 5000-byte file limit.
            server = new VaultServer(Path.Combine(root, "server"), Service, Store, 1000000, 5000);
            Directory.CreateDirectory(Path.Combine(root, "server", "groups", "group1"));

            Assert.True(client.IsConnectedToInternet());
            Assert.False(client.IsVaultSetup());
            client.SetupVault();
            Assert.True(client.IsVaultSetup());
            // A group with no folder on the server has no vault.
            Assert.False(new Client("stranger").IsVaultSetup());

            client.UploadFile(new ClientUploadFileRequest { FilePath = Write("a.bin", Random(1000)) }, null, null);
            // The 1000 random bytes are stored as they are, so free space falls by exactly 1000.
            Assert.Equal(1000000 - 1000, client.FreeSpaceInVault());
            Assert.Equal(5000, client.MaxFileSize);
        }

        [Fact]
        public void ServerStatusesBecomeTheirExceptions()
        {
            // With a 100-byte limit, the 200-byte upload below is refused.
            Serve(maxFileSize: 100);
            Assert.Throws<UnauthorizedException>(() => new Client("stranger").GetAccountInfo());
            Assert.Throws<FileTooLargeException>(() => client.UploadFile(new ClientUploadFileRequest { FilePath = Write("big.bin", Random(200)) }, null, null));
            // Serve already set up the vault, so a second setup fails with the general exception.
            // Its message starts with the server's status name, and it is flagged for a bug
            // report.
            var generic = Assert.Throws<DataVaultException>(() => client.SetupVault());
            Assert.StartsWith("VaultAlreadyExists", generic.Message);
            Assert.True(generic.SubmitBug);

            client.CreateFolder(null, "A");
            var collision = Assert.Throws<VaultFolderNameCollisionException>(() => client.CreateFolder(null, "A"));
            Assert.True(collision.SubmitBug);
            // A client built without a group cannot list files.
            Assert.Throws<DataVaultException>(() => new Client().ListFiles());
        }

        [Fact]
        public void UploadsCompressedOrAsIsSkipsRepeatsAndDownloadsTheOriginal()
        {
            Serve();
            // A 17-byte line repeated 2000 times gives 34000 bytes that compress well.
            byte[] text = Encoding.ASCII.GetBytes(string.Concat(Enumerable.Repeat("counts,steps,lux\n", 2000)));
            byte[] noise = Random(50000);
            var textRequest = new ClientUploadFileRequest { FilePath = Write("text.csv", text) };
            long progress = 0;
            // The callback keeps the last reported position, which ends at the stored (compressed)
            // size rather than the original size.
            client.UploadFile(textRequest, null, (current, total, delta, message) => progress = current);
            client.UploadFile(new ClientUploadFileRequest { FilePath = Write("noise.bin", noise) }, null, null);
            // Uploading the same file again is skipped, so the listing still holds two files.
            client.UploadFile(textRequest, null, null);

            Assert.Equal(2, client.ListFiles().Files.Length);
            S3File stored = Listed("text.csv");
            Assert.True(stored.StoredFileSize < stored.OriginalFileSize);
            Assert.Equal(stored.StoredFileSize, progress);
            // The random bytes gain nothing from compression and are stored at their original
            // size.
            Assert.Equal(noise.Length, Listed("noise.bin").StoredFileSize);
            // FileExists matches on the file name alone, so a path in another folder still finds
            // text.csv.
            Assert.True(client.FileExists(@"C:\data\text.csv"));
            Assert.False(client.FileExists("other.csv"));

            // Downloads return the original bytes, decompressing where the stored copy was
            // compressed.
            Assert.Equal(text, Download(stored));
            Assert.Equal(noise, Download(Listed("noise.bin")));
        }

        [Fact]
        public void MultipartUploadWaitsForItsLastPart()
        {
            Serve();
            // 9 MiB + 100 bytes in 2 MiB parts gives five parts, the last of 1 MiB + 100 bytes.
            byte[] bytes = Random(9 * 1024 * 1024 + 100);
            client.UploadFileMultipart(new ClientUploadFileRequest { FilePath = Write("large.bin", bytes) }, null, 2 * 1024 * 1024, 1);

            Assert.Equal(bytes, Download(Listed("large.bin")));
            // Once the file is assembled, the parts folder is either gone or empty.
            Assert.False(Directory.Exists(Path.Combine(root, "server", "store", "parts")) &&
                Directory.EnumerateFileSystemEntries(Path.Combine(root, "server", "store", "parts")).Any());
        }

        [Fact]
        public void FailedPartIsReportedAndTheFileSentWhole()
        {
            // Parts go to the store address of the setting, where nothing serves them now.
            Serve(storeAddress: "http://127.0.0.1:8749/store/");
            // Bug reports go to the folder that BUG_REPORTS names. The variable is process-wide,
            // so the finally block clears it for later tests.
            string reports = Path.Combine(root, "reports");
            Environment.SetEnvironmentVariable("BUG_REPORTS", reports);
            byte[] bytes = Random(9 * 1024 * 1024);
            try
            {
                // 9 MiB in 4 MiB parts is three parts, and none of them can reach a store.
                client.UploadFileMultipart(new ClientUploadFileRequest { FilePath = Write("large.bin", bytes) }, null, 4 * 1024 * 1024, 2);
            }
            finally
            {
                Environment.SetEnvironmentVariable("BUG_REPORTS", null);
            }

            // There is exactly one report despite the failed parts, and the file still arrives
            // whole as a single upload.
            Assert.Contains("Multipart Upload Failed", File.ReadAllText(Directory.GetFiles(reports).Single()));
            Assert.Equal(bytes, Download(Listed("large.bin")));
        }

        [Fact]
        public void CancelledUploadStoresNothing()
        {
            Serve();
            // The first progress report of the 500000 random bytes cancels the request.
            var request = new ClientUploadFileRequest { FilePath = Write("noise.bin", Random(500000)) };
            client.UploadFile(request, null, (current, total, delta, message) => request.Cancelled = true);

            Assert.Empty(client.ListFiles().Files);
        }

        [Fact]
        public void FoldersAndFilesAreCreatedMovedRenamedAndDeleted()
        {
            Serve();
            // Captured before any change, so the change query from this time covers every folder
            // the test creates.
            DateTime start = DateTime.Now;
            client.CreateFolder(null, "Study");
            VaultFolder study = client.GetFolderStructure().Folders.Single();
            client.CreateFolder(study, "Week 1");
            client.CreateFolder(null, "Archive");
            VaultFolder[] folders = client.GetFolderStructure().Folders;
            VaultFolder week = folders.Single(f => f.Name == "Week 1"), archive = folders.Single(f => f.Name == "Archive");

            client.UploadFile(new ClientUploadFileRequest { FilePath = Write("s1.agd", Random(300)) }, week, null);
            client.UploadFile(new ClientUploadFileRequest { FilePath = Write("s2.agd", Random(400)) }, null, null);
            Assert.Equal(new[] { "s1.agd" }, client.ListFiles(folder: week).Files.Select(f => f.FileName));

            // Moving Study into its own child Week 1 would make a cycle, so the move is refused.
            Assert.Throws<InvalidVaultFolderMoveException>(() => client.MoveFolders(week, new[] { study }));
            client.MoveFolders(archive, new[] { study });
            Assert.Equal(archive.FolderID, client.GetFolderStructure().Folders.Single(f => f.Name == "Study").ParentID);

            S3File s2 = Listed("s2.agd");
            client.MoveFiles(week, new[] { s2 });
            // RenameFile and RenameFolder send the name set on the object passed in.
            s2.FileName = "subject2.agd";
            client.RenameFile(s2);
            study.Name = "Trial";
            client.RenameFolder(study);
            Assert.Equal(new[] { "s1.agd", "subject2.agd" }, client.ListFiles(folder: week).Files.Select(f => f.FileName).OrderBy(n => n));
            Assert.Contains(client.GetFolderStructure().Folders, f => f.Name == "Trial");

            DateTime beforeDeletes = DateTime.Now;
            client.RemoveFile(Listed("subject2.agd"));
            Assert.Equal(new[] { "s1.agd" }, client.ListFiles().Files.Select(f => f.FileName));
            // Deleting Archive also removes Study and Week 1 beneath it, and s1.agd inside Week 1,
            // so nothing is left.
            client.DeleteFolders(new[] { archive });
            Assert.Empty(client.ListFiles().Files);
            Assert.Empty(client.GetFolderStructure().Folders);

            // Changes since beforeDeletes are the two deleted files, both flagged Deleted, and the
            // three removed folders.
            ListFilesResponse changes = client.ListFiles(beforeDeletes, beforeDeletes);
            Assert.True(changes.Files.Length == 2 && changes.Files.All(f => f.Deleted));
            Assert.Equal(3, changes.Folders.Length);
            // From the start, each of the three folders appears once, however many times it
            // changed.
            Assert.Equal(3, client.ListFiles(start, start).Folders.Length);
        }
    }
}
