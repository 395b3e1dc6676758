/*
 * Holds one folder entry of the vault as a record with the same members as the file record, but it
 * always reports itself as a folder and as server-side.
 */
using System;

namespace ShawshankLibrary.Models.DataVault
{
    public class SimpleVaultFolder : IVaultRecord, IVaultAncestry
    {
        [NonSerialized] private object _tag; //extra items used to persist things like tags and parent nodes for Vault Management and Progress Window

        /// <summary>
        /// Only Name is set here; UniqueID stays 0 and DateCreated stays DateTime.MinValue until a
        /// caller assigns them.
        /// </summary>
        public SimpleVaultFolder(string name)
        {
            Name = name;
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
        public bool IsFolder { get { return true; }  }
        /// <summary>
        /// Has no setter, so a folder can never be marked as local.
        /// </summary>
        public bool IsServerSide { get { return true; } }
        public object Tag { get { return _tag; } set => _tag = value; }
        public bool Deleted { get; set; }
        public int UniqueID { get; set; }
        public int? ParentID { get; set; }
    }
}
