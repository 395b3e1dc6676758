using System;
using System.Windows.Forms;

namespace Shawshank
{
    /// <summary>
    /// Lists the units that failed, with the kind of failure and the error; it shows itself when a
    /// unit is added. It lives on the main window's thread.
    /// </summary>
    public class DeviceProblemView : Form
    {
        readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

        public DeviceProblemView()
        {
            Text = "Device Problems";
            Width = 600;
            Height = 250;
            ShowInTaskbar = false;
            list.Columns.Add("Serial Number", 120);
            list.Columns.Add("Problem", 100);
            list.Columns.Add("Error", 360);
            Controls.Add(list);
        }

        public int ProblemCount { get { return list.Items.Count; } }

        public void AddDevice(Device device, Exception exception, string problem)
        {
            if (InvokeRequired)
            {
                Invoke(new Action(() => AddDevice(device, exception, problem)));
                return;
            }
            list.Items.Add(new ListViewItem(new[] { device.SerialNumber, problem, exception == null ? "" : exception.Message }));
            Show();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
