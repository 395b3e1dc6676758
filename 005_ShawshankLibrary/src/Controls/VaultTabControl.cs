/*
 * Builds the Data Vault tab by placing each control at fixed coordinates and tying every button,
 * list and tree gesture to a request on the model, whose response goes to Report. A request's
 * return never changes the lists directly. The view waits for the model's notifications (folder
 * changed, records added or removed, queue changes, updates), and each one runs on the window's
 * thread through OnWindow. The records list keeps each IVaultRecord in its item's Tag, and the
 * queue list mirrors the queued field in order, which is how selections map back to records.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shawshank;
using ShawshankLibrary.Models.DataVault;

namespace ShawshankLibrary.Controls
{
    /// <summary>
    /// The Data Vault tab: the folder tree, the current folder's records, the upload queue and
    /// the plan, over its VaultInterfaceModel. The model's notifications come on worker threads
    /// and are marshalled to the window's thread.
    /// </summary>
    public class VaultTabControl : UserControl
    {
        /// <summary>
        /// AllowDrop lets records dragged from the list land on a folder node; with HideSelection
        /// off the current folder stays highlighted after focus moves away.
        /// </summary>
        private readonly TreeView tree = new TreeView { HideSelection = false, AllowDrop = true };
        /// <summary>
        /// LabelEdit allows in-place renaming, which AfterLabelEdit below turns into a rename
        /// request.
        /// </summary>
        private readonly ListView records = new ListView { View = View.Details, FullRowSelect = true, LabelEdit = true };
        private readonly ListBox queueList = new ListBox();
        private readonly ProgressBar progress = new ProgressBar();
        private readonly Label trail = new Label();
        private readonly Label plan = new Label();
        private readonly Button up = new Button { Text = "Up" };
        private readonly Button newFolder = new Button { Text = "New Folder" };
        private readonly Button upload = new Button { Text = "Upload Files..." };
        private readonly Button download = new Button { Text = "Download..." };
        private readonly Button delete = new Button { Text = "Delete" };
        private readonly Button cancel = new Button { Text = "Cancel Transfer" };
        /// <summary>
        /// The records shown in queueList, in the same order, so a list index picks the record to
        /// cancel; it is only changed on the window's thread.
        /// </summary>
        private readonly List<IVaultRecord> queued = new List<IVaultRecord>();

        public VaultTabControl()
        {
            Model = new VaultInterfaceModel();
            foreach (string column in new[] { "Name", "Size", "Date", "Uploaded by" })
                records.Columns.Add(column, column == "Name" ? 300 : 140);
            Place(trail, 5, 5, 600, 22);
            Place(plan, 610, 5, 340, 22);
            int x = 5;
            // Buttons sit in one row, 118 wide and 123 apart, so their left edges are 5, 128, 251,
            // 374, 497 and 620.
            foreach (Button button in new[] { up, newFolder, upload, download, delete, cancel })
            {
                Place(button, x, 30, 118, 28);
                x += 123;
            }
            Place(tree, 5, 65, 250, 380);
            Place(records, 260, 65, 690, 380);
            Place(progress, 5, 452, 945, 18);
            Place(queueList, 5, 475, 945, 100);

            // Up sends the current folder, which is null at the vault's top.
            up.Click += (s, e) => Report(Model.OnNavigateUpFolderRequested(Model.CurrentFolder));
            newFolder.Click += (s, e) =>
            {
                // Ask returns null when the dialog is closed without OK, so a cancelled or blank
                // answer sends nothing; any other answer is trimmed first.
                string name = Ask("New folder name:");
                if (!string.IsNullOrWhiteSpace(name))
                    Report(Model.OnNewFolderRequested(name.Trim()));
            };
            upload.Click += (s, e) =>
            {
                // Every chosen path becomes a SimpleVaultFile record, and the whole selection goes
                // to the queue in one request.
                using (var dialog = new OpenFileDialog { Multiselect = true })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        Report(Model.OnAddRecordsToQueueFromUI(dialog.FileNames.Select(f => (IVaultRecord)new SimpleVaultFile(new FileInfo(f))).ToList()));
            };
            download.Click += (s, e) =>
            {
                // Only the first selected file is downloaded; a selection of folders alone does
                // nothing.
                IVaultRecord record = Selected().FirstOrDefault(r => !r.IsFolder);
                if (record == null)
                    return;
                using (var dialog = new SaveFileDialog { FileName = record.Name })
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        Report(Model.OnDownloadRecordFromUI(record, dialog.FileName));
            };
            delete.Click += (s, e) =>
            {
                // The question is asked once per selected record, so each one can be kept or
                // deleted separately.
                foreach (IVaultRecord record in Selected())
                    if (MessageBoxActiLife.Show("Delete " + record.Name + " from the vault?", "Data Vault", this, MessageBoxActiLife.MBButtons.YesNo))
                        Report(Model.OnRemoveRecordInVaultFromUI(record));
            };
            cancel.Click += (s, e) =>
            {
                // SelectedIndex is -1 when nothing is selected; otherwise it indexes queued,
                // because ShowQueue fills the list from it in order.
                if (queueList.SelectedIndex >= 0)
                    Report(Model.OnCancelFileInQueueFromUI(queued[queueList.SelectedIndex]));
            };
            records.DoubleClick += (s, e) =>
            {
                IVaultRecord record = Selected().FirstOrDefault();
                // Double-clicking a file does nothing; only folders are entered.
                if (record != null && record.IsFolder)
                    Report(Model.OnChangeFolderRequested(record));
            };
            records.AfterLabelEdit += (s, e) =>
            {
                if (!string.IsNullOrWhiteSpace(e.Label))
                    Report(Model.OnRenameRecordRequested((IVaultRecord)records.Items[e.Item].Tag, e.Label.Trim()));
                // The edit is always undone in the list, so the shown name changes only when the
                // folder is listed again after the rename.
                e.CancelEdit = true;
            };
            tree.AfterSelect += (s, e) =>
            {
                // Only selections made by the user change folder, because selections made by code
                // arrive as Unknown. The top "Vault" node has no Tag, so picking it asks for null,
                // the vault's top.
                if (e.Action != TreeViewAction.Unknown)
                    Report(Model.OnChangeFolderRequested((IVaultRecord)e.Node.Tag));
            };
            // The selected records travel as a List<IVaultRecord>, which is the only data type the
            // tree accepts.
            records.ItemDrag += (s, e) => records.DoDragDrop(Selected(), DragDropEffects.Move);
            tree.DragEnter += (s, e) => e.Effect = e.Data.GetDataPresent(typeof(List<IVaultRecord>)) ? DragDropEffects.Move : DragDropEffects.None;
            tree.DragDrop += (s, e) =>
            {
                // Drop coordinates are in screen space and are converted to tree coordinates to
                // find the target node; dropping on "Vault" gives a null destination, the top.
                TreeNode node = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
                var moving = e.Data.GetData(typeof(List<IVaultRecord>)) as List<IVaultRecord>;
                if (node != null && moving != null)
                    Report(Model.OnMoveRecords(moving, (IVaultRecord)node.Tag));
            };

            Model.ModelUpdated += () => OnWindow(ShowModel);
            Model.FolderChanged += (folder, folderTrail) =>
            {
                OnWindow(() =>
                {
                    // The list is cleared here and the folder's records arrive in
                    // RecordsAddedToVault; both are queued with BeginInvoke, so they run in the
                    // order they were raised.
                    records.Items.Clear();
                    // For a trail A then B the label reads "Vault / A / B"; at the top it reads
                    // "Vault / ".
                    trail.Text = "Vault / " + string.Join(" / ", folderTrail.Select(f => f.Name));
                    // The tree is rebuilt on every folder change, so it picks up created, renamed
                    // and moved folders.
                    ShowTree();
                });
                return VaultEventResponse.Successful;
            };
            Model.RecordsAddedToVault += list =>
            {
                OnWindow(() =>
                {
                    // Folders show "Folder" in the Size column and files show their byte count
                    // with group separators, for example 1,234,567.
                    foreach (IVaultRecord record in list)
                        records.Items.Add(new ListViewItem(new[] { record.Name, record.IsFolder ? "Folder" : record.Size.ToString("N0"), record.DateCreated.ToString("g"), record.User }) { Tag = record });
                });
                return VaultEventResponse.Successful;
            };
            Model.RecordsRemovedFromVault += list =>
            {
                OnWindow(() =>
                {
                    // ToList copies the matches first, so no item is removed from the collection
                    // while it is being enumerated.
                    foreach (ListViewItem item in records.Items.Cast<ListViewItem>().Where(i => list.Contains((IVaultRecord)i.Tag)).ToList())
                        records.Items.Remove(item);
                });
                return VaultEventResponse.Successful;
            };
            Model.RecordsAddedToQueue += list =>
            {
                OnWindow(() => { queued.AddRange(list); ShowQueue(); });
                return VaultEventResponse.Successful;
            };
            Model.RecordsRemovedFromQueue += list =>
            {
                OnWindow(() => { queued.RemoveAll(list.Contains); ShowQueue(); });
                return VaultEventResponse.Successful;
            };
            // bugReport only adds a line to the message.
            Model.ExceptionOccurred += (ex, bugReport) => OnWindow(() => MessageBoxActiLife.Show(ex.Message + (bugReport ? "\r\n\r\nA bug report may be sent for this." : ""), "Data Vault", this));
            // Unlike the other handlers this one uses Invoke and blocks: the caller needs the
            // Yes/No answer and waits for the user.
            Model.UploadOverwite += record => (bool)Invoke(new Func<bool>(() =>
                MessageBoxActiLife.Show(Path.GetFileName(record.Name) + " is already in this folder. Replace it?", "Data Vault", this, MessageBoxActiLife.MBButtons.YesNo)));
            // The first display runs before any notification, so buttons stay off unless the model
            // already has a membership.
            ShowModel();
        }

        /// <summary>The go-between with the vault handler.</summary>
        public VaultInterfaceModel Model { get; private set; }

        private void Place(Control control, int x, int y, int width, int height)
        {
            control.SetBounds(x, y, width, height);
            Controls.Add(control);
        }

        /// <summary>
        /// Runs an action on the window's thread: directly when already there, otherwise queued
        /// with BeginInvoke without waiting.
        /// </summary>
        private void OnWindow(Action action)
        {
            if (InvokeRequired)
            {
                // From another thread, an action that arrives before the handle exists or after it
                // is gone is dropped.
                if (IsHandleCreated)
                    BeginInvoke(action);
            }
            else
                action();
        }

        /// <summary>
        /// Returns the records in selection order, or an empty list when nothing is selected.
        /// </summary>
        private List<IVaultRecord> Selected()
        {
            return records.SelectedItems.Cast<ListViewItem>().Select(i => (IVaultRecord)i.Tag).ToList();
        }

        private void Report(VaultEventResponse response)
        {
            // Failures that carry an exception were already shown through ExceptionOccurred, so
            // only failures without one show their message here, and successes show nothing.
            if (!response.Success && response.Exception == null)
                MessageBoxActiLife.Show(response.GetMessageFromFailure(), "Data Vault", this);
        }

        private string Ask(string question)
        {
            // A small modal dialog: OK, or Enter through AcceptButton, returns the text as typed,
            // and closing it any other way returns null.
            using (var form = new Form { Text = "Data Vault", Size = new Size(360, 130), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var answer = new TextBox { Left = 10, Top = 30, Width = 320 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 250, Top = 60, Width = 80 };
                form.Controls.AddRange(new Control[] { new Label { Text = question, Left = 10, Top = 8, Width = 320 }, answer, ok });
                form.AcceptButton = ok;
                return form.ShowDialog(this) == DialogResult.OK ? answer.Text : null;
            }
        }

        /// <summary>The membership, plan and progress; with no membership every button stays off.</summary>
        private void ShowModel()
        {
            // Only Paid and Demo count as membership.
            bool member = Model.Membership == VaultMembershipStatus.Paid || Model.Membership == VaultMembershipStatus.Demo;
            // For example "Membership: Paid   1.50 of 10.00 GB, 42 files"; without membership only
            // the status appears.
            plan.Text = "Membership: " + Model.Membership + (member ? string.Format("   {0:0.00} of {1:0.00} GB, {2} files", Model.VaultPlanTotalGB, Model.VaultPlanAllowedGB, Model.VaultPlanTotalFiles) : "");
            up.Enabled = member && Model.NavigateUpButtonEnabled;
            newFolder.Enabled = member && Model.NewFolderButtonEnabled;
            upload.Enabled = download.Enabled = delete.Enabled = cancel.Enabled = member;
            // Clamped to the bar's 0 to 100 range, so 130 shows as 100 and -5 as 0.
            progress.Value = Math.Max(0, Math.Min(100, Model.OperationProgress));
        }

        private void ShowQueue()
        {
            // The list is rebuilt in full so its indices keep matching queued.
            queueList.Items.Clear();
            // Each line shows the file name and the record's status, for example "data.csv
            // Queued".
            foreach (IVaultRecord record in queued)
                queueList.Items.Add(Path.GetFileName(record.Name) + "   " + record.Status);
        }

        /// <summary>The folder tree from UniqueID / ParentID, under the vault's top.</summary>
        private void ShowTree()
        {
            VaultEventResponse<List<IVaultRecord>> folders = Model.OnListFoldersForTreeView();
            // When the listing fails, the previous tree is kept.
            if (!folders.Success)
                return;
            tree.Nodes.Clear();
            var top = new TreeNode("Vault");
            tree.Nodes.Add(top);
            // Every node is created first, so a child can be attached no matter what order the
            // folders arrive in; a repeated UniqueID makes ToDictionary throw.
            var nodes = folders.Value.ToDictionary(f => f.UniqueID, f => new TreeNode(f.Name) { Tag = f });
            // A folder with no ParentID, or whose parent is not in the list, goes under the top
            // node.
            foreach (IVaultRecord folder in folders.Value)
                (folder.ParentID.HasValue && nodes.ContainsKey(folder.ParentID.Value) ? nodes[folder.ParentID.Value].Nodes : top.Nodes).Add(nodes[folder.UniqueID]);
            top.ExpandAll();
        }
    }
}
