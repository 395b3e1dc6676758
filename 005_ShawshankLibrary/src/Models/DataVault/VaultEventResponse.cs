/*
 * Carries the outcome of a vault event back to whoever raised it: a success flag, an optional
 * exception and message, and, in the generic form, a returned value. The static instances cover
 * the common results, so callers get the same object back each time instead of a new one.
 */
namespace ShawshankLibrary.Models.DataVault
{
    public class VaultEventResponse
    {
        public bool Success { get; set; }
        public System.Exception Exception { get; set; }
        public string Message { get; set; }

        /// <summary>
        /// Returns the most specific text available: a non-empty Message first, then the
        /// exception's message, then a fixed fallback. Success is not checked, so a successful
        /// response with no message still yields the fallback.
        /// </summary>
        public string GetMessageFromFailure()
        {
            if (!string.IsNullOrEmpty(Message)) return Message;
            if (Exception != null) return Exception.Message;
            return "Unkown Problem";
        }

        public static readonly VaultEventResponse Successful = new VaultEventResponse() {Success = true};
        public static readonly VaultEventResponse Failed = new VaultEventResponse() { Success = false };
        public static readonly VaultEventResponse FailedNoListener = new VaultEventResponse() { Success = false, Message = "Failed; no event listeners bound!" };
    }

    public class VaultEventResponse<T> : VaultEventResponse
    {
        /// <summary>
        /// On the static instances Value keeps default(T), which is null for a list, so only
        /// responses built by a handler carry a usable value.
        /// </summary>
        public T Value;

        public static readonly VaultEventResponse<T> Successful = new VaultEventResponse<T>() { Success = true };
        public static readonly VaultEventResponse<T> Failed = new VaultEventResponse<T>() { Success = false };
        public static readonly VaultEventResponse<T> FailedNoListener = new VaultEventResponse<T>() { Success = false, Message = "Failed; no event listeners bound!" };
    }
}
