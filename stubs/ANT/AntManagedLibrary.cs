// Stand-in for the ANT managed library and its ANT-FS host (not served; a USB stick): the members
// Cletus's AntFinder calls, backed by a simulated stick. The sensors in range are folders under
// $ANT_SENSORS (default /tmp/ant-sensors), each named by its ANT serial number (decimal) and holding
// "directory", the bytes of its ANT-FS directory. Compiled into Cletus.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace ANT_Managed_Library
{
    public static class ANT_ReferenceLibrary
    {
        public enum ChannelType : byte { BASE_Slave_Receive_0x00 = 0x00 }

        public enum ChannelTypeExtended : byte { Shared_Address_0x01 = 0x01 }

        public enum ANTMessageID : byte { BROADCAST_DATA_0x4E = 0x4E }
    }

    public class ANT_Response
    {
        public byte responseID;
        readonly byte[] payload;

        internal ANT_Response(byte responseID, byte[] payload)
        {
            this.responseID = responseID;
            this.payload = payload;
        }

        public byte[] getDataPayload()
        {
            return payload;
        }
    }

    internal static class Sensors
    {
        public static string Folder
        {
            get { return Environment.GetEnvironmentVariable("ANT_SENSORS") ?? "/tmp/ant-sensors"; }
        }

        public static uint[] InRange()
        {
            uint serial;
            if (!Directory.Exists(Folder))
                return new uint[0];
            return Directory.GetDirectories(Folder).Select(Path.GetFileName)
                .Where(name => uint.TryParse(name, out serial)).Select(uint.Parse).ToArray();
        }
    }

    public class ANT_Device : IDisposable
    {
        public delegate void DeviceResponseHandler(ANT_Response response);

        /// <summary>
        /// Handlers are discarded here, so no device response ever reaches a subscriber; the ANT
        /// library raises this event for messages from the stick.
        /// </summary>
        public event DeviceResponseHandler deviceResponse { add { } remove { } }

        readonly ANT_Channel[] channels = new ANT_Channel[8];

        /// <summary>
        /// Does nothing in this stub; the ANT library sends the key to the stick.
        /// </summary>
        public void setNetworkKey(byte netNumber, byte[] networkKey)
        {
        }

        public void enableRxExtendedMessages(bool enable)
        {
        }

        public ANT_Channel getChannel(int num)
        {
            return channels[num] ?? (channels[num] = new ANT_Channel());
        }

        public void Dispose()
        {
            foreach (var channel in channels.Where(c => c != null))
                channel.closeChannel();
        }
    }

    /// <summary>While open, raises one broadcast beacon (0x4E) per sensor in range each channel period.</summary>
    public class ANT_Channel
    {
        public delegate void ChannelResponseHandler(ANT_Response response);

        public event ChannelResponseHandler channelResponse;

        ushort period = 8192;
        Timer timer;

        public void assignChannelExt(ANT_ReferenceLibrary.ChannelType channelType, byte networkNumber, ANT_ReferenceLibrary.ChannelTypeExtended extended)
        {
        }

        public void setChannelID(ushort deviceNumber, bool pairingEnabled, byte deviceType, byte transmissionType)
        {
        }

        public void setChannelPeriod(ushort messagePeriod)
        {
            period = messagePeriod;
        }

        public void setChannelFreq(byte frequency)
        {
        }

        public void setChannelSearchTimeout(byte timeout)
        {
        }

        /// <summary>
        /// Any sensor folder is reported regardless of the channel ID, frequency and search timeout
        /// set before, which this stub ignores; the timer fires every period/32768 s, e.g. 8192
        /// gives 250 ms.
        /// </summary>
        public void openChannel()
        {
            int milliseconds = period * 1000 / 32768;
            timer = new Timer(_ => Beacons(), null, milliseconds, milliseconds);
        }

        public void closeChannel()
        {
            if (timer != null)
                timer.Dispose();
            timer = null;
        }

        void Beacons()
        {
            foreach (uint serial in Sensors.InRange())
            {
                byte[] payload = new byte[8];
                payload[0] = 0x51;
                BitConverter.GetBytes(serial).CopyTo(payload, 4);
                var handler = channelResponse;
                if (handler != null && timer != null)
                    handler(new ANT_Response((byte)ANT_ReferenceLibrary.ANTMessageID.BROADCAST_DATA_0x4E, payload));
            }
        }
    }
}

