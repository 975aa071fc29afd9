namespace SecsGem.Core.SecsEnumData
{
    /// <summary>
    /// Mode byte of the tag read request S4F101.
    /// </summary>
    public enum TagReadMode
    {
        Transfer = 0x01
    }

    /// <summary>
    /// Mode byte of the tag write request S4F103.
    /// </summary>
    public enum TagWriteMode
    {
        Element = 0x01
    }
}
