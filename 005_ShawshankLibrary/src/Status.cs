namespace ShawshankLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// The object indicates the returned status when testing something
    /// </summary>
    public enum Status : int
    {
        /// <summary>
        /// The task is on our side and we believe it was successful
        /// </summary>
        Success,

        /// <summary>
        /// The returned reply indicates the attempt failed
        /// </summary>
        Failed,

        /// <summary>
        /// There was an exception error while trying.
        /// Either the code has a bug or the communcation failed to return results
        /// </summary>
        ExceptionError
    }
}
