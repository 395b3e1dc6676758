/*
 * Defines the request and reply shapes sent to and from the vault service. The data contract
 * serializer writes them under one XML namespace so that they match the service's types by name.
 * Every request derives from Request and so also carries GroupIdentifier, and every reply derives
 * from Response and so also carries Status and Message. Ids link the types: StartMultipartResponse
 * returns the FileID and UploadID that CompleteMultipartRequest sends back, and the DownloadID
 * from DownloadFileResponse is the one CompleteDownloadRequest carries.
 */
namespace DataVaultClient.Service {
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    // The vault service's data contracts, with the members that Client and the vault tab's models use.

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class Request {
        /// <summary>
        /// Declared on the base class, so every request type below serializes it as well. Base
        /// members are written before the derived class's own members.
        /// </summary>
        [DataMember] public string GroupIdentifier { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class Response {
        /// <summary>
        /// Every reply type inherits Status and Message, so both are present on a reply whatever
        /// its derived members hold.
        /// </summary>
        [DataMember] public RequestStatus Status { get; set; }
        [DataMember] public string Message { get; set; }
    }

    /// <summary>
    /// No DataMember here or below sets a Name or an Order. Members therefore go on the wire under
    /// their exact property names, in alphabetical order, so renaming a property changes the
    /// element the service reads.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class S3File {
        [DataMember] public int FileID { get; set; }
        [DataMember] public int FolderID { get; set; }
        [DataMember] public string FileName { get; set; }
        [DataMember] public string Computer { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public bool Automated { get; set; }
        /// <summary>
        /// Spelled StoredMd5Hash here but StoredMd5hash in the upload requests. Each spelling is
        /// the wire name for its own type and must stay as written.
        /// </summary>
        [DataMember] public string StoredMd5Hash { get; set; }
        /// <summary>
        /// These are long, so they hold values above int's limit of 2,147,483,647, for example
        /// 3,221,225,472.
        /// </summary>
        [DataMember] public long OriginalFileSize { get; set; }
        [DataMember] public long StoredFileSize { get; set; }
        /// <summary>
        /// Serialized together with its DateTimeKind, so a local time and a UTC time for the same
        /// instant travel as different text.
        /// </summary>
        [DataMember] public DateTime UploadStartTime { get; set; }
        [DataMember] public bool Deleted { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class VaultFolder {
        [DataMember] public int FolderID { get; set; }
        /// <summary>
        /// Nullable, so a folder can be sent with no parent id. A null is written as a nil element
        /// rather than left out, because EmitDefaultValue is not turned off.
        /// </summary>
        [DataMember] public int? ParentID { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Computer { get; set; }
        [DataMember] public string User { get; set; }
        [DataMember] public DateTime DateCreated { get; set; }
        [DataMember] public bool Deleted { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class AccountInfo {
        [DataMember] public bool Enabled { get; set; }
        [DataMember] public long SizeLimitBytes { get; set; }
        [DataMember] public long SpaceUsedBytes { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class StartUploadRequest : Request {
        /// <summary>
        /// The single-request upload gives its ObjectKey at the start. The multipart start request
        /// has no such member; the key travels later with each AuthorizePartRequest and with
        /// CompleteMultipartRequest.
        /// </summary>
        [DataMember] public string ObjectKey { get; set; }
        [DataMember] public string Filename { get; set; }
        /// <summary>
        /// The whole VaultFolder is serialized with every one of its members, not just its
        /// FolderID.
        /// </summary>
        [DataMember] public VaultFolder Folder { get; set; }
        [DataMember] public string ClientFullPath { get; set; }
        [DataMember] public string Client { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Computer { get; set; }
        [DataMember] public long OriginalFileSize { get; set; }
        [DataMember] public long StoredFileSize { get; set; }
        [DataMember] public string OriginalMd5hash { get; set; }
        [DataMember] public string StoredMd5hash { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class StartUploadResponse : Response {
        [DataMember] public int FileID { get; set; }
        /// <summary>
        /// The FileID that comes with PresignedURL is the one CompletePresignedRequest later sends
        /// back together with Storedmd5.
        /// </summary>
        [DataMember] public string PresignedURL { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class StartMultipartRequest : Request {
        [DataMember] public string Filename { get; set; }
        [DataMember] public VaultFolder Folder { get; set; }
        [DataMember] public string ClientFullPath { get; set; }
        [DataMember] public string Client { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Computer { get; set; }
        [DataMember] public long OriginalFileSize { get; set; }
        [DataMember] public long StoredFileSize { get; set; }
        /// <summary>
        /// An int, unlike the long file sizes, so its largest value is 2,147,483,647.
        /// </summary>
        [DataMember] public int PartSize { get; set; }
        [DataMember] public string OriginalMd5hash { get; set; }
        [DataMember] public string StoredMd5hash { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class StartMultipartResponse : Response {
        [DataMember] public int FileID { get; set; }
        /// <summary>
        /// UploadID is a string while FileID is an int. CompleteMultipartRequest sends both back,
        /// with its member spelled UploadId.
        /// </summary>
        [DataMember] public string UploadID { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class AuthorizePartRequest : Request {
        [DataMember] public string ObjectKey { get; set; }
        /// <summary>
        /// Spelled FileId here but FileID in the start replies. The wire names differ by case, so
        /// each type must keep its own spelling.
        /// </summary>
        [DataMember] public int FileId { get; set; }
        [DataMember] public int PartNumber { get; set; }
        [DataMember] public string MD5 { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class AuthorizePartResponse : Response {
        /// <summary>
        /// These members are lower-case on the wire. If a property is renamed, the element the
        /// service sends no longer matches it, and the property is left at its default of null
        /// instead of causing an error.
        /// </summary>
        [DataMember] public string bucketname { get; set; }
        [DataMember] public string uploadid { get; set; }
        [DataMember] public string partdate { get; set; }
        [DataMember] public string authorization { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class CompletePartRequest : Request {
        [DataMember] public int FileId { get; set; }
        [DataMember] public int PartNumber { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class CompleteMultipartRequest : Request {
        [DataMember] public string ObjectKey { get; set; }
        [DataMember] public int FileID { get; set; }
        [DataMember] public string UploadId { get; set; }
        /// <summary>
        /// Serialized as a list of key and value pairs keyed by int. A dictionary cannot hold two
        /// entries for one key, so each key appears once, and a null dictionary is sent as a nil
        /// element.
        /// </summary>
        [DataMember] public Dictionary<int, string> PartsAndEtags { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class CompletePresignedRequest : Request {
        [DataMember] public int FileID { get; set; }
        [DataMember] public string Storedmd5 { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class ListFilesRequest : Request {
        /// <summary>
        /// Both timestamps are nullable. A null is sent as a nil element, which is distinct from
        /// any real date.
        /// </summary>
        [DataMember] public DateTime? LastFileUpdated { get; set; }
        [DataMember] public DateTime? LastFolderUpdated { get; set; }
        [DataMember] public VaultFolder Folder { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class ListFilesResponse : Response {
        /// <summary>
        /// An array is null when the service writes nil or leaves the element out, and empty when
        /// it writes an empty list, so callers must handle both cases.
        /// </summary>
        [DataMember] public S3File[] Files { get; set; }
        [DataMember] public VaultFolder[] Folders { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class DeleteFileRequest : Request {
        [DataMember] public S3File[] Files { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class DownloadFileRequest : Request {
        [DataMember] public S3File File { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class DownloadFileResponse : Response {
        [DataMember] public int DownloadID { get; set; }
        [DataMember] public string PresignedURL { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class CompleteDownloadRequest : Request {
        [DataMember] public int DownloadID { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class GetAccountInfoResponse : Response {
        [DataMember] public AccountInfo AccountInfo { get; set; }
        /// <summary>
        /// Sent next to AccountInfo rather than inside it, so this value is still there if
        /// AccountInfo comes back null.
        /// </summary>
        [DataMember] public long MaxFileSizeInBytes { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class SetupVaultRequest : Request {
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Computer { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class IsVaultSetupResponse : Response {
        [DataMember] public bool IsSetup { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class FileExistsRequest : Request {
        [DataMember] public string Filename { get; set; }
        [DataMember] public VaultFolder Folder { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class FileExistsResponse : Response {
        [DataMember] public bool FileExists { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class CreateFolderRequest : Request {
        [DataMember] public string Name { get; set; }
        [DataMember] public VaultFolder Parent { get; set; }
        [DataMember] public string UserName { get; set; }
        [DataMember] public string Computer { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class MoveFileRequest : Request {
        [DataMember] public VaultFolder NewFolder { get; set; }
        [DataMember] public S3File[] Files { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class MoveFolderRequest : Request {
        [DataMember] public VaultFolder NewParent { get; set; }
        [DataMember] public VaultFolder[] Folders { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class RenameFolderRequest : Request {
        /// <summary>
        /// There is no separate name member, so a new name can only travel inside the folder's own
        /// Name.
        /// </summary>
        [DataMember] public VaultFolder Folder { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class RenameFileRequest : Request {
        /// <summary>
        /// Likewise, a renamed file's new name travels only in the FileName of the S3File sent
        /// here.
        /// </summary>
        [DataMember] public S3File File { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class DeleteFolderRequest : Request {
        [DataMember] public VaultFolder[] Folders { get; set; }
    }

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class GetFolderStructureResponse : Response {
        [DataMember] public VaultFolder[] Folders { get; set; }
    }

    /// <summary>
    /// Has no members of its own, so on the wire it carries only the GroupIdentifier inherited from
    /// Request.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class GetFolderPropertiesRequest : Request {
    }

    /// <summary>
    /// Likewise, it carries only the inherited Status and Message.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/DataVault.Model")]
    public class GetFolderPropertiesResponse : Response {
    }
}
