/*
 * Carrier action acknowledge codes of S3F28, each with its text in its Description attribute.
 */
using System.ComponentModel;

namespace SecsGem.Core.SecsEnumData
{
    /// <summary>
    /// Carrier action acknowledge of S3F28.
    /// </summary>
    public enum SecsCAACK
    {
        [Description("Acknowledged")]
        Ok = 0,
        [Description("Invalid command")]
        InvalidCommand = 1,
        [Description("Can not perform now")]
        CanNotPerformNow = 2,
        [Description("Invalid data or argument")]
        InvalidData = 3
    }
}
