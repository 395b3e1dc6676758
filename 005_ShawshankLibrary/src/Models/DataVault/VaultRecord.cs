/*
 * Presents either a stored S3 file or a vault folder as one record shape. The constructor you call
 * sets one of two fields, and IsFolder (true when the folder field is non-null) decides which
 * object each getter reads. Where a folder has no file data, the getters return an empty string,
 * zero or false. Status, Tag and the flag setters hold state that is kept on the record itself.
 */
using System;
using DataVaultClient.Service;
using ShawshankLibrary.DataVault;

namespace ShawshankLibrary.Models.DataVault
{
    public class VaultRecord : IVaultRecord, IVaultAncestry
    {
        /// <summary>
        /// Only the field matching the constructor used is set; the other stays null for the life
        /// of the record.
        /// </summary>
        private S3File _file;
        private VaultFolder _folder;
        private bool _cancelled;
        private bool _transferring;
        /// <summary>
        /// Starts as true until a caller changes it through IsServerSide.
        /// </summary>
        private bool _isServerSide = true;
        [NonSerialized] private object _tag;
        private string _status = "";

        /// <summary>
        /// A null file still leaves IsFolder false, so any getter that reads the file would then
        /// throw.
        /// </summary>
        public VaultRecord(S3File file)
        {
            _file = file;
        }

        public VaultRecord(VaultFolder folder)
        {
            _folder = folder;
        }

        public S3File GetFile()
        {
            return _file;
        }

        public VaultFolder GetFolder()
        {
            return _folder;
        }

        public string Name
        {
            get { return IsFolder ? _folder.Name: _file.FileName; }
            set { }
        }

        public string Computer
        {
            get { return IsFolder ? _folder.Computer : _file.Computer; }
            set { }
        }

        public string User
        {
            get { return IsFolder ? _folder.User : _file.UserName; }
        }

        public string UploadType
        {
            // Files map their Automated flag to "Automated" or "Manual"; folders get an empty
            // string, as Hash does.
            get { return IsFolder ? "" : (!_file.Automated ? "Manual" : "Automated"); }
        }

        public string Hash
        {
            get { return IsFolder ? "" : _file.StoredMd5Hash; }
        }

        public long Size
        {
            // Folders always report a size of 0.
            get { return IsFolder ? 0 : _file.OriginalFileSize; }
        }

        public DateTime DateCreated
        {
            get { return IsFolder ? _folder.DateCreated : _file.UploadStartTime; }
        }

        public bool IsFolder
        {
            get { return _folder != null; }
        }

        public bool IsServerSide
        {
            get { return _isServerSide; }
            set { _isServerSide = value; }
        }

        public bool Transferring
        {
            // The stored flag is kept for folders but always read back as false; Cancelled behaves
            // the same way.
            get { return IsFolder ? false : _transferring; }
            set { _transferring = value; }
        }

        public bool Cancelled
        {
            get { return IsFolder ? false : _cancelled;  }
            set { _cancelled = value;  }
        }

        public object Tag
        {
            get { return this._tag; }
            set { this._tag = value; }
        }

        public string Status
        {
            get { return this._status; }
            set { this._status = value; }
        }

        public bool Deleted
        {
            get { return IsFolder ? _folder.Deleted : _file.Deleted; }
            set { }
        }


        /// <summary>
        /// Reads FolderID for folders and FileID for files, so IsFolder tells which of the two an
        /// ID came from.
        /// </summary>
        public int UniqueID
        {
            get {
                if (IsFolder)
                    return _folder.FolderID;
                else
                    return _file.FileID;
            }
        }

        public int? ParentID
        {
            // The cast gives the file branch a nullable type, so both branches of the conditional
            // share one type.
            get { return IsFolder ? _folder.ParentID : (int?)_file.FolderID;  }
            set { }
        }
    }
}
