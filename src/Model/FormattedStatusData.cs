/*
 * Carries one snapshot of status values that FormattedStatusUpdater fills from a received item and
 * registers with the data center as FormattedStatusData.
 */
namespace SecsGemSerial.Core.Model
{
    public class FormattedStatusData
    {
        public byte MODE { get; set; }
        public byte PIP { get; set; }
        public byte HOMEST { get; set; }
        public EnumData.EnumFunction FUNC { get; set; }
        public byte ACSMODE { get; set; }
        /// <summary>
        /// Get-only properties have no setter, so they keep their initial values (0, except ARMTYP)
        /// after construction.
        /// </summary>
        public byte LFUNC { get; }
        public byte GPST { get; }
        /// <summary>
        /// PRTST comes from index 7 of the status list; the updater skips indices 5 and 6.
        /// </summary>
        public EnumData.EnumPortStatus PRTST { get; set; }
        public byte ELUP { get; }
        public byte PLDN { get; }
        public byte MARMUP { get; }
        public byte MARMDN { get; }
        public byte TILUP { get; }
        public byte ELDN { get; }
        public byte PLUP { get; }
        public byte SWPOS { get; }
        public byte DIPSW { get; }
        public byte ARMTYP { get; } = 20;
        public byte ECV { get; set; }
        public short ALED { get; set; }
        public short XPOS { get; }
        public short YPOS { get; }
        public short ELPOS { get; }
        public short TLRPOS { get; }
        public EnumData.EnumReadyStatus RDYST { get; set; }
        /// <summary>
        /// The updater stores the fourth data item's value here as an unparsed string.
        /// </summary>
        public string ARM_SW { get; set; }
        public byte PIO_LU { get; set; }
        public byte PIO_LRDY { get; set; }
        public byte PIO_URDY { get; set; }
        public byte PIO_LOCK { get; set; }
    }
}
