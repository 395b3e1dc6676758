namespace Cletus
{
    /// <summary>
    /// The device's vendor request numbers, sent in the request field of each control transfer.
    /// </summary>
    public enum RequestCode : byte
    {
        Init = 1,
        Get = 2,
        Put = 3,
        FlashRead = 4,
        FlashWrite = 5,
        Serialize = 6,
        Calibrate = 7,
        PipeRead = 8
    }
}
