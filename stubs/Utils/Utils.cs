// Stand-in for the maker's Utils library (not served): only the members DataVaultClient calls, each
// doing the real work (copying with progress and cancelling, gzip, MD5, retries, reachability).
// Compiled into DataVaultClient.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Utils.Delegates;

namespace Utils.Delegates
{
    /// <summary>Progress of a transfer: bytes done, bytes in all, bytes since the last call.</summary>
    public delegate void ProgressDelegate(long current, long total, long delta, string message);
}

namespace Utils
{
    /// <summary>What a long copy or send checks to stop early.</summary>
    public interface ICancellable
    {
        bool Cancelled { get; }
    }

    public static class StreamExtensions
    {
        const int BufferSize = 81920;

        /// <summary>
        /// Copies count bytes starting at offset (the source is moved there when it can seek), reporting
        /// progress after each buffer and stopping when cancel says so. flush pushes each buffer on.
        /// </summary>
        public static void BufferedCopyTo(this Stream source, Stream destination, int count, long offset, bool flush,
            ProgressDelegate progress, ICancellable cancel)
        {
            if (source.CanSeek)
                source.Seek(offset, SeekOrigin.Begin);
            byte[] buffer = new byte[BufferSize];
            long done = 0;
            int read;
            while (done < count && (cancel == null || !cancel.Cancelled) &&
                (read = source.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done))) > 0)
            {
                destination.Write(buffer, 0, read);
                if (flush)
                    destination.Flush();
                done += read;
                if (progress != null)
                    progress(done, count, read, "");
            }
        }

        /// <summary>The MD5 of count bytes from offset (all that follows it when count is negative).</summary>
        public static byte[] BufferedMD5(this Stream stream, long offset = 0, long count = -1, ProgressDelegate progress = null)
        {
            stream.Seek(offset, SeekOrigin.Begin);
            long total = count < 0 ? stream.Length - offset : count;
            using (var md5 = MD5.Create())
            {
                byte[] buffer = new byte[BufferSize];
                long done = 0;
                int read;
                while (done < total && (read = stream.Read(buffer, 0, (int)Math.Min(buffer.Length, total - done))) > 0)
                {
                    md5.TransformBlock(buffer, 0, read, null, 0);
                    done += read;
                    if (progress != null)
                        progress(done, total, read, "");
                }
                md5.TransformFinalBlock(buffer, 0, 0);
                return md5.Hash;
            }
        }

        /// <summary>Gzips the stream into path; keeps the copy and answers true only when it is smaller.</summary>
        public static bool CompressIfSmaller(this Stream stream, string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            stream.Seek(0, SeekOrigin.Begin);
            using (var file = File.Create(path))
            {
                using (var gzip = new GZipStream(file, CompressionMode.Compress, true))
                    stream.CopyTo(gzip);
                if (file.Length < stream.Length)
                    return true;
            }
            File.Delete(path);
            return false;
        }

        /// <summary>Writes the stream to path, expanded when it holds gzip data.</summary>
        public static void UncompressIfNeeded(this Stream stream, string path)
        {
            stream.Seek(0, SeekOrigin.Begin);
            bool gzipped = stream.ReadByte() == 0x1F && stream.ReadByte() == 0x8B;
            stream.Seek(0, SeekOrigin.Begin);
            using (var file = File.Create(path))
            {
                if (gzipped)
                    using (var gzip = new GZipStream(stream, CompressionMode.Decompress, true))
                        gzip.CopyTo(file);
                else
                    stream.CopyTo(file);
            }
        }
    }

    public static class WebExtensions
    {
        /// <summary>
        /// Sends the request, trying again up to tries times in all while it fails without an answer from
        /// the server, unless cancelled; wait pauses a second between tries.
        /// </summary>
        public static WebResponse SendWithRetry(this WebRequest request, int tries, bool wait, ICancellable cancel)
        {
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    return request.GetResponse();
                }
                catch (WebException e)
                {
                    if (e.Response != null || attempt >= tries || (cancel != null && cancel.Cancelled))
                        throw;
                    if (wait)
                        Thread.Sleep(1000);
                }
            }
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>The message of the exception and of each inner one, with the stack traces when asked.</summary>
        public static string GetErrorMessage(this Exception exception, bool withStackTrace)
        {
            var text = new StringBuilder();
            for (Exception e = exception; e != null; e = e.InnerException)
            {
                text.AppendLine(e.GetType().Name + ": " + e.Message);
                if (withStackTrace && e.StackTrace != null)
                    text.AppendLine(e.StackTrace);
            }
            return text.ToString();
        }
    }

    public static class HashCryptUtils
    {
        public static string ConvertToHuman(byte[] hash)
        {
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }

        public static string ConvertToBase64(byte[] hash)
        {
            return Convert.ToBase64String(hash);
        }
    }

    public static class Network
    {
        /// <summary>True when a network is up that can reach the address (loopback needs none).</summary>
        public static bool IsConnected(Uri address, bool resolve)
        {
            if (resolve)
            {
                try { Dns.GetHostAddresses(address.Host); }
                catch (SocketException) { return false; }
            }
            return address.IsLoopback || NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>True when a TCP connection to the address's host and port opens within five seconds.</summary>
        public static bool CanConnectTo(string address)
        {
            var uri = new Uri(address);
            using (var client = new TcpClient())
            {
                try
                {
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(5000) && client.Connected;
                }
                catch (AggregateException)
                {
                    return false;
                }
            }
        }
    }
}