namespace ANT_Managed_Library.ANTFS
{
    public enum Response
    {
        ANTFS_RESPONSE_SUCCESS,
        ANTFS_RESPONSE_AUTH_AGENT_RESPONSE_AVAILABLE,
        ANTFS_RESPONSE_TRANSPORT_RX_SUCCESS,
        ANTFS_RESPONSE_AUTH_AGENT_SERIAL_NUMBER,
        ANTFS_RESPONSE_AUTH_AGENT_STRING,
        ANTFS_RESPONSE_AUTH_HOST_RANDOM,
        ANTFS_RESPONSE_AUTH_HOST_SERIAL,
        ANTFS_RESPONSE_AUTH_PROXIMITY_SEARCH_DONE
    }

    public enum State { ANTFS_STATE_IDLE, ANTFS_STATE_SEARCHING, ANTFS_STATE_AUTHENTICATION, ANTFS_STATE_TRANSPORT }

    public enum AuthenticationType { PASSTHROUGH }

    public class ANTFS_EventArgs : EventArgs
    {
        /// <summary>Null when the session has ended (the sensor was not found or it disconnected).</summary>
        public Response? responseCurrent;
    }

    /// <summary>
    /// An ANT-FS host session: finds a sensor by serial, authenticates, downloads its directory and
    /// then the sensor ends the session. Each step answers through OnResponse on a pool thread;
    /// a disposed host answers no more.
    /// </summary>
    public class ANTFS_Host : IDisposable
    {
        public event EventHandler<ANTFS_EventArgs> OnResponse;

        State state = State.ANTFS_STATE_IDLE;
        uint searchSerial;
        string sensor;
        byte[] transferData;

        public void SetDebugLogs(bool enable)
        {
        }

        public void AddSearchDevice(uint serialNumber, ushort deviceID, ushort manufacturerID)
        {
            searchSerial = serialNumber;
        }

        /// <summary>
        /// Succeeds or fails at once on whether the sensor folder exists, ignoring the radio
        /// frequencies, device number and link period passed.
        /// </summary>
        public void SearchForDevice(byte searchRF, byte connectRF, ushort deviceNumber, bool useRequestPage, int linkPeriod)
        {
            state = State.ANTFS_STATE_SEARCHING;
            sensor = Path.Combine(Sensors.Folder, searchSerial.ToString());
            if (Sensors.InRange().Contains(searchSerial))
            {
                state = State.ANTFS_STATE_AUTHENTICATION;
                Raise(Response.ANTFS_RESPONSE_SUCCESS);
            }
            else
            {
                state = State.ANTFS_STATE_IDLE;
                Raise(null);
            }
        }

        public State GetStatus()
        {
            return state;
        }

        public void GetFoundDeviceChannelID()
        {
        }

        public void GetFoundDeviceParameters()
        {
        }

        /// <summary>
        /// Always succeeds here, whatever type and timeout are passed.
        /// </summary>
        public void Authenticate(AuthenticationType type, int timeout)
        {
            state = State.ANTFS_STATE_TRANSPORT;
            Raise(Response.ANTFS_RESPONSE_AUTH_AGENT_RESPONSE_AVAILABLE);
        }

        public void EnablePing(bool enable)
        {
        }

        public void DownloadDirectory()
        {
            string directory = Path.Combine(sensor, "directory");
            transferData = File.Exists(directory) ? File.ReadAllBytes(directory) : new byte[0];
            Raise(Response.ANTFS_RESPONSE_TRANSPORT_RX_SUCCESS);
            Raise(null);
        }

        public byte[] GetTransferData()
        {
            return transferData;
        }

        public void Disconnect()
        {
            state = State.ANTFS_STATE_IDLE;
        }

        public void Dispose()
        {
            lock (pending)
            {
                disposed = true;
                pending.Clear();
            }
        }

        readonly Queue<Response?> pending = new Queue<Response?>();
        bool raising, disposed;

        // Steps are answered one after another on one pool thread, each after the previous handler returned.
        void Raise(Response? response)
        {
            lock (pending)
            {
                if (disposed)
                    return;
                pending.Enqueue(response);
                if (raising)
                    return;
                raising = true;
            }
            ThreadPool.QueueUserWorkItem(_ =>
            {
                while (true)
                {
                    Response? next;
                    lock (pending)
                    {
                        if (pending.Count == 0)
                        {
                            raising = false;
                            return;
                        }
                        next = pending.Dequeue();
                    }
                    var handler = OnResponse;
                    if (handler != null)
                        handler(this, new ANTFS_EventArgs { responseCurrent = next });
                }
            });
        }
    }
}
