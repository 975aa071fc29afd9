namespace SecsGem.Core.EnumData
{
    /// <summary>
    /// The label Logger puts before a message: the level, or the kind of message.
    /// </summary>
    public enum LogFormat
    {
        Way,
        Equipment,
        Host,
        Buffer
    }
}
