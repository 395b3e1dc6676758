/*
 * Polls once a second on a worker thread for HID device paths and mounts each device's volume into
 * its own folder under the common application data folder, unmounting it when the path disappears.
 * OnStart launches Worker, which loops over CheckDevices until OnStop clears the running flag. New
 * paths are recorded in a shared dictionary with an empty value, and a thread-pool AddDevice call
 * fills in the mount folder once mounting succeeds. Removed paths are unmounted and dropped under
 * the same lock, and when the loop ends the remaining entries are unmounted too.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.ServiceProcess;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using HIDXpress;

namespace DetectBranoRenHID
{
    public partial class HIDMountService : ServiceBase
    {
        #region Native Methods
        [DllImport("kernel32.dll", SetLastError = true)]
        static extern bool SetVolumeMountPoint(string lpszVolumeMountPoint, string lpszVolumeName);

        [DllImport("kernel32.dll")]
        static extern bool DeleteVolumeMountPoint(string lpszVolumeMountPoint);

        [DllImport("NeoHidToVolumeGuid.dll")]
        static extern bool NeoHidToVolumeGuid(string HIDPath, StringBuilder volumeGuid);
        #endregion

        #region Private Data
        private Thread _thread;
        private bool _running;
        private string _mountFolder;
        private HIDXpressManager _hidManager = new HIDXpressManager();
        /// <summary>
        /// Maps each device path to the folder its volume is mounted on; an empty value means the
        /// path is tracked but not yet mounted. It is static and shared with the pool threads, so
        /// every access goes through _deviceLock.
        /// </summary>
        private static Dictionary<string, string> _devices = new Dictionary<string, string>();
        private static object _deviceLock = new object();
        #endregion

        #region Constructor
        public HIDMountService()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Methods
        protected override void OnStart(string[] args)
        {
            // _running only becomes true once Worker starts running.
            if (!_running)
            {
                _thread = new Thread(Worker);
                _thread.Start();
            }
        }
        protected override void OnStop()
        {
            if (_running)
            {
                // Worker sees the cleared flag after its current pass and sleep, then unmounts the
                // remaining devices; OnStop returns without waiting for it.
                _running = false;
            }
        }

        public void Worker()
        {
            _running = true;
            // The trailing backslash lets AddDevice append the volume id directly to form a folder
            // path.
            _mountFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\ActiLife\Devices\";
            if (!Directory.Exists(_mountFolder))
            {
                Directory.CreateDirectory(_mountFolder);
            }

            while (_running)
            {
                try
                {
                    // Exceptions are swallowed so that one failed pass does not stop polling; the
                    // next pass runs after the sleep.
                    CheckDevices();
                }
                catch
                {

                }
                Thread.Sleep(1000);
            }

            lock (_deviceLock)
            {
                var keys = _devices.Keys;
                if (keys.Any())
                {
                    // The keys are copied first because the loop removes entries, and removing
                    // from a dictionary while enumerating its live key collection throws.
                    foreach (string s in keys.ToArray())
                    {
                        RemoveDevice(_devices[s]);
                        _devices.Remove(s);
                    }
                }
            }
        }
        #endregion

        #region Private Methods
        private void CheckDevices()
        {
            _hidManager.FindDevicePaths();
            
            // The dictionary is read under the lock, as the mount threads write to it.
            string[] newDevices;
            lock (_deviceLock) newDevices = _hidManager._paths.Where(x => !_devices.ContainsKey(x)).ToArray();
            foreach (string s in newDevices)
            {
                lock (_deviceLock)
                {
                    // The entry is added before the work item is queued, so IsKnown is already
                    // true when AddDevice starts; if the device vanishes before mounting, the
                    // empty value makes RemoveDevice do nothing.
                    _devices.Add(s, string.Empty);
                }
                ThreadPool.QueueUserWorkItem((x) => { this.AddDevice(s); } );
            }

            string[] removed;
            lock (_deviceLock) removed = _devices.Keys.Where(x => !_hidManager._paths.Contains(x)).ToArray();
            if (removed.Any())
            {
                lock (_deviceLock)
                {
                    foreach (string s in removed)
                    {
                        // Dropping the entry makes IsKnown false, which also ends any AddDevice
                        // retry loop still running for this path.
                        RemoveDevice(_devices[s]);
                        _devices.Remove(s);
                    }
                }
            }
        }

        private void AddDevice(string devicePath)
        {
            StringBuilder volumeGuid = new StringBuilder(260);
            // Retries once a second until the volume is mounted, the mount attempt returns the
            // special-cased error, or the path stops being tracked.
            while (IsKnown(devicePath))
            {
                if (NeoHidToVolumeGuid(devicePath, volumeGuid))
                {
                    string strVolumeGuid = volumeGuid.ToString();
                    // Takes the text between the first "{" and the first "}", so a name such as
                    // "x{abc}y" gives "abc" as the folder name.
                    string strVolumeId = strVolumeGuid.Substring(strVolumeGuid.IndexOf("{") + 1, strVolumeGuid.IndexOf("}") - strVolumeGuid.IndexOf("{") - 1);
                    string strTargetDirForMount = _mountFolder + strVolumeId;

                    // make sure mount directory exists
                    if (!Directory.Exists(strTargetDirForMount))
                    {
                        Directory.CreateDirectory(strTargetDirForMount);
                    }

                    if (SetVolumeMountPoint(strTargetDirForMount + @"\", strVolumeGuid))
                    {
                        lock (_deviceLock)
                        {
                            if (_devices.ContainsKey(devicePath))
                            {
                                _devices[devicePath] = strTargetDirForMount;
                            }
                            else
                            {
                                // The device was removed while mounting was in progress, so the
                                // fresh mount is undone at once rather than left without an entry.
                                try
                                {
                                    RemoveDevice(strTargetDirForMount);
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        break;

                    }
                    else
                    {
                        int code = Marshal.GetLastWin32Error();
                        // For this one error code the folder is still recorded as the mount point
                        // and retrying stops; any other failure retries after the sleep.
                        if (145 == code)
                        {
                            lock (_deviceLock)
                            {
                                if (_devices.ContainsKey(devicePath))
                                {
                                    _devices[devicePath] = strTargetDirForMount;
                                }
                            }
                            break;
                        }
                    }
                }
                Thread.Sleep(1000);
            }
        }

        private bool IsKnown(string devicePath)
        {
            lock (_deviceLock) return _devices.ContainsKey(devicePath);
        }

        private void RemoveDevice(string strVolumeMountPoint)
        {
            if (string.IsNullOrEmpty(strVolumeMountPoint))
            {
                return;
            }

            // Appends the trailing backslash, matching the form used when the mount point was set.
            DeleteVolumeMountPoint(strVolumeMountPoint + @"\");
        }
        #endregion

    }
}
