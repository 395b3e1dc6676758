using System;
using System.IO;
using System.Diagnostics;
using System.Threading;
using Utils;
using DataVaultClient.Utils;
using DataVaultClient.Properties;
using DataVaultClient.Service;
using DataVaultClient.Model;
using System.Collections.Generic;
using System.Net;
using Utils.Delegates;

namespace DataVaultClient
{
    public class Client : IDisposable
    {
        #region Variables

        /// <summary>
        /// 2147483648 bytes is 2 GiB. GetAccountInfo overwrites it with the vault's own limit.
        /// </summary>
        private long _MaxFileSize = 2147483648L;
        public string GroupIdentiferMissing = "Group Identifier is not specified.";
        private string _ClientName = "DataVaultClient";
        /// <summary>
        /// Milliseconds, so 600000 is 10 minutes. Single uploads use six times this value as the
        /// total request timeout.
        /// </summary>
        private int _HttpTimeout = 600000; //10 minutes to get a list of files
        /// <summary>
        /// Compressed working copies are written here under random names, and every new Client
        /// clears this folder.
        /// </summary>
        private string _TempDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + Path.DirectorySeparatorChar + "ActiLife" + Path.DirectorySeparatorChar + "DataVault" + Path.DirectorySeparatorChar + "Temp";

        /// <summary>
        /// Static so it is shared by every Client in the process. It records the connection limit
        /// seen before any Client raised it, and stays at zero until the first constructor runs.
        /// </summary>
        private static int OriginalConnectionLimit = 0; //Tracking this to revert back to original on the aspnet.config or app.config
        #endregion

        #region Properties

        public string GroupIdentifier { get; set; }

        public string ClientName
        {
            get { return _ClientName; }
            set { _ClientName = value; }
        }

        public int HttpTimeout
        {
            get { return _HttpTimeout; }
            set { _HttpTimeout = value; }
        }

        public string TempDirectory { get => _TempDirectory; set => _TempDirectory = value; }

        public long MaxFileSize
        {
            get { return _MaxFileSize; }
            set { _MaxFileSize = value; }
        }
        #endregion

        /// <summary>
        /// Uses an empty group identifier, so every call that checks GroupIdentifier throws until
        /// the property is set.
        /// </summary>
        public Client() : this("", Settings.Default.PartThreads)
        {
        }

        public Client(string groupIdentifier) : this(groupIdentifier, Settings.Default.PartThreads)
        {
        }

        public Client(string groupIdentifier, int partThreads)
        {
            GroupIdentifier = groupIdentifier;

            // Only the first constructor records the process-wide limit, so that later Clients
            // measure against the original and not against a value already raised.
            if (OriginalConnectionLimit == 0)
            {
                OriginalConnectionLimit = ServicePointManager.DefaultConnectionLimit;
            }
            // Raise the limit by partThreads only while it is below the recorded original plus
            // partThreads. For example, with an original of 2 and 4 part threads, the first Client
            // lifts it to 6 and later Clients leave it at 6.
            if (ServicePointManager.DefaultConnectionLimit < partThreads + OriginalConnectionLimit)
            {
                ServicePointManager.DefaultConnectionLimit += partThreads;
            }

            //Remove out our temp files
            if (Directory.Exists(TempDirectory))
            {
                DirectoryInfo di = new DirectoryInfo(TempDirectory);
                foreach (var fi in di.GetFiles())
                {
                    try
                    {
                        fi.Delete();
                    }
                    catch (Exception)
                    {
                        // Outside a debugger, a file or folder that cannot be deleted is skipped
                        // and the constructor carries on.
                        if (Debugger.IsAttached) throw;
                    }
                }
                foreach (var fi in di.GetDirectories())
                {
                    try
                    {
                        fi.Delete(true);
                    }
                    catch (Exception)
                    {
                        if (Debugger.IsAttached) throw;
                    }
                }
            }
        }

        #region Api Methods
        /// <summary>
        /// Downloads a file from the specified vault. This method is synchronous.
        /// </summary>
        /// <param name="f">A S3File instance created from a previously listed file.</param>
        /// <param name="destinationPath">The folder on disk where this file should be saved to.</param>
        /// <param name="progHandler">A progress handler to use.</param>
        public void DownloadFile(S3File f, string destinationPath, ProgressDelegate progHandler)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            HttpWebRequest request = null;

            // Bytes first go to a sibling ".part" file, so the destination is only replaced once
            // the whole body has arrived.
            string filename = destinationPath + ".part";

