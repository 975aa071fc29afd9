using System.ComponentModel;

namespace SecsGem.Core.SecsEnumData
{
    /// <summary>
    /// Acknowledge of the tag read reply S4F102.
    /// </summary>
    public enum SecsACK1
    {
        [Description("Tag read done")]
        SecsACK1Ok = 0,
        [Description("No tag data to read")]
        SecsACK1NoData = 1
    }
}
