// Stand-in for the vault's servers (the maker's vault web service): IDataVaultService over
// basicHttpBinding on this machine. A group is known when <root>/groups/<group> exists; its files and
// folders are kept there in vault.xml once the vault is set up. Presigned URLs point at the object
// store stand-in (ObjectStore.cs) served beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using DataVaultClient.Service;

namespace DataVaultServer
{
    [DataContract]
    public class Vault
    {
        [DataMember] public List<S3File> Files = new List<S3File>();
        [DataMember] public List<VaultFolder> Folders = new List<VaultFolder>();
        // When each file and folder (by id) last changed, for ListFiles' dates.
        [DataMember] public Dictionary<int, DateTime> Updated = new Dictionary<int, DateTime>();
        [DataMember] public int NextId = 1;
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class VaultService : IDataVaultService
    {
        class Upload
        {
            public string Group, ObjectKey, UploadId;
            public S3File File;
        }

        readonly string root, storeUrl;
        readonly long sizeLimit, maxFileSize;
        readonly Dictionary<int, Upload> uploads = new Dictionary<int, Upload>();
        readonly Dictionary<int, int> downloads = new Dictionary<int, int>();
        readonly object gate = new object();
        int nextDownload = 1;

        public VaultService(string root, string storeUrl, long sizeLimit, long maxFileSize)
        {
            this.root = root;
            this.storeUrl = storeUrl;
            this.sizeLimit = sizeLimit;
            this.maxFileSize = maxFileSize;
        }

        string GroupFolder(Request request)
        {
            return Path.Combine(root, "groups", request.GroupIdentifier ?? "");
        }

        static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Vault));

        static T Status<T>(RequestStatus status, string message) where T : Response, new()
        {
            return new T { Status = status, Message = message };
        }

        /// <summary>Runs an operation on the group's vault and keeps its changes when it succeeds.</summary>
        T Call<T>(Request request, Func<Vault, T> operation) where T : Response, new()
        {
            lock (gate)
            {
                string state = Path.Combine(GroupFolder(request), "vault.xml");
                if (string.IsNullOrEmpty(request.GroupIdentifier) || !Directory.Exists(GroupFolder(request)))
                    return Status<T>(RequestStatus.NotAuthorized, "The group has no vault access.");
                if (!File.Exists(state))
                    return Status<T>(RequestStatus.VaultNotSetup, "The vault is not set up.");
                Vault vault;
                using (var file = File.OpenRead(state))
                    vault = (Vault)serializer.ReadObject(file);
                T result = operation(vault);
                if (result.Status == RequestStatus.Success)
                    using (var file = File.Create(state))
                        serializer.WriteObject(file, vault);
                return result;
            }
        }

        public string ObjectPath(string key)
        {
            return Path.Combine(root, "store", "objects", key);
        }

        public string PartPath(string uploadId, int part)
        {
            return Path.Combine(root, "store", "parts", uploadId, part.ToString());
        }

        static IEnumerable<S3File> Live(Vault vault)
        {
            return vault.Files.Where(f => !f.Deleted);
        }

        static VaultFolder FindFolder(Vault vault, VaultFolder folder)
        {
            return folder == null ? null : vault.Folders.FirstOrDefault(f => f.FolderID == folder.FolderID && !f.Deleted);
        }

        static S3File FindFile(Vault vault, S3File file)
        {
            return file == null ? null : Live(vault).FirstOrDefault(f => f.FileID == file.FileID);
        }

        static void Touch(Vault vault, int id)
        {
            vault.Updated[id] = DateTime.Now;
        }

        static bool NameTaken(Vault vault, int? parentId, string name, int exceptId)
        {
            return vault.Folders.Any(f => !f.Deleted && f.ParentID == parentId && f.FolderID != exceptId && f.Name == name);
        }