            try
            {
                //First we get an http request ready.
                client = new DataVaultServiceClient();
                DownloadFileRequest dfr = new DownloadFileRequest() { GroupIdentifier = GroupIdentifier, File = f };
                DownloadFileResponse dresp = client.StartDownloadFile(dfr);
                HandleServiceResponse(dresp);

                request = (HttpWebRequest)WebRequest.Create(dresp.PresignedURL);
                request.Timeout = HttpTimeout;
                request.ReadWriteTimeout = HttpTimeout;

                //Next we send the request and begin pulling bytes off from the other side
                using (var resp = request.SendWithRetry(3, true, null))
                using (Stream src = resp.GetResponseStream())
                using (FileStream dest = new FileStream(filename, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None))
                {
                    // OpenOrCreate can reopen a ".part" file left by an earlier attempt, so it is
                    // truncated before writing.
                    dest.SetLength(0);
                    // Content-Length is converted to an int, so a body over int.MaxValue bytes
                    // makes this conversion throw.
                    int expectedSize = Convert.ToInt32(resp.Headers["Content-Length"]);
                    src.BufferedCopyTo(dest, expectedSize, 0, false, progHandler, null);
                    // Different original and stored sizes mean the vault holds a compressed copy,
                    // which is expanded straight into destinationPath while the ".part" stream is
                    // still open.
                    if (f.OriginalFileSize != f.StoredFileSize)
                    {
                        dest.UncompressIfNeeded(destinationPath);
                    }
                }

                //Clean up and move stuff around
                if (f.OriginalFileSize != f.StoredFileSize)
                {
                    File.Delete(filename);
                }
                else
                {
                    //We need to remove our destination path that exists so we can move it
                    File.Delete(destinationPath);
                    //We can simply move the stream
                    File.Move(filename, destinationPath);
                }

                //Now we've downloaded it, we need to evict
                CompleteDownloadRequest cdr = new CompleteDownloadRequest() { GroupIdentifier = GroupIdentifier, DownloadID = dresp.DownloadID };
                HandleServiceResponse(client.CompleteDownload(cdr));
            }
            finally
            {
                if (request != null)
                {
                    // Aborting the request in every case frees its pooled connection, even when
                    // reading the response failed partway through.
                    request.Abort();
                }
                if (client != null)
                {
                    client.Close();
                }
            }
        }

