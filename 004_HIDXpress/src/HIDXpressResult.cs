/*
 * Status codes from byte 1 of a device reply; HIDRead and HIDWrite return them as ints, with OK
 * meaning success.
 */
namespace HIDXpress
{
    public class HIDXpressResult
    {
        public const int OK = 0;
        public const int INVALID_ID = 1;
        public const int ACCESS_DENIED = 2;
        public const int WRONG_TYPE = 3;
        public const int OUT_OF_RANGE = 4;
        public const int BAD_CRC = 5;
        public const int NOT_SUPPORTED = 6;
        public const int UNKNOWN_ERROR = 7;

    }
}