        static bool FileNameTaken(Vault vault, int folderId, string name, int exceptId)
        {
            return Live(vault).Any(f => f.FolderID == folderId && f.FileID != exceptId && f.FileName == name);
        }

        /// <summary>Checks a new upload and records it until it completes; a file already stored answers FileExists.</summary>
        T BeginUpload<T>(Vault vault, Request request, string name, VaultFolder folder, long originalSize, long storedSize,
            string md5, string user, string computer, string objectKey, Func<Upload, T> answer) where T : Response, new()
        {
            int folderId = folder == null ? 0 : folder.FolderID;
            S3File stored = Live(vault).FirstOrDefault(f => f.FolderID == folderId && f.FileName == name && f.StoredMd5Hash == md5);
            if (stored != null)
                return answer(new Upload { File = stored }).With(RequestStatus.FileExists, "The file is already in the vault.");
            if (folder != null && FindFolder(vault, folder) == null)
                return Status<T>(RequestStatus.FolderDoesNotExist, "The folder does not exist.");
            if (originalSize > maxFileSize)
                return Status<T>(RequestStatus.FileTooLarge, "The file is larger than the vault accepts.");
            if (Live(vault).Sum(f => f.StoredFileSize) + storedSize > sizeLimit)
                return Status<T>(RequestStatus.OutOfSpace, "The vault is full.");
            var upload = new Upload
            {
                Group = request.GroupIdentifier,
                ObjectKey = objectKey,
                UploadId = Guid.NewGuid().ToString("N"),
                File = new S3File
                {
                    FileID = vault.NextId++, FolderID = folderId, FileName = name, UserName = user, Computer = computer,
                    StoredMd5Hash = md5, OriginalFileSize = originalSize, StoredFileSize = storedSize, UploadStartTime = DateTime.Now
                }
            };
            uploads[upload.File.FileID] = upload;
            return answer(upload);
        }

        /// <summary>Stores the uploaded object's file when the object is there with the expected MD5.</summary>
        Response EndUpload(Vault vault, int fileId, string md5)
        {
            Upload upload;
            if (!uploads.TryGetValue(fileId, out upload) || !File.Exists(ObjectPath(upload.ObjectKey)))
                return Status<Response>(RequestStatus.CompleteUploadFailed, "No such upload.");
            uploads.Remove(fileId);
            string stored = ObjectStore.Md5(File.ReadAllBytes(ObjectPath(upload.ObjectKey)));
            if (stored != upload.File.StoredMd5Hash || (md5 != null && md5.Trim('"') != stored))
                return Status<Response>(RequestStatus.FileCorrupt, "The stored object does not match its MD5.");
            vault.Files.Add(upload.File);
            Touch(vault, fileId);
            return new Response();
        }

        public StartUploadResponse StartUpload(StartUploadRequest r)
        {
            return Call(r, v => BeginUpload(v, r, r.Filename, r.Folder, r.OriginalFileSize, r.StoredFileSize, r.StoredMd5hash,
                r.UserName, r.Computer, r.ObjectKey,
                u => new StartUploadResponse { FileID = u.File.FileID, PresignedURL = storeUrl + "vault/" + r.ObjectKey }));
        }

        public Response CompleteUpload(CompletePresignedRequest r)
        {
            return Call(r, v => EndUpload(v, r.FileID, r.Storedmd5));
        }

        public StartMultipartResponse StartMultipartUpload(StartMultipartRequest r)
        {
            return Call(r, v => BeginUpload(v, r, r.Filename, r.Folder, r.OriginalFileSize, r.StoredFileSize, r.StoredMd5hash,
                r.UserName, r.Computer, r.GroupIdentifier + "/" + r.StoredMd5hash,
                u => new StartMultipartResponse { FileID = u.File.FileID, UploadID = u.UploadId }));
        }

