/*
 * Drives one ANT device through a scan, search and connect cycle. BeginScan opens a receive
 * channel, and broadcasts with a matching first payload byte become AntRecords, kept once per
 * serial number, with RecordAdded raised for each new serial. Search hands a chosen serial to an
 * ANT-FS host, whose responses lead through authentication and directory download. A null or
 * unhandled response disposes the host and restarts scanning. State must be Idle for BeginScan or
 * Search and Scanning for EndScan, so a scanning caller must call EndScan before Search.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;

using ANT_Managed_Library;
using ANT_Managed_Library.ANTFS; 

namespace Cletus {
    public class AntFinder : IDisposable {
        protected ANT_Device device_;
        protected ANT_Channel finderChannel_;
        /// <summary>
        /// Holds one record per serial number via AntRecordComparer; both GetRecords and the
        /// channel handler lock on the set itself before touching it.
        /// </summary>
        protected HashSet<AntRecord> list_;

        public enum AntState { Idle, Scanning, Searching, Connected };

        public event Action<AntRecord, AntFinder> RecordAdded;

        protected ANTFS_Host host_;

        public AntState State {
            get { return state_; }
            // Every assignment raises StateChanged, even when the value is unchanged; the
            // constructor writes state_ directly, so construction raises no event.
            set {
                state_ = value;
                OnStateChanged();
            }
        }
        AntState state_;

        const int ANTFS_CHANNEL = 0;

        public AntFinder() {
            state_ = AntState.Idle;
            list_ = new HashSet<AntRecord>(new AntRecordComparer());
        }

        protected virtual void OnRecordAdded(AntRecord r) {
            if (RecordAdded != null) RecordAdded(r, this);
        }

        public event Action<AntFinder> StateChanged;

        protected virtual void OnStateChanged() {
            if (StateChanged != null) StateChanged(this);
        }

        public virtual void BeginScan() {
            byte[] ANTFSKey = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

            if (state_ != AntState.Idle) throw new DeviceException("The ANT device is in the wrong state.");

            // A new device is created on every scan and EndScan disposes it; DisconnectHost also
            // comes through here to resume scanning.
            device_ = new ANT_Device();
            device_.deviceResponse += new ANT_Device.DeviceResponseHandler(DeviceResponseHandler);
            device_.setNetworkKey(0, ANTFSKey);
            device_.enableRxExtendedMessages(true);
            finderChannel_ = device_.getChannel(ANTFS_CHANNEL);
            finderChannel_.channelResponse += new ANT_Channel.ChannelResponseHandler(ChannelResponseHandler);
            finderChannel_.assignChannelExt(ANT_ReferenceLibrary.ChannelType.BASE_Slave_Receive_0x00,
                                     0x00, ANT_ReferenceLibrary.ChannelTypeExtended.Shared_Address_0x01);
            finderChannel_.setChannelID(0x0000, false, 0x01, 0x05);
            finderChannel_.setChannelPeriod(4096);
            finderChannel_.setChannelFreq(50);
            finderChannel_.setChannelSearchTimeout(255);
            finderChannel_.openChannel();

            State = AntState.Scanning;
        }

        public virtual void EndScan() {
            if (state_ != AntState.Scanning) throw new DeviceException("The ANT device is in the wrong state.");

            finderChannel_.closeChannel();

            device_.Dispose();
            device_ = null;

            State = AntState.Idle;
        }

        /// <summary>
        /// Copies the set into an array first, under the set's lock, so enumerating is unaffected
        /// when the receive handler changes the set later.
        /// </summary>
        public IEnumerable<AntRecord> GetRecords() {
            // As this is an iterator, the snapshot is taken when enumeration starts, not when
            // GetRecords is called.
            AntRecord[] tmp;
            lock (list_) {
                tmp = new AntRecord[list_.Count];
                list_.CopyTo(tmp);
            }

            foreach (var r in tmp)
                yield return r;
        }

        protected uint _searchSN = 0xFFFFFFFF;

        public void Search(uint sn) {
            if (state_ != AntState.Idle) throw new DeviceException("The ANT device is in the wrong state.");

            if (null != host_) DisconnectHost();

            State = AntState.Searching;

            host_ = new ANTFS_Host();
            if (Debugger.IsAttached) host_.SetDebugLogs(true);
            host_.OnResponse += AntFsResponseHandler;
            host_.AddSearchDevice(sn, 5759, 17228);
            // Results of the search come back through AntFsResponseHandler.
            host_.SearchForDevice(50, 255, 0, true, 3000);

            _searchSN = sn;
        }


        protected virtual void DeviceResponseHandler(ANT_Response response) {
        }

        protected virtual void ChannelResponseHandler(ANT_Response response) {
            if (response.responseID == (byte)ANT_ReferenceLibrary.ANTMessageID.BROADCAST_DATA_0x4E) {
                byte rc = response.getDataPayload()[0];

                if (0x51 == rc) {
                    // Payload bytes 4 to 7 become the serial number, read by BitConverter in the
                    // machine's byte order.
                    var record = new AntRecord(BitConverter.ToUInt32(response.getDataPayload(), 4));

                    bool isNew;
                    lock (list_) {
                        isNew = !list_.Contains(record);

                        // HashSet.Add keeps an existing equal element, so the old record is
                        // removed first to store the new one with its fresh LastBeaconTime.
                        list_.Remove(record);
                        list_.Add(record);
                    }

                    // Raised outside the lock, and only the first time a serial number is seen.
                    if (isNew) OnRecordAdded(record);
                }
            }

        }

        protected virtual void AntFsResponseHandler(object sender, ANTFS_EventArgs args) {

            if (null == args.responseCurrent) {
                DisconnectHost();
                return;
            }

            // A subclass returning true consumes the response and skips the switch below.
            if (HandleAntFSResponse(sender, args))
                return;

            switch (args.responseCurrent) {
                // After a successful search the found device is queried and pass-through
                // authentication requested; its outcome arrives as a later response.
                case Response.ANTFS_RESPONSE_SUCCESS:
                    host_.GetStatus();
                    host_.GetFoundDeviceChannelID();
                    host_.GetFoundDeviceParameters();
                    host_.Authenticate(AuthenticationType.PASSTHROUGH, 10000);
                    break;

                case Response.ANTFS_RESPONSE_AUTH_AGENT_RESPONSE_AVAILABLE:
                    // Marks the link Connected and starts the directory download, whose data
                    // arrives as TRANSPORT_RX_SUCCESS.
                    host_.EnablePing(true);
                    State = AntState.Connected;
                    host_.DownloadDirectory();
                    break;

                case Response.ANTFS_RESPONSE_TRANSPORT_RX_SUCCESS:
                    HandleTransferData(host_.GetTransferData());
                    break;

                case ANT_Managed_Library.ANTFS.Response.ANTFS_RESPONSE_AUTH_AGENT_SERIAL_NUMBER:
                case ANT_Managed_Library.ANTFS.Response.ANTFS_RESPONSE_AUTH_AGENT_STRING:
                case ANT_Managed_Library.ANTFS.Response.ANTFS_RESPONSE_AUTH_HOST_RANDOM:
                case ANT_Managed_Library.ANTFS.Response.ANTFS_RESPONSE_AUTH_HOST_SERIAL:
                case ANT_Managed_Library.ANTFS.Response.ANTFS_RESPONSE_AUTH_PROXIMITY_SEARCH_DONE:
                // Every other response, the listed authentication ones included, ends the session
                // and restarts scanning.
                default:
                    DisconnectHost();
                    break;
            }
        }

        /// <summary>
        /// Hook for subclasses; the base ignores the data, and the caller above does not use the
        /// return value.
        /// </summary>
        protected virtual bool HandleTransferData(byte[] d)  {
            return false;
        }

        protected virtual bool HandleAntFSResponse(object sender, ANTFS_EventArgs args) {
            return false;
        }


        protected void DisconnectHost() {
            if (null != host_) {
                // Disconnect is sent only while the host reports the transport state; the host is
                // disposed either way.
                if (ANT_Managed_Library.ANTFS.State.ANTFS_STATE_TRANSPORT == host_.GetStatus())
                    host_.Disconnect();
                host_.Dispose();
                host_ = null;
            }

            // State goes to Idle first because BeginScan throws otherwise; the cycle ends back at
            // Scanning.
            State = AntState.Idle;
            BeginScan();
        }

        #region IDisposable Members

        public bool Disposed
        {
            get;
            set;
        }

        /// <summary>
        /// Releases host and device and sets Disposed; State keeps its last value and no event is
        /// raised.
        /// </summary>
        public virtual void Dispose()
        {
            if (null != host_) host_.Dispose();
            host_ = null;
            if (null != device_) device_.Dispose();
            device_ = null;
            Disposed = true;
        }

        #endregion
    }
}
