/*
 * Builds an unsent PUT request that uploads one numbered part of a multipart upload to the
 * configured object store; the caller supplies the signed Authorization value and its date.
 */
using System.Net;
using System.IO;
using Utils;

namespace DataVaultClient.Utils
{
    public class AmazonUtils
    {
        public static HttpWebRequest BuildUploadPartRequest(string objectKey, string bucket, string uploadId, int partNumber, long partSize, string date, int timeout, string auth, string md5 = "")
        {
            string S3Uri = DataVaultClient.Properties.Settings.Default.ObjectStoreUri;
            // For bucket "b", key "k", part 3 and upload id "u" this gives
            // "b/k?partNumber=3&uploadId=u".
            string subResource = bucket + "/" + objectKey + "?partNumber=" + partNumber + "&uploadId=" + uploadId;
            string postURL = S3Uri + subResource;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(postURL);
            request.Method = "PUT";
            request.ContentLength = partSize;
            request.KeepAlive = false;
            // With buffering off and ContentLength fixed, the caller must write exactly partSize
            // bytes.
            request.AllowWriteStreamBuffering = false;
            request.AllowAutoRedirect = false;
            request.Headers["x-amz-date"] = date;
            // The overall timeout is double the read/write timeout, so 30000 gives 60000.
            request.Timeout = timeout * 2;
            request.ReadWriteTimeout = timeout;
            request.Headers.Add("Authorization", auth);          
            request.Headers.Add("Content-MD5", md5);

            return request;
        }
    }
}