        public AuthorizePartResponse AuthorizePart(AuthorizePartRequest r)
        {
            return Call(r, v =>
            {
                Upload upload;
                if (!uploads.TryGetValue(r.FileId, out upload) || upload.ObjectKey != r.ObjectKey)
                    return Status<AuthorizePartResponse>(RequestStatus.CreatePartInsertFailed, "No such upload.");
                return new AuthorizePartResponse
                {
                    bucketname = "vault", uploadid = upload.UploadId, partdate = DateTime.UtcNow.ToString("r"),
                    authorization = "VAULT " + upload.UploadId + ":" + r.PartNumber
                };
            });
        }

        public Response CompletePart(CompletePartRequest r)
        {
            return Call(r, v =>
            {
                Upload upload;
                if (!uploads.TryGetValue(r.FileId, out upload) || !File.Exists(PartPath(upload.UploadId, r.PartNumber)))
                    return Status<Response>(RequestStatus.CompletePartUpdateFailed, "The part was not received.");
                return new Response();
            });
        }

        public Response CompleteMultipartUpload(CompleteMultipartRequest r)
        {
            return Call(r, v =>
            {
                Upload upload;
                if (!uploads.TryGetValue(r.FileID, out upload) || upload.UploadId != r.UploadId || upload.ObjectKey != r.ObjectKey)
                    return Status<Response>(RequestStatus.CompleteUploadFailed, "No such upload.");
                Directory.CreateDirectory(Path.GetDirectoryName(ObjectPath(r.ObjectKey)));
                using (var joined = File.Create(ObjectPath(r.ObjectKey)))
                    foreach (var part in r.PartsAndEtags.OrderBy(p => p.Key))
                    {
                        string path = PartPath(r.UploadId, part.Key);
                        byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : null;
                        if (bytes == null || ObjectStore.Md5(bytes) != part.Value.Trim('"'))
                            return Status<Response>(RequestStatus.CompleteUploadFailed, "Part " + part.Key + " does not match its ETag.");
                        joined.Write(bytes, 0, bytes.Length);
                    }
                Directory.Delete(Path.GetDirectoryName(PartPath(r.UploadId, 1)), true);
                return EndUpload(v, r.FileID, null);
            });
        }

        public ListFilesResponse ListFiles(ListFilesRequest r)
        {
            return Call(r, v =>
            {
                Func<int, DateTime?, bool> changed = (id, since) => since == null || (v.Updated.ContainsKey(id) && v.Updated[id] > since);
                return new ListFilesResponse
                {
                    Files = v.Files.Where(f => (r.Folder == null || f.FolderID == r.Folder.FolderID)
                        && (r.LastFileUpdated != null || !f.Deleted) && changed(f.FileID, r.LastFileUpdated)).ToArray(),
                    Folders = v.Folders.Where(f => (r.Folder == null || f.ParentID == r.Folder.FolderID)
                        && (r.LastFolderUpdated != null || !f.Deleted) && changed(f.FolderID, r.LastFolderUpdated)).ToArray()
                };
            });
        }

        public Response DeleteFiles(DeleteFileRequest r)
        {
            return Call(r, v =>
            {
                S3File[] files = r.Files.Select(f => FindFile(v, f)).ToArray();
                if (files.Any(f => f == null))
                    return Status<Response>(RequestStatus.RemoveFileFailed, "The file is not in the vault.");
                foreach (S3File file in files)
                {
                    file.Deleted = true;
                    Touch(v, file.FileID);
                }
                return new Response();
            });
        }

        public DownloadFileResponse StartDownloadFile(DownloadFileRequest r)
        {
            return Call(r, v =>
            {
                S3File file = FindFile(v, r.File);
                if (file == null)
                    return Status<DownloadFileResponse>(RequestStatus.FileDeleted, "The file is not in the vault.");
                downloads[nextDownload] = file.FileID;
                return new DownloadFileResponse
                {
                    DownloadID = nextDownload++,
                    PresignedURL = storeUrl + "vault/" + r.GroupIdentifier + "/" + file.StoredMd5Hash
                };
            });
        }

