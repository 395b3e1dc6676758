namespace DataVaultClient
{
    /// <summary>
    /// The base of every vault error. SubmitBug tells the catcher whether the error should go on as
    /// a bug report.
    /// </summary>
    public class DataVaultException : System.Exception
    {
        public DataVaultException(string message) : this(message, null, true) { }
        public DataVaultException(string message, System.Exception inner, bool submitBug) : base(message, inner)
        {
            SubmitBug = submitBug;
        }

        public bool SubmitBug { get; private set; }
    }
    /// <summary>
    /// Thrown when a file is larger than the vault accepts.
    /// </summary>
    public class FileTooLargeException : DataVaultException
    {
        /// <summary>
        /// Like a full vault, a file over the limit is the user's limit, so it is not reported.
        /// </summary>
        public FileTooLargeException() : base(null, null, false) { }
        public FileTooLargeException(string message) : base(message, null, false) { }
        public FileTooLargeException(string message, System.Exception inner) : base(message, inner, false) { }
        public FileTooLargeException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
    /// <summary>
    /// Thrown when the client attempts to perform an invalid move of a folder or file.
    /// </summary>
    public class InvalidVaultFolderMoveException : DataVaultException
    {
        /// <summary>
        /// Parameterless, message-only and message-plus-inner constructors pass true, so a move
        /// error is sent on as a bug report unless the four-argument form says otherwise.
        /// </summary>
        public InvalidVaultFolderMoveException() : base(null, null, true) { }
        public InvalidVaultFolderMoveException(string message) : base(message, null, true) { }
        public InvalidVaultFolderMoveException(string message, System.Exception inner) : base(message, inner, true) { }
        /// <summary>
        /// Only this overload lets the caller choose; pass false for a move the user simply wasn't
        /// allowed to make, so it isn't reported.
        /// </summary>
        public InvalidVaultFolderMoveException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
    /// <summary>
    /// Thrown when the client attempts to name a file or folder a name that is already in use.
    /// </summary>
    public class VaultFolderNameCollisionException : DataVaultException
    {
        /// <summary>
        /// A name clash defaults to being reported as a bug, the same as a bad move.
        /// </summary>
        public VaultFolderNameCollisionException() : base(null, null, true) { }
        public VaultFolderNameCollisionException(string message) : base(message, null, true) { }
        public VaultFolderNameCollisionException(string message, System.Exception inner) : base(message, inner, true) { }
        public VaultFolderNameCollisionException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
    /// <summary>
    /// Indicates a an error during vault setup or creation.
    /// </summary>
    public class VaultSetupException : DataVaultException
    {
        /// <summary>
        /// Setup failures default to automatic bug submission; use the four-argument constructor to
        /// suppress it.
        /// </summary>
        public VaultSetupException() : base(null, null, true) { }
        public VaultSetupException(string message) : base(message, null, true) { }
        public VaultSetupException(string message, System.Exception inner) : base(message, inner, true) { }
        public VaultSetupException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
    /// <summary>
    /// Thrown when a vault maintenance function (addUser, changePassword, etc...) fails
    /// </summary>
    public class VaultMaintenanceException : DataVaultException
    {
        /// <summary>
        /// Unlike the move, name-clash and setup errors, maintenance failures default to false and
        /// are not submitted unless asked.
        /// </summary>
        public VaultMaintenanceException() : base(null, null, false) { }
        public VaultMaintenanceException(string message) : base(message, null, false) { }
        public VaultMaintenanceException(string message, System.Exception inner) : base(message, inner, false) { }
        public VaultMaintenanceException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
    /// <summary>
    /// Thrown when a user attempts to complete an authorized action (deletion, permission change, etc...) without
    /// sufficient clearance. 
    /// </summary>
    public class UnauthorizedException : DataVaultException
    {
        /// <summary>
        /// Missing rights is an expected outcome, so the default is not to submit a bug report.
        /// </summary>
        public UnauthorizedException() : base(null, null, false) { }
        public UnauthorizedException(string message) : base(message, null, false) { }
        public UnauthorizedException(string message, System.Exception inner) : base(message, inner, false) { }
        public UnauthorizedException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
    /// <summary>
    /// Thrown when a user attempts to complete an filestream to the vault that would exceed the vault's size limit.
    /// </summary>
    public class VaultFullException : DataVaultException
    {
        /// <summary>
        /// A full store is a user-side limit, not a defect, so these constructors pass false for
        /// bug submission.
        /// </summary>
        public VaultFullException() : base(null, null, false) { }
        public VaultFullException(string message) : base(message, null, false) { }
        public VaultFullException(string message, System.Exception inner) : base(message, inner, false) { }
        public VaultFullException(string message, System.Exception inner, bool submitBug) : base(message, inner, submitBug) { }
    }
}