        /// <summary>
        /// Upload a file to the specified vault in parts. 
        /// This method is synchronous and will break the specified file into X number of parts 
        /// uploading Y number of parts at a time. 
        /// </summary>
        /// <param name="folder">The vault folder identifier. Null or empty string will be in the root.</param>
        /// <param name="file">The file details to upload.</param>
        /// <param name="partSizeBytes">Number of bytes for each part</param>
        /// <param name="partThreads">Number of threads uploading 'partSize' chunks</param>
        public void UploadFileMultipart(ClientUploadFileRequest file, VaultFolder folder, int partSizeBytes = -1, int partThreads = -1, ProgressDelegate progHandler = null)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }
            if (file == null)
            {
                throw new ArgumentNullException("file", "File request model cannot be null.");
            }
            if (string.IsNullOrEmpty(file.FilePath))
            {
                throw new ArgumentException("File path is null!", "file.FilePath");
            }
            if (!File.Exists(file.FilePath))
            {
                throw new FileNotFoundException("File path does not exist", file.FilePath);
            }
            // A value of -1 means use the configured settings. The part size is in MiB, so 8 gives
            // 8388608 bytes.
            if (partSizeBytes == -1)
            {
                partSizeBytes = Settings.Default.PartSizeMB * 1024 * 1024;
            }
            if (partThreads == -1)
            {
                partThreads = Settings.Default.PartThreads;
            }

            DataVaultServiceClient service = null;
            int partsToUpload = 0;
            int partsRunning = 0;
            int fileId = 0;
            int exceptionsHit = 0;
            object exceptionLock = new object();
            var workingFilePath = "";

            StartMultipartRequest startRequest = null;
            StartMultipartResponse startMultipartResp = null;
            AutoResetEvent waitForAllParts = new AutoResetEvent(false);
            SortedDictionary<int, string> etags = new SortedDictionary<int, string>();

            try
            {
                //First get an http put request ready.
                service = new DataVaultServiceClient();
                FileInfo fileInfo = new FileInfo(file.FilePath);
                FileInfo workingFile = fileInfo;

                //If the file is less than a part, just use the regular upload instead
                if (fileInfo.Length <= Settings.Default.PartSizeMB * 1024 * 1024)
                {
                    //Use non multipart as file is small
                    UploadFile(file, folder, progHandler);
                    return;
                }
                //Make a copy so we can delete it at the end
                workingFilePath = TempDirectory + Path.DirectorySeparatorChar + Guid.NewGuid().ToString().Replace("-", "");

                //Also if it's smaller uncompressed, just upload that.
                if (!file.Cancelled)
                {
                    using (var orig = new FileStream(file.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // The working file switches to the compressed copy only when compression
                        // made it smaller. Otherwise the original file is uploaded as it is.
                        if (orig.CompressIfSmaller(workingFilePath))
                        {
                            workingFile = new FileInfo(workingFilePath);
                        }
                    }

                }

                //How many times will we iterate?
                int iterations = (int)workingFile.Length / partSizeBytes;

                //If there's any remainder, then we need one more
                if (workingFile.Length % partSizeBytes > 0) iterations++;

                // Zero iterations can only come from an empty file, and the multipart service is
                // never started for one.
                if (workingFile.Length == 0 || iterations == 0)
                {
                    throw new DataVaultException("No parts to upload or file is zero bytes.");
                }

                //Setup the request then confirm that we need the multipart
                startRequest = new StartMultipartRequest()
                {
                    GroupIdentifier = GroupIdentifier,
                    Filename = fileInfo.Name,
                    Client = ClientName,
                    Folder = folder,
                    OriginalFileSize = fileInfo.Length,
                    StoredFileSize = workingFile.Length,
                    PartSize = partSizeBytes,
                    ClientFullPath = fileInfo.FullName,
                    UserName = Environment.UserName,
                    Computer = Environment.MachineName
                };
                if (!file.Cancelled)
                {
                    // The stored MD5 hash is part of the object key for every part and for
                    // completion, so it must be computed before any part is authorized.
                    using (var md5 = new FileStream(workingFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        startRequest.StoredMd5hash = HashCryptUtils.ConvertToHuman(md5.BufferedMD5());
                    }
                }

                //get and send the original md5 hash
                if (!file.Cancelled)
                {
                    // Equal lengths mean compression was not used, so the stored hash is reused
                    // instead of reading the file a second time.
                    if (fileInfo.Length != workingFile.Length)
                    {
                        //calculate our other md5
                        using (var md5 = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            startRequest.OriginalMd5hash = HashCryptUtils.ConvertToHuman(md5.BufferedMD5());
                        }
                    }
                    else
                    {
                        startRequest.OriginalMd5hash = startRequest.StoredMd5hash;
                    }
                }


                //Start the upload process by calling the service. Returns the list of presigned urls etc to use
                if (!file.Cancelled)
                {
                    startMultipartResp = service.StartMultipartUpload(startRequest);
                    HandleServiceResponse(startMultipartResp);
                }

                //Now it's time to upload, watching for status requests
                if (!file.Cancelled && startMultipartResp != null && startMultipartResp.Status != RequestStatus.FileExists)
                {
                    WaitCallback uploadPart = null;

                    fileId = startMultipartResp.FileID;
                    lock (etags)
                    {
                        etags.Clear();
                    }
                    Interlocked.Exchange(ref partsToUpload, iterations);
                    // Allows at most partThreads parts in flight at once. Each part's finally
                    // block releases one slot.
                    Semaphore throttler = new Semaphore(partThreads, partThreads);

                    //to send to our partprogresscallback which just adds the current part's length
                    int totalSize = (int)workingFile.Length;
                    int uploadedSize = 0;

                    //Callback for progress updates from outside. Thread safe
                    ProgressDelegate partProgressCallback = (long current, long total, long delta, string s) =>
                    {
                        if (progHandler != null)
                        {
                            Interlocked.Add(ref uploadedSize, (int)delta);
                            progHandler(uploadedSize, totalSize, delta, "");
                        }
                    };

                    for (var partCount = 0; partCount < iterations; partCount++)
                    {
                        // Blocks until a slot frees up, so the check for errors and cancellation
                        // below sees the result of parts that have already finished.
                        throttler.WaitOne();

                        // Once any part has failed, no more parts are queued. The wait is
                        // signalled here only if nothing is still running, because otherwise the
                        // last running part signals it.
                        if (exceptionsHit > 0)
                        {
                            if (partsRunning == 0)
                            {
                                waitForAllParts.Set();
                            }
                            break;  //Break from the loop 
                        }
                        else if (file.Cancelled)
                        {
                            if (partsRunning == 0)
                            {
                                waitForAllParts.Set();
                            }
                            break;  //Break from the loop 
                        }
                        else
                        {
                            Interlocked.Increment(ref partsRunning);
                            // One WaitCallback is built and reused for every part. The part index
                            // is passed as the state object.
                            if (uploadPart == null)
                            {
                                uploadPart = new WaitCallback((o) =>
                                {
                                    var part = (int)o;
                                    //Now we have to filestream partSizeBytes bytes starting at partSizeBytes * part
                                    var partNumber = part + 1;
                                    // With 8 MiB parts, index 2 starts at byte 16777216, and the
                                    // last part is cut to whatever bytes remain.
                                    var offset = part * partSizeBytes;
                                    var size = Math.Min(partSizeBytes, (int)workingFile.Length - offset);
                                    FileStream fs = null;
                                    string hash = null;
                                    HttpWebRequest httpRequest = null;
                                    HttpWebResponse response = null;
                                    try
                                    {
                                        // Each part opens its own read-only stream with
                                        // FileShare.Read, so parts running in parallel never share
                                        // a file position.
                                        fs = new FileStream(workingFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read);

                                        //Get the md5 hash of the new fs
                                        hash = HashCryptUtils.ConvertToBase64(fs.BufferedMD5(offset, size, null));

                                        //Authorize for the part, this allows us to add the part month and year to it, plus ourselves to the log.
                                        AuthorizePartRequest apr = new AuthorizePartRequest() { ObjectKey = GroupIdentifier + "/" + startRequest.StoredMd5hash, GroupIdentifier = GroupIdentifier, PartNumber = partNumber, MD5 = hash, FileId = fileId };
                                        var presignauth = service.AuthorizePart(apr);
                                        HandleServiceResponse(presignauth);

                                        // The object key is the group identifier and the stored
                                        // MD5 hash, and it must match the key sent at completion.
                                        httpRequest = AmazonUtils.BuildUploadPartRequest(GroupIdentifier + "/" + startRequest.StoredMd5hash, presignauth.bucketname, presignauth.uploadid, partNumber, size, presignauth.partdate, HttpTimeout, presignauth.authorization, hash);
                                        //Dump the data to the stream and get the response
                                        try
                                        {
                                            using (Stream writeStream = httpRequest.GetRequestStream())
                                            {
                                                fs.BufferedCopyTo(writeStream, size, offset, true, partProgressCallback, file);

                                                if (file.Cancelled)
                                                {
                                                    httpRequest.Abort();
                                                }
                                                else
                                                {
                                                    response = (HttpWebResponse)httpRequest.SendWithRetry(3, true, file);

                                                    //Lock etags as we're updating it
                                                    lock (etags)
                                                    {
                                                        // Part number and ETag pairs are gathered under the
                                                        // lock. The SortedDictionary keeps them in part
                                                        // order for completion, whatever order the parts
                                                        // finish in.
                                                        etags.Add(partNumber, response.Headers["ETag"]);
                                                    }
                                                }
                                            }
                                        }
                                        catch (WebException)
                                        {
                                            // A WebException caused by cancelling (the Abort
                                            // above) is swallowed. Any other WebException goes to
                                            // the outer handler and counts as a failed part.
                                            if (!file.Cancelled)
                                            {
                                                throw;
                                            }
                                        }


                                        //Now we tell the web service the part is complete and get a new auth for the next
                                        if (!file.Cancelled)
                                        {
                                            CompletePartRequest cpr = new CompletePartRequest() { FileId = fileId, PartNumber = partNumber, GroupIdentifier = GroupIdentifier };
                                            var presigncomplete = service.CompletePart(cpr);
                                            HandleServiceResponse(presigncomplete);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // The lock makes sure only the first failed part is
                                        // reported. Later failures are only counted.
                                        lock (exceptionLock)
                                        {
                                            if (++exceptionsHit == 1)
                                            {
                                                FogBugzHelper.SendToFogBugz(e, "Multipart Upload Failed");
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (fs != null)
                                        {
                                            fs.Dispose();
                                        }
                                        if (httpRequest != null)
                                        {
                                            httpRequest.Abort();
                                        }

                                        // The slot is released before the counters change, so the
                                        // queuing loop can move on even if this part failed.
                                        throttler.Release();
                                        Interlocked.Decrement(ref partsToUpload);
                                        // The wait is signalled either when every planned part has
                                        // finished or when nothing is left running. The loop may
                                        // stop early, leaving partsToUpload above zero.
                                        if (partsToUpload == 0)
                                        {
                                            waitForAllParts.Set();
                                        }

                                        Interlocked.Decrement(ref partsRunning);
                                        if (partsRunning == 0)
                                        {
                                            waitForAllParts.Set();
                                        }
                                    }
                                });
                            }
                            ThreadPool.QueueUserWorkItem(uploadPart, partCount);
                        }
                    }
                    //Then we need to wait until the operation is done. The event is also set whenever
                    //the running count touches zero between queued parts, so the count is checked again.
                    while (Volatile.Read(ref partsRunning) > 0)
                    {
                        waitForAllParts.WaitOne();
                    }

                    if (!file.Cancelled)
                    {
                        // After any failed part the whole file is sent again as a single upload,
                        // and any error from that upload reaches the caller.
                        if (exceptionsHit > 0)
                        {
                            if (service != null)
                            {
                                service.Close();
                            }
                            //We hit an error. Try the non multipart approach. If also failed then giveup.
                            UploadFile(file, folder, progHandler);
                        }
                        else
                        {
                            //Complete the upload now
                            CompleteMultipartRequest cmr = new CompleteMultipartRequest() { ObjectKey = GroupIdentifier + "/" + startRequest.StoredMd5hash, PartsAndEtags = new Dictionary<int, string>(etags), UploadId = startMultipartResp.UploadID, GroupIdentifier = GroupIdentifier, FileID = fileId };
                            var presignuploadcompletion = service.CompleteMultipartUpload(cmr);
                            HandleServiceResponse(presignuploadcompletion);
                        }
                    }
                }
            }
            finally
            {
                if (service != null)
                {
                    service.Close();
                }
                // Deleting the temp copy is best effort and must not hide an exception from the
                // upload.
                if (!string.IsNullOrEmpty(workingFilePath))
                {
                    try
                    {
                        File.Delete(workingFilePath);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Use the non multipart upload of a file to the specified vault. This method is synchronous.
        /// </summary>
        /// <param name="folder">The vault folder identifier. Null or empty string will be in the root.</param>
        /// <param name="file">The file details to upload.</param>
        public void UploadFile(ClientUploadFileRequest file, VaultFolder folder, ProgressDelegate progHandler)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }
            if (file == null)
            {
                throw new ArgumentNullException("file", "File request model cannot be null.");
            }
            if (string.IsNullOrEmpty(file.FilePath))
            {
                throw new ArgumentException("File path is null!", "file.FilePath");
            }
            if (!File.Exists(file.FilePath))
            {
                throw new FileNotFoundException("File path does not exist", file.FilePath);
            }

            DataVaultServiceClient client = null;
            HttpWebRequest httpRequest = null;
            HttpWebResponse response = null;
            string etag = null;
            string workingFilePath = "";
            StartUploadRequest startUploadRequest = null;
            StartUploadResponse startUploadResponse = null;

            //The strings to be prep'd
            string md5 = "";

            try
            {
                client = new DataVaultServiceClient();

                FileInfo fileInfo = new FileInfo(file.FilePath);
                FileInfo workingFile = fileInfo;

                //Also if it's smaller uncompressed, just upload that.
                if (!file.Cancelled && fileInfo.Length > 0L)
                {
                    workingFilePath = TempDirectory + Path.DirectorySeparatorChar + Guid.NewGuid().ToString().Replace("-", "");
                    using (var orig = new FileStream(file.FilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        if (orig.CompressIfSmaller(workingFilePath))
                        {
                            workingFile = new FileInfo(workingFilePath);
                        }
                    }

                }

                // The same stream is read twice: once by the hash and once by the copy. The copy
                // starts at offset 0 and does not rely on the stream's position.
                using (var workingStream = new FileStream(workingFile.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    //Get the md5hash.
                    if (!file.Cancelled)
                    {
                        md5 = HashCryptUtils.ConvertToHuman(workingStream.BufferedMD5());
                    }

                    //begin the upload reques
                    if (!file.Cancelled)
                    {
                        startUploadRequest = new StartUploadRequest()
                        {
                            GroupIdentifier = GroupIdentifier,
                            ObjectKey = GroupIdentifier + "/" + md5,
                            Filename = fileInfo.Name,
                            Folder = folder,
                            StoredMd5hash = md5,
                            ClientFullPath = fileInfo.FullName,
                            Client = ClientName,
                            OriginalFileSize = fileInfo.Length,
                            UserName = Environment.UserName,
                            Computer = Environment.MachineName,
                            StoredFileSize = workingFile.Length
                        };
                    }

                    //get and send the original md5 hash
                    if (!file.Cancelled)
                    {
                        if (fileInfo.Length != workingFile.Length)
                        {
                            //calculate our other md5
                            using (var md5s = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                            {
                                startUploadRequest.OriginalMd5hash = HashCryptUtils.ConvertToHuman(md5s.BufferedMD5());
                            }
                        }
                        else //it's the same file
                        {
                            startUploadRequest.OriginalMd5hash = startUploadRequest.StoredMd5hash;
                        }
                    }

                    if (!file.Cancelled)
                    {
                        startUploadResponse = client.StartUpload(startUploadRequest);
                        HandleServiceResponse(startUploadResponse);
                    }

                    if (!file.Cancelled && startUploadResponse != null && startUploadResponse.Status != RequestStatus.FileExists)
                    {
                        httpRequest = (HttpWebRequest)WebRequest.Create(startUploadResponse.PresignedURL);
                        httpRequest.Method = "PUT";
                        // KeepAlive is off, so a long PUT does not hold a pooled connection
                        // afterwards.
                        httpRequest.KeepAlive = false;
                        // The total request timeout is six times HttpTimeout, giving a whole-file
                        // PUT longer to run than a single read or write.
                        httpRequest.Timeout = HttpTimeout * 6;
                        httpRequest.ReadWriteTimeout = HttpTimeout;
                        httpRequest.ContentLength = workingFile.Length;
                        //dump the data to the stream and get the response
                        try
                        {
                            using (Stream writeStream = httpRequest.GetRequestStream())
                            {
                                workingStream.BufferedCopyTo(writeStream, (int)workingStream.Length, 0, false, progHandler, file);

                                if (file.Cancelled)
                                {
                                    httpRequest.Abort();
                                }
                                else
                                {
                                    response = (HttpWebResponse)httpRequest.SendWithRetry(3, true, file);
                                    // The quotes around the ETag are removed before it is sent as
                                    // the stored MD5 hash at completion.
                                    etag = response.Headers["ETag"].Replace("\"", "");
                                }
                            }
                        }
                        catch (WebException)
                        {
                            // A WebException caused by cancelling is swallowed. Any other
                            // WebException is rethrown to the caller.
                            if (!file.Cancelled)
                            {
                                throw;
                            }
                        }

                        //Complete the upload now
                        if (!file.Cancelled)
                        {
                            CompletePresignedRequest completePresignedRequest = new CompletePresignedRequest() { FileID = startUploadResponse.FileID, GroupIdentifier = GroupIdentifier, Storedmd5 = etag };
                            var completePresignResponse = client.CompleteUpload(completePresignedRequest);
                            HandleServiceResponse(completePresignResponse);
                        }
                    }
                }

            }
            finally
            {
                if (httpRequest != null)
                {
                    httpRequest.Abort();
                }

                if (client != null)
                {
                    client.Close();
                }
                if (!string.IsNullOrEmpty(workingFilePath))
                {
                    try
                    {
                        File.Delete(workingFilePath);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Lists files in the specified vault based on the provided filters. This method is synchronous.
        /// </summary>
        /// <param name="lastFileUpdated">Set to the last date a file was updated from cache.</param>
        /// <param name="lastFolderUpdated">Set to the last date a folder was updated in the cache.</param>
        /// <param name="folder">The folder for which the files will be listed from.</param>
        /// <returns>All relevant files and folders from cache.</returns>
        public ListFilesResponse ListFiles(DateTime? lastFileUpdated = null, DateTime? lastFolderUpdated = null, VaultFolder folder = null)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            ListFilesResponse resp = null;

            try
            {
                client = new DataVaultServiceClient();

                ListFilesRequest request = new ListFilesRequest() { GroupIdentifier = GroupIdentifier, LastFileUpdated = lastFileUpdated, LastFolderUpdated = lastFolderUpdated, Folder = folder };
                resp = client.ListFiles(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// Gets complete account information about this particular account. 
        /// This method is synchronous.
        /// </summary>
        /// <returns>Account info specific for this vault.</returns>
        public GetAccountInfoResponse GetAccountInfo()
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            GetAccountInfoResponse resp = null;

            try
            {
                client = new DataVaultServiceClient();

                Request request = new Request() { GroupIdentifier = GroupIdentifier };
                resp = client.GetAccountInfo(request);
                // MaxFileSize is set from the response before its status is checked, so it changes
                // even when HandleServiceResponse goes on to throw.
                MaxFileSize = resp.MaxFileSizeInBytes;
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// Deletes files that have been selected from the local vault. 
        /// This method is synchronous.
        /// </summary>
        /// <param name="f">The remote file to remove.</param>
        /// <returns></returns>
        public Response RemoveFile(S3File f)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response delResp = null;

            try
            {
                client = new DataVaultServiceClient();

                DeleteFileRequest request = new DeleteFileRequest() { GroupIdentifier = GroupIdentifier, Files = new S3File[] { f } };
                delResp = client.DeleteFiles(request);
                HandleServiceResponse(delResp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return delResp;
        }

        /// <summary>
        /// Checks whether or not the vault has already been setup. 
        /// </summary>
        /// <returns>True of the remote vault has been setup already.</returns>
        public bool IsVaultSetup()
        {
            DataVaultServiceClient client = null;
            IsVaultSetupResponse setupResp = null;

            try
            {
                client = new DataVaultServiceClient();
                Request request = new Request() { GroupIdentifier = GroupIdentifier };
                setupResp = client.IsVaultSetup(request);
            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }

            // Returns true only when the call succeeded and the service reports the vault as set
            // up.
            return (setupResp.Status == RequestStatus.Success && setupResp.IsSetup);
        }

        /// <summary>
        /// Checks whether there is a remote connection.
        /// </summary>
        /// <returns>True if a connection exists.</returns>
        public bool IsConnectedToInternet()
        {
            // This service client is never closed. Only its endpoint address is used, for the two
            // reachability checks.
            DataVaultServiceClient client = new DataVaultServiceClient();
            return global::Utils.Network.IsConnected(client.Endpoint.ListenUri, false) && global::Utils.Network.CanConnectTo(client.Endpoint.ListenUri.ToString());
        }

        /// <summary>
        /// Checks whether a file by a given name already exists in the current cloud vault.
        /// </summary>
        /// <param name="fileName">A file path, whether it be on disk or just a filename is fine.</param>
        /// <param name="folder">The folder to use. Defaults to the root.</param>
        /// <returns>True if there is a matching file in the vault with either the same path or the same 
        /// path and md5 checksum.</returns>
        public bool FileExists(string fileName, VaultFolder folder = null)
        {
            DataVaultServiceClient client = null;
            FileExistsResponse fileExistResp = null;

            try
            {
                client = new DataVaultServiceClient();
                FileExistsRequest request = new FileExistsRequest() { GroupIdentifier = GroupIdentifier, Filename = fileName, Folder = folder };
                fileExistResp = client.FileExists(request);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            // Only a failed status goes to HandleServiceResponse, which always throws for anything
            // other than Success or FileExists.
            if (fileExistResp.Status != RequestStatus.Success)
            {
                HandleServiceResponse(fileExistResp);
            }

            return fileExistResp.FileExists;
        }

        /// <summary>
        /// Setup the remote vault.
        /// </summary>
        /// <returns>The complete setup response details.</returns>
        public Response SetupVault()
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }
            DataVaultServiceClient client = null;
            Response setupResp = null;

            try
            {
                client = new DataVaultServiceClient();
                SetupVaultRequest sv = new SetupVaultRequest() { GroupIdentifier = GroupIdentifier, UserName = Environment.UserName, Computer = Environment.MachineName };
                setupResp = client.SetupVault(sv);
                HandleServiceResponse(setupResp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }

            return setupResp;
        }
        #endregion

        #region Helper Classes

        /// <summary>
        /// Maps each service status to an exception type. Success and FileExists return normally,
        /// and every other status throws.
        /// </summary>
        private static void HandleServiceResponse(Response r)
        {
            switch (r.Status)
            {
                //Since the forward proxy is for both ActiLife and DataVaultClient
                //within AL, we need to mask some messages from the user.
                case RequestStatus.FileExists:
                case RequestStatus.Success:
                    return;
                case RequestStatus.FileTooLarge:
                    throw new FileTooLargeException(r.Message);
                case RequestStatus.Maintenance:
                    throw new VaultMaintenanceException(r.Message);
                case RequestStatus.SetupVaultFailed:
                    throw new VaultSetupException(r.Message);
                case RequestStatus.NotAuthorized:
                    throw new UnauthorizedException(r.Message);
                case RequestStatus.OutOfSpace:
                    throw new VaultFullException(r.Message);
                case RequestStatus.InvalidFolderMove:
                    throw new InvalidVaultFolderMoveException(r.Message);
                case RequestStatus.FolderNameCollision:
                    throw new VaultFolderNameCollisionException(r.Message);
                case RequestStatus.InvalidExtension:
                case RequestStatus.ThirdPartyException:
                case RequestStatus.UndeleteFailed:
                default:
                    //handle in default
                    throw new DataVaultException(r.Status + ": " + r.Message);
            }
        }
        #endregion

        public void Dispose()
        {

        }

        #region Folder and Move and Rename

        /// <summary>
        /// Creates a folder underneath the given parent folder
        /// </summary>
        public Response CreateFolder(VaultFolder newParentFolder, string newFolderName)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response resp = null;

            try
            {
                client = new DataVaultServiceClient();
                CreateFolderRequest request = new CreateFolderRequest() { GroupIdentifier = GroupIdentifier, Name = newFolderName, Parent = newParentFolder, UserName = Environment.UserName, Computer = Environment.MachineName };
                resp = client.CreateFolder(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// Deletes the given folders and files recursively
        /// </summary>
        public Response DeleteFolders(VaultFolder[] folders)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response resp = null;

            try
            {
                client = new DataVaultServiceClient();
                DeleteFolderRequest request = new DeleteFolderRequest() { GroupIdentifier = GroupIdentifier, Folders = folders };
                resp = client.DeleteFolders(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// Moves the given folders and files recursively, needs a destination reference, which can be null for the root
        /// </summary>
        public Response MoveFolders(VaultFolder destinationFolderId, VaultFolder[] folders)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response resp = null;

            try
            {
                client = new DataVaultServiceClient();
                MoveFolderRequest request = new MoveFolderRequest() { GroupIdentifier = GroupIdentifier, NewParent = destinationFolderId, Folders = folders };
                resp = client.MoveFolders(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// Moves a given files, with a destination folder
        /// </summary>
        public Response MoveFiles(VaultFolder destinationFolderId, S3File[] files)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response resp = null;

            try
            {
                client = new DataVaultServiceClient();
                MoveFileRequest request = new MoveFileRequest() { GroupIdentifier = GroupIdentifier, NewFolder = destinationFolderId, Files = files };
                resp = client.MoveFiles(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// Folder with a new name set should be passed in to rename it
        /// </summary>
        public Response RenameFolder(VaultFolder folder)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response resp = null;

            try
            {
                client = new DataVaultServiceClient();
                RenameFolderRequest request = new RenameFolderRequest() { GroupIdentifier = GroupIdentifier, Folder = folder };
                resp = client.RenameFolder(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        /// <summary>
        /// File with a new name set should be passed in to rename it
        /// </summary>
        public Response RenameFile(S3File file)
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            Response resp = null;

            try
            {
                client = new DataVaultServiceClient();
                RenameFileRequest request = new RenameFileRequest() { GroupIdentifier = GroupIdentifier, File = file };
                resp = client.RenameFile(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }

        #endregion

        /// <summary>
        /// Number of bytes free in the vault
        /// </summary>
        public long FreeSpaceInVault()
        {
            var info = GetAccountInfo();
            // GetAccountInfo has already thrown for most failure statuses. A FileExists status or
            // a disabled account falls through and reports zero free bytes.
            if (info.Status == RequestStatus.Success)
            {
                if (info.AccountInfo.Enabled)
                {
                    // This can be negative if the used space is over the limit, because the result
                    // is not clamped.
                    return info.AccountInfo.SizeLimitBytes - info.AccountInfo.SpaceUsedBytes;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Get folder structure an instance
        /// </summary>
        /// <returns>The "GetFolderStructureResponse".</returns>
        public GetFolderStructureResponse GetFolderStructure()
        {
            if (string.IsNullOrEmpty(GroupIdentifier))
            {
                throw new DataVaultException(GroupIdentiferMissing);
            }

            DataVaultServiceClient client = null;
            GetFolderStructureResponse resp = null;

            try
            {
                client = new DataVaultServiceClient();

                Request request = new Request() { GroupIdentifier = GroupIdentifier };
                resp = client.GetFolderStructure(request);
                HandleServiceResponse(resp);

            }
            finally
            {
                if (client != null)
                {
                    client.Close();
                }
            }
            return resp;
        }
    }
}