        public Response CompleteDownload(CompleteDownloadRequest r)
        {
            return Call(r, v => downloads.Remove(r.DownloadID) ? new Response()
                : Status<Response>(RequestStatus.CompleteDownloadFailed, "No such download."));
        }

        public GetAccountInfoResponse GetAccountInfo(Request r)
        {
            return Call(r, v => new GetAccountInfoResponse
            {
                MaxFileSizeInBytes = maxFileSize,
                AccountInfo = new AccountInfo { Enabled = true, SizeLimitBytes = sizeLimit, SpaceUsedBytes = Live(v).Sum(f => f.StoredFileSize) }
            });
        }

        public Response SetupVault(SetupVaultRequest r)
        {
            lock (gate)
            {
                string state = Path.Combine(GroupFolder(r), "vault.xml");
                if (string.IsNullOrEmpty(r.GroupIdentifier) || !Directory.Exists(GroupFolder(r)))
                    return Status<Response>(RequestStatus.NotAuthorized, "The group has no vault access.");
                if (File.Exists(state))
                    return Status<Response>(RequestStatus.VaultAlreadyExists, "The vault is already set up.");
                using (var file = File.Create(state))
                    serializer.WriteObject(file, new Vault());
                return new Response();
            }
        }

        public IsVaultSetupResponse IsVaultSetup(Request r)
        {
            IsVaultSetupResponse answer = Call(r, v => new IsVaultSetupResponse { IsSetup = true });
            return answer.Status == RequestStatus.VaultNotSetup ? new IsVaultSetupResponse() : answer;
        }

        public FileExistsResponse FileExists(FileExistsRequest r)
        {
            string name = Path.GetFileName((r.Filename ?? "").Replace('\\', '/'));
            return Call(r, v => new FileExistsResponse { FileExists = FileNameTaken(v, r.Folder == null ? 0 : r.Folder.FolderID, name, 0) });
        }

        public Response CreateFolder(CreateFolderRequest r)
        {
            return Call(r, v =>
            {
                if (r.Parent != null && FindFolder(v, r.Parent) == null)
                    return Status<Response>(RequestStatus.FolderDoesNotExist, "The parent folder does not exist.");
                int? parentId = r.Parent == null ? (int?)null : r.Parent.FolderID;
                if (NameTaken(v, parentId, r.Name, 0))
                    return Status<Response>(RequestStatus.FolderNameCollision, "A folder of that name is already there.");
                var folder = new VaultFolder
                {
                    FolderID = v.NextId++, ParentID = parentId, Name = r.Name, User = r.UserName, Computer = r.Computer, DateCreated = DateTime.Now
                };
                v.Folders.Add(folder);
                Touch(v, folder.FolderID);
                return new Response();
            });
        }

        public Response DeleteFolders(DeleteFolderRequest r)
        {
            return Call(r, v =>
            {
                VaultFolder[] folders = r.Folders.Select(f => FindFolder(v, f)).ToArray();
                if (folders.Any(f => f == null))
                    return Status<Response>(RequestStatus.FolderDoesNotExist, "The folder does not exist.");
                var gone = new HashSet<int>(folders.Select(f => f.FolderID));
                for (int count = 0; count != gone.Count; )
                {
                    count = gone.Count;
                    foreach (VaultFolder child in v.Folders.Where(f => f.ParentID != null && gone.Contains(f.ParentID.Value)).ToList())
                        gone.Add(child.FolderID);
                }
                foreach (VaultFolder folder in v.Folders.Where(f => gone.Contains(f.FolderID) && !f.Deleted))
                {
                    folder.Deleted = true;
                    Touch(v, folder.FolderID);
                }
                foreach (S3File file in Live(v).Where(f => gone.Contains(f.FolderID)).ToList())
                {
                    file.Deleted = true;
                    Touch(v, file.FileID);
                }
                return new Response();
            });
        }

