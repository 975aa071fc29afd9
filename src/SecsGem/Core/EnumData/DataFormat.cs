namespace SecsGem.Core.EnumData
{
    /// <summary>
    /// SECS-II item format codes (octal in the standard); the format byte holds the code in its
    /// upper 6 bits and the count of length bytes in its lower 2.
    /// </summary>
    public enum DataFormat
    {
        List = 0x00,
        Binary = 0x08,
        ASCII = 0x10,
        I1 = 0x19,
        I2 = 0x1A,
        U2 = 0x2A
    }
}
