using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using HIDXpress;
using ShawshankLibrary;

namespace Shawshank
{
    /// <summary>
    /// Polls the HID units once a second: a new unit becomes a Device whose parameters are read, a
    /// unit that is gone stops functioning, and a failed read goes to the status callback.
    /// </summary>
    public class DeviceDetection
    {
        readonly Dictionary<string, Device> devices = new Dictionary<string, Device>();
        DeviceStatusDelegate status;
        volatile bool running;
        Thread thread;

        /// <param name="created">A unit was found; its Device is new.</param>
        /// <param name="removed">A unit was unplugged.</param>
        /// <param name="ready">A unit's parameters were read for the first time.</param>
        /// <param name="status">Reading a unit failed.</param>
        public void StartDeviceLoop(DeviceDelegate created, DeviceDelegate removed, DeviceDelegate ready, DeviceStatusDelegate status)
        {
            this.status = status;
            running = true;
            thread = new Thread(() =>
            {
                // The ready callback counts into World.Metrics, which Initialize creates.
                World.WaitForInitialize();
                while (running)
                {
                    Poll(created, removed, ready, status);
                    for (int i = 0; i < 10 && running; i++)
                        Thread.Sleep(100);
                }
            }) { IsBackground = true, Name = "DeviceDetection" };
            thread.Start();
        }

        public void StopDeviceLoop()
        {
            running = false;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(5000);
        }

        /// <summary>Reads a unit's parameters again, off the calling thread; a failure goes to the status callback.</summary>
        public void Refresh(Device device)
        {
            Run(device, device.Refresh);
        }

        /// <summary>Blinks a unit's LED, off the calling thread; a failure goes to the status callback.</summary>
        public void Identify(Device device)
        {
            Run(device, device.Identify);
        }

        public void Run(Device device, Action action)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    status(device, e.Message, e);
                }
            });
        }

        void Poll(DeviceDelegate created, DeviceDelegate removed, DeviceDelegate ready, DeviceStatusDelegate status)
        {
            HIDXpressDevice[] units = HIDXpressManager.GetDevices();
            foreach (string path in devices.Keys.Where(p => units.All(u => u.Path != p)).ToList())
            {
                Device gone = devices[path];
                devices.Remove(path);
                gone.Functioning = false;
                gone.Hid.Close();
                removed(gone);
            }
            foreach (HIDXpressDevice unit in units.Where(u => !devices.ContainsKey(u.Path)))
            {
                var device = new Device(unit);
                devices[unit.Path] = device;
                created(device);
                try
                {
                    device.Refresh();
                    ShawshankLibrary.World.Blacklist.Mark(device);
                    ready(device);
                }
                catch (Exception e)
                {
                    status(device, e.Message, e);
                }
            }
        }
    }
}