        public Response MoveFolders(MoveFolderRequest r)
        {
            return Call(r, v =>
            {
                VaultFolder target = FindFolder(v, r.NewParent);
                if (r.NewParent != null && target == null)
                    return Status<Response>(RequestStatus.FolderDoesNotExist, "The destination folder does not exist.");
                foreach (VaultFolder moved in r.Folders)
                {
                    VaultFolder folder = FindFolder(v, moved);
                    if (folder == null)
                        return Status<Response>(RequestStatus.FolderDoesNotExist, "The folder does not exist.");
                    for (VaultFolder up = target; up != null; up = up.ParentID == null ? null : v.Folders.First(f => f.FolderID == up.ParentID))
                        if (up.FolderID == folder.FolderID)
                            return Status<Response>(RequestStatus.InvalidFolderMove, "A folder cannot move into itself.");
                    int? parentId = target == null ? (int?)null : target.FolderID;
                    if (NameTaken(v, parentId, folder.Name, folder.FolderID))
                        return Status<Response>(RequestStatus.FolderNameCollision, "A folder of that name is already there.");
                    folder.ParentID = parentId;
                    Touch(v, folder.FolderID);
                }
                return new Response();
            });
        }

        public Response MoveFiles(MoveFileRequest r)
        {
            return Call(r, v =>
            {
                if (r.NewFolder != null && FindFolder(v, r.NewFolder) == null)
                    return Status<Response>(RequestStatus.FolderDoesNotExist, "The destination folder does not exist.");
                int folderId = r.NewFolder == null ? 0 : r.NewFolder.FolderID;
                foreach (S3File moved in r.Files)
                {
                    S3File file = FindFile(v, moved);
                    if (file == null)
                        return Status<Response>(RequestStatus.LogMoveFileFailed, "The file is not in the vault.");
                    if (FileNameTaken(v, folderId, file.FileName, file.FileID))
                        return Status<Response>(RequestStatus.FolderNameCollision, "A file of that name is already there.");
                    file.FolderID = folderId;
                    Touch(v, file.FileID);
                }
                return new Response();
            });
        }

        public Response RenameFolder(RenameFolderRequest r)
        {
            return Call(r, v =>
            {
                VaultFolder folder = FindFolder(v, r.Folder);
                if (folder == null)
                    return Status<Response>(RequestStatus.FolderDoesNotExist, "The folder does not exist.");
                if (NameTaken(v, folder.ParentID, r.Folder.Name, folder.FolderID))
                    return Status<Response>(RequestStatus.FolderNameCollision, "A folder of that name is already there.");
                folder.Name = r.Folder.Name;
                Touch(v, folder.FolderID);
                return new Response();
            });
        }

        public Response RenameFile(RenameFileRequest r)
        {
            return Call(r, v =>
            {
                S3File file = FindFile(v, r.File);
                if (file == null)
                    return Status<Response>(RequestStatus.RenameFileFailed, "The file is not in the vault.");
                if (FileNameTaken(v, file.FolderID, r.File.FileName, file.FileID))
                    return Status<Response>(RequestStatus.FolderNameCollision, "A file of that name is already there.");
                file.FileName = r.File.FileName;
                Touch(v, file.FileID);
                return new Response();
            });
        }

        public GetFolderStructureResponse GetFolderStructure(Request r)
        {
            return Call(r, v => new GetFolderStructureResponse { Folders = v.Folders.Where(f => !f.Deleted).ToArray() });
        }

        public GetFolderPropertiesResponse GetFolderProperties(GetFolderPropertiesRequest r)
        {
            return Call(r, v => new GetFolderPropertiesResponse());
        }
    }

    static class ResponseExtensions
    {
        public static T With<T>(this T response, RequestStatus status, string message) where T : Response
        {
            response.Status = status;
            response.Message = message;
            return response;
        }
    }
}
