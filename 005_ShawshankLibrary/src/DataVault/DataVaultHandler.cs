/*
 * Serves the Data Vault tab's model requests against the vault client once the licence check
 * grants access. Open subscribes a handler to each model request, and each handler runs through
 * Answer, which makes vault calls one at a time on vaultLock and turns known failures into
 * ExceptionOccurred plus a failed response. The handler keeps its own snapshot of the vault's
 * folders and files, filled by Refresh, from which ChangeFolder derives the trail and records
 * before raising the model's notifications; most changes end with Reload so the result shows.
 * Enqueue queues uploads and a background worker runs them one at a time, sharing uploading and
 * replacing with Cancel under the queue lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using DataVaultClient;
using DataVaultClient.Model;
using DataVaultClient.Service;
using ShawshankLibrary.ActiLifeWebServicesV4;
using ShawshankLibrary.Models.DataVault;

namespace ShawshankLibrary.DataVault
{
    /// <summary>
    /// Joins the Data Vault tab's model to the vault client. The licence service's vault group
    /// decides whether a client is opened at all; every answer goes back through the model's
    /// notifications, on worker threads.
    /// </summary>
    public class DataVaultHandler
    {
        private readonly VaultInterfaceModel model;
        private Client client;
        /// <summary>
        /// The snapshot from the last Refresh; Parent, ChangeFolder and the tree listing all read
        /// it, so they see the vault as it was at that call.
        /// </summary>
        private List<VaultFolder> folders = new List<VaultFolder>();
        private List<S3File> files = new List<S3File>();
        /// <summary>
        /// Records waiting to upload, in order; queue, uploading and replacing are only read or
        /// written under lock(queue).
        /// </summary>
        private readonly List<IVaultRecord> queue = new List<IVaultRecord>();
        /// <summary>
        /// The request of each upload in progress, keyed by record, so Cancel can flag it.
        /// </summary>
        private readonly Dictionary<IVaultRecord, ClientUploadFileRequest> uploading = new Dictionary<IVaultRecord, ClientUploadFileRequest>();
        /// <summary>The vault file that an upload replaces ("Replace it?" Yes).</summary>
        private readonly Dictionary<IVaultRecord, S3File> replacing = new Dictionary<IVaultRecord, S3File>();
        /// <summary>
        /// The upload thread; a new one is started only when none is alive.
        /// </summary>
        private Thread worker;

        /// <summary>Mono's WCF client breaks under concurrent calls: the vault is asked one request at a time.</summary>
        private readonly object vaultLock = new object();

        /// <summary>Asks the licence service for the vault group on a worker thread; with access, opens the vault.</summary>
        public DataVaultHandler(VaultInterfaceModel model)
        {
            this.model = model;
            // The check runs on the thread pool, so the constructor returns before the licence
            // service answers.
            ThreadPool.QueueUserWorkItem(o => CheckMembership());
        }

        private void CheckMembership()
        {
            GetVaultGroupInfoResponse info = null;
            // ProtectionInterface.ClientLock is held for the licence call, so it never overlaps
            // other code that takes the same lock.
            lock (ProtectionInterface.ClientLock)
            {
                var licence = new ActiLifeWebServicesSoapClient();
                try
                {
                    info = licence.GetVaultGroupInfo(new GetVaultGroupInfoRequest(ProtectionInterface.ProductKey));
                    licence.Close();
                }
                catch (Exception e) when (e is CommunicationException || e is TimeoutException || e is InvalidOperationException)
                {
                    // On a communication, timeout or invalid-operation failure the client is
                    // aborted instead of closed and the error is logged; info stays null, which
                    // leads to no membership.
                    licence.Abort();
                    Shawshank.Operators.AddErrorToLogFile(e);
                }
            }
            // Access needs a response, VaultAccessEnabled and a non-empty group name; anything
            // else sets None and sends an update so the tab turns its buttons off.
            if (info != null && info.GetVaultGroupInfoResult == ActiLifeWebServicesV4.Response.VaultAccessEnabled && !string.IsNullOrEmpty(info.groupName))
                Open(info.groupName, VaultMembershipStatus.Paid);
            else
            {
                model.Membership = VaultMembershipStatus.None;
                model.OnModelUpdated();
            }
        }

        /// <summary>Opens the group's vault and answers the model's requests.</summary>
        public void Open(string group, VaultMembershipStatus membership)
        {
            client = new Client(group);
            model.Membership = membership;
            // The tree's folder list comes from the snapshot, without calling the vault.
            model.ListFoldersForTreeView += () => Answer(() => new VaultEventResponse<List<IVaultRecord>> { Success = true, Value = folders.Select(Record).ToList() });
            model.ChangeFolderRequested += f => Answer(() => ChangeFolder(f));
            // The parent is looked up in the snapshot; a request from the top (null) stays at the
            // top.
            model.NavigateUpFolderRequested += f => Answer(() => ChangeFolder(f == null ? null : Parent(f)));
            model.NewFolderRequested += name => Answer(() =>
            {
                // The folder is created inside the current folder; at the top, Folder returns
                // null.
                client.CreateFolder(Folder(model.CurrentFolder), name);
                return Reload();
            });
            model.RenameRecordRequested += (f, name) => Answer(() =>
            {
                // The new name is set on the record's own folder or file object, and that object
                // is sent to the vault.
                var record = (VaultRecord)f;
                if (record.IsFolder)
                {
                    record.GetFolder().Name = name;
                    client.RenameFolder(record.GetFolder());
                }
                else
                {
                    record.GetFile().FileName = name;
                    client.RenameFile(record.GetFile());
                }
                return Reload();
            });
            model.RemoveRecordInVaultFromUI += f => Answer(() =>
            {
                var record = (VaultRecord)f;
                if (record.IsFolder)
                    client.DeleteFolders(new[] { record.GetFolder() });
                else
                    client.RemoveFile(record.GetFile());
                // The folder is listed again: the list, the tree and the plan follow the delete.
                return Reload();
            });
            model.MoveRecords += (records, destination) => Answer(() =>
            {
                VaultFolder target = Folder(destination);
                // Files and folders are moved in separate calls, files first, and a kind with no
                // members is skipped.
                var moved = records.Cast<VaultRecord>().ToList();
                if (moved.Any(r => !r.IsFolder))
                    client.MoveFiles(target, moved.Where(r => !r.IsFolder).Select(r => r.GetFile()).ToArray());
                if (moved.Any(r => r.IsFolder))
                    client.MoveFolders(target, moved.Where(r => r.IsFolder).Select(r => r.GetFolder()).ToArray());
                return Reload();
            });
            model.DownloadRecordFromUI += (f, localPath) =>
            {
                // The download runs on its own background thread, so this request returns
                // successful at once and any failure arrives through ExceptionOccurred. It still
                // runs inside Answer, which holds vaultLock for the whole download, so other vault
                // requests wait until it ends.
                new Thread(() => Answer(() =>
                {
                    model.OperationProgressText = "Downloading " + f.Name;
                    client.DownloadFile(((VaultRecord)f).GetFile(), localPath, Progress);
                    model.OperationProgressText = "Downloaded " + f.Name;
                    model.OnModelUpdated();
                    return VaultEventResponse.Successful;
                })) { IsBackground = true }.Start();
                return VaultEventResponse.Successful;
            };
            model.AddRecordsToQueueFromUI += Enqueue;
            model.CancelFileInQueueFromUI += Cancel;
            // A membership's vault is set up the first time it is opened.
            Answer(() =>
            {
                // Opening ends by listing the vault's top.
                if (!client.IsVaultSetup())
                    client.SetupVault();
                return ChangeFolder(null);
            });
        }

        /// <summary>Runs a request; a failure is reported through ExceptionOccurred and answered as failed.</summary>
        private VaultEventResponse<List<IVaultRecord>> Answer(Func<VaultEventResponse<List<IVaultRecord>>> request)
        {
            // Only the listed exception types are caught; others reach the caller. A
            // non-DataVaultException always asks for a bug report, and a DataVaultException asks
            // only when SubmitBug is set.
            try
            {
                lock (vaultLock)
                    return ProtectionInterface.WithoutContext(request);
            }
            catch (Exception e) when (e is DataVaultException || e is CommunicationException || e is TimeoutException || e is IOException || e is UnauthorizedAccessException || e is System.Net.WebException)
            {
                model.OnExceptionOccurred(e, !(e is DataVaultException) || ((DataVaultException)e).SubmitBug);
                return new VaultEventResponse<List<IVaultRecord>> { Success = false, Exception = e };
            }
        }

        private VaultEventResponse Answer(Func<VaultEventResponse> request)
        {
            return Answer(() =>
            {
                // Wraps a plain response so non-generic requests share the same lock and error
                // handling; Value is left unset.
                VaultEventResponse response = request();
                return new VaultEventResponse<List<IVaultRecord>> { Success = response.Success, Message = response.Message, Exception = response.Exception };
            });
        }

        private static IVaultRecord Record(VaultFolder folder)
        {
            return new VaultRecord(folder);
        }

        private static VaultFolder Folder(IVaultRecord record)
        {
            // Null stands for the vault's top, both as a record and as a folder.
            return record == null ? null : ((VaultRecord)record).GetFolder();
        }

        private IVaultRecord Parent(IVaultRecord folder)
        {
            // Finds the folder whose FolderID equals the record's ParentID; a null ParentID
            // matches none, which gives null, the top.
            VaultFolder parent = folders.FirstOrDefault(f => f.FolderID == folder.ParentID);
            return parent == null ? null : Record(parent);
        }

        /// <summary>The vault's folders and files, and the plan's space and file count.</summary>
        private void Refresh()
        {
            ListFilesResponse list = client.ListFiles();
            // A missing Folders or Files array counts as empty.
            folders = (list.Folders ?? new VaultFolder[0]).ToList();
            files = (list.Files ?? new S3File[0]).ToList();
            AccountInfo account = client.GetAccountInfo().AccountInfo;
            model.VaultPlanTotalFiles = files.Count;
            // Bytes are divided by 2^30, so 1610612736 bytes becomes 1.50 GB.
            model.VaultPlanTotalGB = account.SpaceUsedBytes / (double)(1L << 30);
            model.VaultPlanAllowedGB = account.SizeLimitBytes / (double)(1L << 30);
        }

        /// <summary>Lists the folder (null: the vault's top) again: FolderChanged with its trail, then its records.</summary>
        private VaultEventResponse ChangeFolder(IVaultRecord folder)
        {
            // Refresh runs first, so the trail and the records come from the vault's state at this
            // call.
            Refresh();
            model.CurrentFolder = folder;
            var trail = new List<IVaultRecord>();
            // Walking up and inserting at the front gives the trail top-down: for B inside A it is
            // [A, B], and at the top it is empty.
            for (IVaultRecord f = folder; f != null; f = Parent(f))
                trail.Insert(0, f);
            int? id = folder == null ? (int?)null : folder.UniqueID;
            // At the top this takes folders with no ParentID and files whose FolderID matches no
            // known folder; elsewhere it takes the children whose ParentID, or files whose
            // FolderID, equals the folder's id.
            var records = folders.Where(f => f.ParentID == id).Select(Record)
                .Concat(files.Where(f => id == null ? folders.All(d => d.FolderID != f.FolderID) : f.FolderID == id).Select(f => (IVaultRecord)new VaultRecord(f))).ToList();
            model.NavigateUpButtonEnabled = folder != null;
            model.NewFolderButtonEnabled = true;
            // The order matters: FolderChanged clears the tab's list before RecordsAddedToVault
            // fills it.
            model.OnFolderChanged(folder, trail);
            model.OnRecordsAddedToVault(records);
            model.OnModelUpdated();
            return VaultEventResponse.Successful;
        }

        private VaultEventResponse Reload()
        {
            IVaultRecord current = model.CurrentFolder;
            // The current folder is kept only if the snapshot held at this call still contains it;
            // otherwise the listing falls back to the top.
            return ChangeFolder(current == null ? null : folders.Any(f => f.FolderID == current.UniqueID) ? current : null);
        }

        private void Progress(long current, long total, long delta, string message)
        {
            // Whole percent, rounded down: 512 of 2048 bytes gives 25, and a zero total gives 0.
            model.OperationProgress = total > 0 ? (int)(100 * current / total) : 0;
            model.OnModelUpdated();
        }

        /// <summary>Queues local files for upload into the current folder, asking before replacing a file of the same name.</summary>
        private VaultEventResponse Enqueue(List<IVaultRecord> records)
        {
            VaultFolder folder = Folder(model.CurrentFolder);
            var added = new List<IVaultRecord>();
            foreach (IVaultRecord record in records)
            {
                bool exists;
                try
                {
                    // The check is by file name alone, in the destination folder.
                    exists = ProtectionInterface.WithoutContext(() => client.FileExists(Path.GetFileName(record.Name), folder));
                }
                catch (DataVaultException e)
                {
                    // A failed check is reported and only this record is skipped.
                    model.OnExceptionOccurred(e, e.SubmitBug);
                    continue;
                }
                // OnUploadOverwrite waits for the user's answer, and No skips the file.
                if (exists && !model.OnUploadOverwrite(record))
                    continue;
                // Remembers the existing vault file so it can be removed after the upload; at the
                // top it is matched with FolderID 0, and a file missing from the snapshot gives
                // null.
                if (exists)
                    lock (queue)
                        replacing[record] = files.FirstOrDefault(f => f.FolderID == (folder == null ? 0 : folder.FolderID) && f.FileName == Path.GetFileName(record.Name));
                // The destination is fixed now, in Tag, so changing folder later does not move a
                // pending upload.
                record.Tag = folder;
                record.Status = "Queued";
                added.Add(record);
            }
            lock (queue)
            {
                queue.AddRange(added);
                // Starting under the same lock as the append means a new worker is only created
                // when none is alive.
                if (worker == null || !worker.IsAlive)
                    (worker = new Thread(Upload) { IsBackground = true }).Start();
            }
            // Only accepted records are announced, and the list may be empty.
            model.OnRecordsAddedToQueue(added);
            return VaultEventResponse.Successful;
        }

        /// <summary>Cancels a queued upload, or the running one.</summary>
        private VaultEventResponse Cancel(IVaultRecord record)
        {
            record.Cancelled = true;
            lock (queue)
            {
                ClientUploadFileRequest running;
                // A running upload is only flagged; the worker later sets its status and skips its
                // own removal notice, so the tab hears of it once. A record that is neither
                // running nor queued, such as one already finished, gives Failed and no notice.
                if (uploading.TryGetValue(record, out running))
                    running.Cancelled = true;
                else if (!queue.Remove(record))
                    return VaultEventResponse.Failed;
                else
                {
                    record.Status = "Cancelled";
                    replacing.Remove(record);
                }
            }
            model.OnRecordsRemovedFromQueue(new List<IVaultRecord> { record });
            return VaultEventResponse.Successful;
        }

        private void Upload()
        {
            while (true)
            {
                IVaultRecord record;
                var request = new ClientUploadFileRequest();
                // Records are taken from the front under the lock, so uploads run in the order
                // they were queued, and an empty queue ends the thread.
                lock (queue)
                {
                    if (queue.Count == 0)
                        return;
                    record = queue[0];
                    queue.RemoveAt(0);
                    request.FilePath = record.Name;
                    uploading[record] = request;
                }
                record.Transferring = true;
                record.Status = "Uploading";
                model.OperationProgressText = "Uploading " + Path.GetFileName(record.Name);
                S3File replaced;
                // The replacing entry is read under the lock because Cancel may remove it.
                lock (queue)
                    replacing.TryGetValue(record, out replaced);
                VaultEventResponse done = Answer(() =>
                {
                    client.UploadFileMultipart(request, (VaultFolder)record.Tag, -1, -1, Progress);
                    // The replaced file goes once another of its name is in its folder (an identical one is kept as it was).
                    if (replaced != null && !request.Cancelled)
                    {
                        Refresh();
                        if (files.Any(f => f.FolderID == replaced.FolderID && f.FileName == replaced.FileName && f.FileID != replaced.FileID))
                            client.RemoveFile(replaced);
                    }
                    return VaultEventResponse.Successful;
                });
                lock (queue)
                {
                    // Both entries are cleared even after a failure, so Cancel no longer finds the
                    // record.
                    uploading.Remove(record);
                    replacing.Remove(record);
                }
                record.Transferring = false;
                // A cancel outranks the outcome, so a flagged upload reads "Cancelled" whether or
                // not the call succeeded.
                record.Status = request.Cancelled ? "Cancelled" : done.Success ? "Uploaded" : "Failed";
                // The current folder is listed again so the new file and the plan figures show.
                Answer(() => Reload());
                // A cancelled record was already announced by Cancel.
                if (!request.Cancelled)
                    model.OnRecordsRemovedFromQueue(new List<IVaultRecord> { record });
            }
        }
    }
}
