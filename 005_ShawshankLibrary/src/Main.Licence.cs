/*
 * Shows and updates the licence state in the main window and runs the Help menu.
 * WaitForLicenceCheck applies the licence once at once and again when the licence check has
 * finished. ApplyLicence hides each locked tab's working controls behind its NotPro picture while
 * the Lite flag is set, and shows them again once it clears. The activation and deactivation
 * dialogs work on World.ProtectionInterface and call ApplyLicence straight after their outcome, so
 * the tabs follow the new licence. The other handlers run the update check, the About and welcome
 * dialogs, the support address and the usage upload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Shawshank;

namespace ShawshankLibrary
{
    /// <summary>The licence's Lite mode over the locked tabs, and the Help menu.</summary>
    public partial class Main
    {
        /// <summary>Waits for the licence check off the window's thread, then shows its outcome.</summary>
        private void WaitForLicenceCheck()
        {
            // The current state is applied first, so the window never waits for the check before
            // it is drawn.
            ApplyLicence();
            // A background thread does not keep the process alive after the window closes.
            new Thread(() =>
            {
                // This blocks until the licence check is done, which is why it runs off the
                // window's thread.
                World.WaitForInitialize();
                // BeginInvoke needs a window handle. The call runs ApplyLicence on the window's
                // thread, where controls may be changed.
                if (IsHandleCreated)
                    BeginInvoke(new Action(ApplyLicence));
            }) { IsBackground = true }.Start();
        }

        /// <summary>The controls that Lite mode hid, shown again once a licence applies.</summary>
        private readonly List<Control> hiddenByLicence = new List<Control>();

        /// <summary>
        /// In Lite mode each NotPro picture shows over its tab's working panel, whose controls are
        /// hidden; outside it the controls Lite mode hid show again, and the others keep the
        /// visibility the code gives them.
        /// </summary>
        private void ApplyLicence()
        {
            // The Visible of each picture is set before the continue, so pictures are hidden
            // outside Lite mode and shown inside it.
            foreach (PictureBox notPro in new[] { imgNotPro1, imgNotPro3, imgNotPro4, imgNotPro5, imgNotPro6 })
            {
                notPro.Visible = MiscOperators.ActiLifeLite;
                if (!MiscOperators.ActiLifeLite)
                    continue;
                // Every other control on the picture's own parent is hidden, and the picture
                // itself is shown.
                foreach (Control sibling in notPro.Parent.Controls)
                {
                    // Visible reads false on a tab page not shown: a control shown by the code is told by its VisibleChanged.
                    bool shown = false;
                    // The handler is attached only around the one assignment, so it records just
                    // this change.
                    EventHandler changed = (o, e) => shown = true;
                    sibling.VisibleChanged += changed;
                    sibling.Visible = sibling == notPro;
                    sibling.VisibleChanged -= changed;
                    // Only controls whose visibility actually changed are listed, so a control
                    // that was already hidden is never shown again by the restore.
                    if (shown && sibling != notPro)
                        hiddenByLicence.Add(sibling);
                }
                // The picture is raised above its siblings in z-order, so it covers the working
                // panel.
                notPro.BringToFront();
            }
            // Leaving Lite mode shows every listed control and empties the list, so a later Lite
            // pass starts from scratch.
            if (!MiscOperators.ActiLifeLite)
            {
                foreach (Control hidden in hiddenByLicence)
                    hidden.Visible = true;
                hiddenByLicence.Clear();
            }
        }

        private void imgNotPro1_Click(object sender, EventArgs e)
        {
            // Clicking a NotPro picture opens the activation dialog.
            displayactivationToolStripMenuItem_Click(sender, e);
        }

        private void imgNotPro3_Click(object sender, EventArgs e)
        {
            displayactivationToolStripMenuItem_Click(sender, e);
        }

        private void imgNotPro4_Click(object sender, EventArgs e)
        {
            displayactivationToolStripMenuItem_Click(sender, e);
        }

        private void imgNotPro_MouseMove(object sender, MouseEventArgs e)
        {
            ((Control)sender).Cursor = Cursors.Hand;
        }

        private void imgNotPro_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).Cursor = Cursors.Default;
        }

        private void tabMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Switching tabs applies the licence again to the controls of the page now shown.
            ApplyLicence();
        }

        /// <summary>The masked key, the status and the service's last answer; a key entered is sent to the service.</summary>
        private void displayactivationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The interface is read once, when the dialog opens. While it is null, the status
            // reads "not checked yet" and Activate is disabled, so the click handler never runs
            // against null.
            ProtectionInterface protection = World.ProtectionInterface;
            using (var form = new Form { Text = "Activation Details", Size = new Size(460, 240), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var details = new Label { Location = new Point(10, 10), Size = new Size(430, 90) };
                // This lambda is called again after each activation, so the label shows the status
                // and answer that follow it.
                Action show = () => details.Text = "Product key: " + ProtectionInterface.MaskedProductKey + "\r\nStatus: " +
                    (protection == null ? "not checked yet" : protection.Status + "\r\nLast answer: " + protection.LastAnswer);
                show();
                var key = new TextBox { Location = new Point(10, 110), Size = new Size(300, 22) };
                var activate = new Button { Text = "Activate", Location = new Point(320, 108), Size = new Size(110, 26), Enabled = protection != null };
                activate.Click += (s, a) =>
                {
                    bool activated = protection.Activate(key.Text.Trim());
                    show();
                    MessageBoxActiLife.Show(activated ? "The key was activated." : "The key was not activated: " + protection.LastAnswer, "Activation", form);
                    // Runs while the dialog is still open, so the tabs leave or enter Lite mode at
                    // once.
                    ApplyLicence();
                };
                var close = new Button { Text = "Close", Location = new Point(320, 160), Size = new Size(110, 26), DialogResult = DialogResult.OK };
                form.Controls.AddRange(new Control[] { details, key, activate, close });
                // Close returns OK and is the accept button, so pressing Enter closes the dialog
                // and does not activate.
                form.AcceptButton = close;
                form.ShowDialog(this);
            }
        }

        private void deactivateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // With no protection interface the menu item does nothing. The user must answer Yes
            // before the seat is given back.
            if (World.ProtectionInterface == null || !MessageBoxActiLife.Show("Give this computer's seat back and deactivate the product key?", "Deactivate", this, MessageBoxActiLife.MBButtons.YesNo))
                return;
            bool done = World.ProtectionInterface.Deactivate();
            // On failure the service's last answer is shown as the reason.
            MessageBoxActiLife.Show(done ? "The product key was deactivated." : "The product key was not deactivated: " + World.ProtectionInterface.LastAnswer, "Deactivate", this);
            ApplyLicence();
        }

        private void menuItemCheckForUpdates_click(object sender, EventArgs e)
        {
            // The update check runs on the window's thread, and the wait cursor shows until it
            // returns.
            Cursor = Cursors.WaitCursor;
            string answer = Updates.Check(Assembly.GetExecutingAssembly().GetName().Version);
            Cursor = Cursors.Default;
            MessageBoxActiLife.Show(answer, "Check For Updates", this);
        }

        private void aboutActiLifeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MessageBoxActiLife.Show(Application.ProductName + "\r\nVersion " + Assembly.GetExecutingAssembly().GetName().Version, "About", this);
        }

        /// <summary>One wizard page per main tab, with Back and Next.</summary>
        private void viewWelcomeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (var form = new Form { Text = "Welcome Tour", Size = new Size(480, 260), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var pages = new WizardPages { Location = new Point(0, 0), Size = new Size(470, 180) };
                foreach (TabPage tab in tabMain.TabPages)
                {
                    var page = new TabPage(tab.Text);
                    page.Controls.Add(new Label { Text = "The " + tab.Text + " tab.", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Font = new Font(Font.FontFamily, 14) });
                    pages.TabPages.Add(page);
                }
                var back = new Button { Text = "< Back", Location = new Point(260, 190), Size = new Size(90, 26), Enabled = false };
                var next = new Button { Text = "Next >", Location = new Point(360, 190), Size = new Size(90, 26) };
                Action turn = () =>
                {
                    back.Enabled = pages.SelectedIndex > 0;
                    next.Text = pages.SelectedIndex == pages.TabCount - 1 ? "Finish" : "Next >";
                };
                back.Click += (s, a) => { pages.SelectedIndex--; turn(); };
                next.Click += (s, a) =>
                {
                    if (pages.SelectedIndex == pages.TabCount - 1)
                        form.Close();
                    else
                        pages.SelectedIndex++;
                    turn();
                };
                form.Controls.AddRange(new Control[] { pages, back, next });
                form.ShowDialog(this);
            }
        }

        private void technicalSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string address = Properties.Settings.Default.SupportAddress;
            try
            {
                // The support address comes from the settings and is handed to the shell to open.
                Process.Start(address);
            }
            catch (Exception ex) when (ex is System.ComponentModel.Win32Exception || ex is InvalidOperationException)
            {
                // If the shell cannot open the address, it is shown as text instead.
                MessageBoxActiLife.Show("Support: " + address, "Online Support", this);
            }
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            technicalSupportToolStripMenuItem_Click(sender, e);
        }

        /// <summary>MetaData Testing > Send Data: the usage counts as JSON through the licence service.</summary>
        private void sendDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (World.Metrics == null || World.ProtectionInterface == null)
                return;
            string answer = World.ProtectionInterface.SendMeta(JsonConvert.SerializeObject(World.Metrics));
            // The metrics are serialized a second time for the message, so it shows their state at
            // the moment of display.
            MessageBoxActiLife.Show("Sent " + JsonConvert.SerializeObject(World.Metrics) + "\r\nAnswer: " + answer, "Send Data", this);
        }
    }
}
