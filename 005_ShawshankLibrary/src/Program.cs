using System;
using System.Threading;
using System.Windows.Forms;

namespace ShawshankLibrary
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // World.cs: initialization runs off the UI thread; users wait with WaitForInitialize.
            ThreadPool.QueueUserWorkItem(o => World.Initialize());
            Application.EnableVisualStyles();
            Application.Run(new ShawshankLibrary.Main());
        }
    }
}
