namespace ShawshankLibrary.Models.DataVault
{
    /// <summary>
    /// Vault membership status
    /// </summary>
    public enum VaultMembershipStatus
    {
        /// <summary>
        /// Zero default means the status has not been determined yet, distinct from None.
        /// </summary>
        Unknown = 0,

        None,

        Demo,

        Paid
    }
}
