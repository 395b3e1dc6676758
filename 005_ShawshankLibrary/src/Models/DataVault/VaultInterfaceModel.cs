/*
 * Connects a vault UI and whoever handles vault work through a set of events and plain state. Each
 * On... method raises its event and passes back the handler's response. When nothing is
 * subscribed, it returns the shared FailedNoListener instance (or false for the bool methods), so
 * a caller can tell an unbound action from a failed one. The properties only store values: nothing
 * here raises ModelUpdated when they change, so code that sets them must call OnModelUpdated
 * afterwards for subscribers to hear of it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ShawshankLibrary.Models.DataVault
{
    /// <summary>
    /// To separate the data vault management interface from the needs of the application using it, this class 
    /// acts as an intermediary model.
    /// 
    /// In other words, the Formularium interface is designed to work with this model rather than the core just
    /// to show itself.  This model manages the core and communicates to the Vault Page.
    /// 
    /// This way, the UI of the application can easily show off the manager components.
    /// </summary>
    public class VaultInterfaceModel
    {
        /// <summary>
        /// Allows to to attach a VaultRecord to the Core's Cancel Uploading/Downloading event
        /// </summary>
        public delegate VaultEventResponse VaultRecordDelegate(IVaultRecord f);
        public event VaultRecordDelegate CancelFileInQueueFromUI;
        public VaultEventResponse OnCancelFileInQueueFromUI(IVaultRecord f)
        {
            // With several subscribers, every handler runs but only the last one's response is
            // returned. With none, the call returns instead of throwing on a null delegate.
            if (CancelFileInQueueFromUI != null) return CancelFileInQueueFromUI(f);
            return VaultEventResponse.FailedNoListener;
        }
        
        //Automatically adds any files downloaded on the device by the user
        public bool AutoAddDeviceDownloads { get; set; }
        
        //--Allows to add/remove to the core upload/download queue...connect to the Core's add/remove to queue events
        public delegate VaultEventResponse VaultRecordsDelegate(List<IVaultRecord> f);
        public event VaultRecordsDelegate AddRecordsToQueueFromUI;
        public VaultEventResponse OnAddRecordsToQueueFromUI(List<IVaultRecord> f)
        {
            if (AddRecordsToQueueFromUI != null) return AddRecordsToQueueFromUI(f);
            return VaultEventResponse.FailedNoListener;
        }

        /// <summary>
        /// Both queue notifications share one delegate type, so a subscriber answers each change
        /// with its own response rather than just observing it.
        /// </summary>
        public event VaultRecordsDelegate RecordsAddedToQueue;
        public event VaultRecordsDelegate RecordsRemovedFromQueue;
        public VaultEventResponse OnRecordsAddedToQueue(List<IVaultRecord> f)
        {
            if (RecordsAddedToQueue != null) return RecordsAddedToQueue(f);
            return VaultEventResponse.FailedNoListener;
        }

        public VaultEventResponse OnRecordsRemovedFromQueue(List<IVaultRecord> f)
        {
            if (RecordsRemovedFromQueue != null) return RecordsRemovedFromQueue(f);
            return VaultEventResponse.FailedNoListener;
        }



        public event VaultRecordsDelegate RecordsAddedToVault;
        public VaultEventResponse OnRecordsAddedToVault(List<IVaultRecord> f)
        {
            if (RecordsAddedToVault != null) return RecordsAddedToVault(f);
            return VaultEventResponse.FailedNoListener;
        }

        public event VaultRecordsDelegate RecordsRemovedFromVault;
        public VaultEventResponse OnRecordsRemovedFromVault(List<IVaultRecord> f)
        {
            if (RecordsRemovedFromVault != null) return RecordsRemovedFromVault(f);
            return VaultEventResponse.FailedNoListener;
        }

        /// <summary>
        /// The record is handed over unchecked; a null or unknown record is for the handler to
        /// reject.
        /// </summary>
        public event VaultRecordDelegate RemoveRecordInVaultFromUI;
        public VaultEventResponse OnRemoveRecordInVaultFromUI(IVaultRecord f)
        {
            if (RemoveRecordInVaultFromUI != null) return RemoveRecordInVaultFromUI(f);
            return VaultEventResponse.FailedNoListener;
        }

        public delegate VaultEventResponse VaultFileDownloadDelegate(IVaultRecord f, string localPath);
        /// <summary>
        /// localPath is passed through as given; checking that it exists or can be written is left
        /// to the handler.
        /// </summary>
        public event VaultFileDownloadDelegate DownloadRecordFromUI;
        public VaultEventResponse OnDownloadRecordFromUI(IVaultRecord f, string localPath)
        {
            if (DownloadRecordFromUI != null) return DownloadRecordFromUI(f, localPath);
            return VaultEventResponse.FailedNoListener;
        }

        //Easy to use set/reset UI setters
        public bool NavigateUpButtonEnabled { get; set; }
        public bool NewFolderButtonEnabled { get; set; }
        /// <summary>
        /// No range is enforced on the progress value; any bound the display expects must be kept
        /// by whoever sets it.
        /// </summary>
        public int OperationProgress { get; set; }
        public string OperationProgressText { get; set; }
        public string OverallProgressText { get; set; }
        public string TransferOverallText { get; set; }

        public event MethodInvoker ModelUpdated;
        public VaultEventResponse OnModelUpdated()
        {
            // The handler returns nothing, so the model supplies Successful itself; here success
            // means only that someone was listening.
            if (ModelUpdated != null) { ModelUpdated(); return VaultEventResponse.Successful; }
            return VaultEventResponse.FailedNoListener;
        }

        public event Action<bool> AutoAddFromDeviceChanged;
        public VaultEventResponse OnAutoAddFromDeviceChanged(bool v)
        {
            if (AutoAddFromDeviceChanged != null) { AutoAddFromDeviceChanged(v); return VaultEventResponse.Successful; }
            return VaultEventResponse.FailedNoListener;
        }

        public event Action<Exception, bool> ExceptionOccurred;
        public bool OnExceptionOccurred(Exception ex, bool allowBugReport = true)
        {
            // Returns true once the handlers have run and false when none are bound, so the caller
            // can fall back to its own error handling. allowBugReport defaults to true and is
            // passed straight through.
            if (ExceptionOccurred != null) { ExceptionOccurred(ex, allowBugReport); return true; }
            return false;
        }

        public event Func<IVaultRecord,bool> UploadOverwite;
        public bool OnUploadOverwrite(IVaultRecord f)
        {
            // The && short-circuits, so with no subscriber the answer is false and an overwrite is
            // refused unless a handler agrees. With several handlers, only the last one's verdict
            // counts.
            return UploadOverwite != null && UploadOverwite(f);
        }

        //A change folder request to the Vault core/UI control
        public event VaultRecordDelegate ChangeFolderRequested;
        public VaultEventResponse OnChangeFolderRequested(IVaultRecord f)
        {
            if (ChangeFolderRequested != null) return ChangeFolderRequested(f);
            return VaultEventResponse.FailedNoListener;
        }

        public delegate VaultEventResponse VaultRecordWithListDelegate(IVaultRecord f, List<IVaultRecord> l);
        public event VaultRecordWithListDelegate FolderChanged;
        /// <summary>
        /// The folder and its trail list go to the handler exactly as given; the model keeps
        /// neither.
        /// </summary>
        public VaultEventResponse OnFolderChanged(IVaultRecord f, List<IVaultRecord> folderTrail)
        {
            if (FolderChanged != null) return FolderChanged(f, folderTrail);
            return VaultEventResponse.FailedNoListener;
        }

        public VaultMembershipStatus Membership { get; set; }

        public event VaultRecordDelegate NavigateUpFolderRequested;
        public VaultEventResponse OnNavigateUpFolderRequested(IVaultRecord f)
        {
            if (NavigateUpFolderRequested != null) return NavigateUpFolderRequested(f);
            return VaultEventResponse.FailedNoListener;
        }

        /// <summary>
        /// The name is not checked here, so empty or duplicate folder names reach the handler as
        /// they are.
        /// </summary>
        public event Func<string,VaultEventResponse> NewFolderRequested;
        public VaultEventResponse OnNewFolderRequested(string folderName)
        {
            if (NewFolderRequested != null) return NewFolderRequested(folderName);
            return VaultEventResponse.FailedNoListener;
        }

        public event Func<IVaultRecord,string, VaultEventResponse> RenameRecordRequested;
        public VaultEventResponse OnRenameRecordRequested(IVaultRecord f, string newName)
        {
            if (RenameRecordRequested != null) return RenameRecordRequested(f, newName);
            return VaultEventResponse.FailedNoListener;
        }

        /// <summary>
        /// Neither OnChangeFolderRequested nor OnFolderChanged updates this property, so whoever
        /// handles those events must set it to keep it current.
        /// </summary>
        public IVaultRecord CurrentFolder { get; set; }

        /// <summary>
        /// Uses the generic response so the folder list comes back in Value. With no listener,
        /// Value is null, so callers should check Success before reading it.
        /// </summary>
        public event Func<VaultEventResponse<List<IVaultRecord>>> ListFoldersForTreeView;
        public VaultEventResponse<List<IVaultRecord>> OnListFoldersForTreeView()
        {
            if (ListFoldersForTreeView != null) return ListFoldersForTreeView();
            return VaultEventResponse<List<IVaultRecord>>.FailedNoListener;
        }

        /// <summary>
        /// The handler receives the source list and the destination together and answers for the
        /// whole move with one response.
        /// </summary>
        public event Func<List<IVaultRecord>, IVaultRecord, VaultEventResponse> MoveRecords;
        public VaultEventResponse OnMoveRecords(List<IVaultRecord> source, IVaultRecord destination)
        {
            if (MoveRecords != null) return MoveRecords(source, destination);
            return VaultEventResponse.FailedNoListener;
        }

        /// <summary>
        /// Plan figures are stored as set; nothing here compares TotalGB against AllowedGB or keeps
        /// either in step with TotalFiles.
        /// </summary>
        public string VaultPlanTier { get; set; }
        public DateTime VaultPlanMemberSince { get; set; }
        public int VaultPlanTotalFiles { get; set; }
        public double VaultPlanTotalGB { get; set; }
        public double VaultPlanAllowedGB { get; set; }
    }
}
