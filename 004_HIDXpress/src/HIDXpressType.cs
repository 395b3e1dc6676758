namespace HIDXpress
{
    /// <summary>
    /// Type tags that begin each value payload: HIDWrite puts one in the first payload byte, and
    /// HIDRead switches on reply byte 2 to decode the bytes after it.
    /// </summary>
    public class HIDXpressType
    {
        public const byte NULL = 0;
        public const byte U8 = 1;
        public const byte I8 = 2;
        public const byte U16 = 3;
        public const byte I16 = 4;
        public const byte U32 = 5;
        public const byte I32 = 6;
        public const byte U64 = 7;
        public const byte I64 = 8;
        public const byte CSTRING = 9;
        public const byte BUFFER = 10;
        public const byte ENUM = 11;
        public const byte BOOL = 12;
        public const byte DATETIME = 13;

    }
}
