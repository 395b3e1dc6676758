namespace ShawshankLibrary.Models.DataVault
{
    using System;

    // Interface IVaultAncestry is used to allow the CloudTree navigate the tree folder structure
    public interface IVaultAncestry
    {
        /// <summary>
        /// Read-only identity; ParentID points at another record's UniqueID, null for a root item.
        /// </summary>
        int UniqueID { get; }

        int? ParentID { get; set; }
    }


    // Interface IVaultRecord is what is used by the GUI componates in the code
    public interface IVaultRecord : IVaultAncestry
    {
        string Name { get; set; }

        string Computer { get; set; }

        string User { get; }

        string UploadType { get; }

        string Hash { get; }

        long Size { get; }

        DateTime DateCreated { get; }

        /// <summary>
        /// For server-side items true only for directories.
        /// </summary>
        bool IsFolder { get; } // for SERVER-SIDE items, this only applys to directories

        /// <summary>
        /// True for uploaded items, false for files on the local drive.
        /// </summary>
        bool IsServerSide { get; } // Uploaded Files <> Files on the drive

        bool Transferring { get; set; }

        /// <summary>
        /// Settable so a running transfer can be flagged for cancellation.
        /// </summary>
        bool Cancelled { get; set; }

        object Tag { get; set; }

        string Status { get; set; }

        bool Deleted { get; set; }
    }
}
