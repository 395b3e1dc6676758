using System;
using System.IO;

namespace ShawshankLibrary.Models.DataVault
{
    /// <summary>
    /// Only _tag is excluded from serialization, so a deserialized file comes back with a null Tag
    /// but keeps its id and server-side flag.
    /// </summary>
    [Serializable]
    public class SimpleVaultFile : IVaultRecord, IVaultAncestry
    {
        private bool _serverSide = false; //was this a server-side object or a local passed in object?
        [NonSerialized] private object _tag; //extra items used to persist things like tags and parent nodes for Vault Management and Progress Window
        private int _uniqueId = -1; //has no actual ties to the database, but is used by serialized objects. 
        private static readonly Random _ids = new Random(); //one generator, so files made in the same tick get different ids

        /// <summary>
        /// Machine, user and clock come from the process creating the object, so a deserialized
        /// copy keeps the creator's values rather than the reader's.
        /// </summary>
        public SimpleVaultFile()
        {
            Computer = Environment.MachineName;
            DateCreated = DateTime.Now;
            User = Environment.UserName;
            UploadType = "Manual";
            // The id falls in 0 to 1999999 and is never -1 after construction.
            lock (_ids) _uniqueId = _ids.Next(0, 2000000);
        }
        /// <summary>
        /// Name holds the full path and Size the byte length read when this object is built; a new
        /// random id replaces the one set by the chained constructor.
        /// </summary>
        public SimpleVaultFile(FileInfo f) : this()
        {
            Name = f.FullName;
            Size = f.Length;
            lock (_ids) _uniqueId = _ids.Next(0, 2000000);
        }
        public string Name { get; set; }
        public string Computer { get; set; }
        public string User { get; set; }
        public string UploadType { get; set; }
        public DateTime DateCreated { get; set; }
        public string Status { get; set; }
        public string Hash { get; set; }
        public long Size { get; set; }
        public bool Transferring { get; set; }
        public bool Cancelled { get; set; }
        public bool IsFolder { get { return false; } }
        public bool IsServerSide { get { return _serverSide; } set => _serverSide = value; }
        public object Tag { get { return _tag; } set => _tag = value; }
        public bool Deleted { get; set; }
        public int UniqueID { get { return _uniqueId; } set => _uniqueId = value; }
        public int? ParentID { get; set; }
    }
}
