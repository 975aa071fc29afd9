/*
 * Command acknowledge codes of S2F22, each text in Description.
 */
using System.ComponentModel;

namespace SecsGem.Core.SecsEnumData
{
    /// <summary>
    /// Command acknowledge of S2F22.
    /// </summary>
    public enum SecsCMDA
    {
        [Description("Command done")]
        Ok = 0,
        [Description("Command does not exist")]
        CommandNotExist = 1,
        [Description("Can not perform now")]
        CanNotPerformNow = 2
    }
}
