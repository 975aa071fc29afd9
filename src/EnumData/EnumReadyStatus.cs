using System.Linq;

namespace SecsGemSerial.Core.EnumData
{
    /// <summary>
    /// PortReady status signals when the PLU ready to process a request from the hosts. 
    /// PortReady = PLU_Ready_To_Load  or PLU_Ready_To_Unload or  PLU_Ready_To_Load_Unload or  PLU_Ready_To_Unload_Load
    /// </summary>
    public enum EnumReadyStatus
    {
        /// <summary>
        /// Values 1 to 3 cover the load, unload and combined ready states; 3 also stands for the
        /// unload-then-load state in the trailing comment, which has no member of its own.
        /// </summary>
        PLUSNotReady = 0,  //PortUnReady.
        PLUSReadyToLoad = 1, //PLU_READY_TO_LOAD: This signals when PLU is ready for load. Pod is with the FM side of the port.
        PLUSReadyToUnLoad = 2, //PLU_READY_TO_UNLOAD: This signals when PLU is ready for unload. Pod is clamped at the Port.
        PLUSReadyToLoadUnload = 3  //PLU_READY_TO_LOAD_UNLOAD: This signals when PLU is ready or load.  Pod is with the FM side of the port.
        //PLU_READY_TO_UNLOAD_LOAD: This signals when PLU is ready for unload.  Pod is clamped at the Port.
    }
}
