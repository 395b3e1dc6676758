/*
 * Product key states; NotChecked has value zero, so an unset field defaults to it.
 */
namespace ShawshankLibrary
{
    public enum ProductKeyStatus : int
    {
        NotChecked,

        Valid,

        Invalid,

        MaxedOut,

        MissingRegistration
    }
}
