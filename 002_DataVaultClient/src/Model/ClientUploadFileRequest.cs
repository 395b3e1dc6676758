namespace DataVaultClient.Model
{
    /// <summary>
    /// A file to upload. Setting Cancelled from another thread stops the upload at its next check.
    /// </summary>
    public class ClientUploadFileRequest : global::Utils.ICancellable
    {
        public string FilePath { get; set; }

        public bool Cancelled { get; set; }
    }
}
