using System;
using System.Threading;
using System.Windows.Forms;
using Shawshank;

namespace ShawshankLibrary
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // A file named on the command line is opened by CheckDevices, as one handed over by the shell.
            if (args.Length > 0)
                Operators.PipeFilename = args[0];
            // Unhandled exceptions are reported; those of the window's thread leave the window running.
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            Application.ThreadException += (o, e) => MessageBoxActiLife.Show(e.Exception.Message, "Unhandled Exception", e.Exception);
            AppDomain.CurrentDomain.UnhandledException += (o, e) => Report(e.ExceptionObject as Exception);
            // World.cs: initialization runs off the UI thread; users wait with WaitForInitialize.
            ThreadPool.QueueUserWorkItem(o => World.Initialize());
            Application.EnableVisualStyles();
            Application.Run(new ShawshankLibrary.Main());
        }

        /// <summary>Reports another thread's exception on the window's thread, the one thread that runs a message loop.</summary>
        private static void Report(Exception e)
        {
            Form main = Application.OpenForms.Count > 0 ? Application.OpenForms[0] : null;
            Action show = () => MessageBoxActiLife.Show(e.Message, "Unhandled Exception", e);
            if (main != null && main.IsHandleCreated)
                main.Invoke(show);
            else
                show();
        }
    }
}
