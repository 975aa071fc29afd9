/*
 * Groups the wafer map, wafer count and signal flags that StatusVariableUpdater rebuilds from each
 * status message and registers as one data-center variable.
 */
using System.Collections.Generic;
using SecsGemSerial.Core.EnumData;

namespace SecsGemSerial.Core.Model
{
    public class SmifData
    {
        private E84Signals e84Signals;
        private List<EnumSlot> waferMap;
        private int waferCount;
        public E84Signals E84Signals
        {
            get => e84Signals;
            set => e84Signals = value;
        }

        public List<EnumSlot> WaferMap
        {
            get => waferMap;
            set => waferMap = value;
        }
        public int WaferCount { get => waferCount; set => waferCount = value; }
    }

}
