/*
 * Rebuilds one retained SmifData object from a status item, and Initialize registers it once with
 * the data center under the Constants.SMIFDATA name. Update reads the first data item as a wafer
 * map and the second as a list whose first entry is the wafer count. It reads the third item as
 * sixteen signal values. The map and count are stored before the signal length check, so a short
 * signal list returns false but leaves the new map and count in place.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGemSerial.Core.Exceptions;

namespace SecsGemSerial.Core.Updater
{
    public class StatusVariableUpdater : ItemDataUpdater
    {
        private const string VARIABLE_WAFER_COUNT = "Wafer_Count";
        private const string VARIABLE_WAFER_MAP = "Wafer_Map";
        private const string VARIABLE_E84_SIGNALS = "E84_Signals";
        private const string VARIABLE_SMIF_DATA = Constants.SMIFDATA;

        private Model.SmifData smifData = new Model.SmifData();

        public override void Initialize()
        {
            if (!_initialized)
            {
                _initialized = true;
                DATA.Subscribe(ModuleName, VARIABLE_SMIF_DATA, () => smifData, SubscriptionAttribute.FLAG.SaveDB);
            }
        }

        public override bool Update(Item data, out string reason)
        {
            reason = string.Empty;
            var waferMap = ItemUtil.GetIntListPropertyValue(data.DataItems[0]);
            // A new list replaces the old map on every call, so an empty first item yields an
            // empty map rather than the previous one.
            smifData.WaferMap = new System.Collections.Generic.List<EnumData.EnumSlot>();

            for (int i = 0; i < waferMap.Count; i++)
            {
                // A C# enum cast keeps an integer with no named EnumSlot member unchanged rather
                // than rejecting it.
                smifData.WaferMap.Add((EnumData.EnumSlot) waferMap[i]);
            }

            var count = ItemUtil.GetIntListPropertyValue(data.DataItems[1]);
            // An empty count list keeps the previous wafer count.
            if (count.Count > 0)
            {
                smifData.WaferCount = count[0];
            }

            var e84Sigs = ItemUtil.GetIntListPropertyValue(data.DataItems[2]);
            if (e84Sigs.Count < 16) return false;

            // A fresh object on each successful call means no flag carries over from an earlier
            // update; entries past index 15 are ignored.
            smifData.E84Signals = new Model.E84Signals();
            smifData.E84Signals.Valid = e84Sigs[0] == 1 ? true : false;
            smifData.E84Signals.CS0 = e84Sigs[1] == 1 ? true : false;
            smifData.E84Signals.CS1 = e84Sigs[2] == 1 ? true : false;
            smifData.E84Signals.TR_REQ = e84Sigs[3] == 1 ? true : false;
            smifData.E84Signals.L_REQ = e84Sigs[4] == 1 ? true : false;
            smifData.E84Signals.U_REQ = e84Sigs[5] == 1 ? true : false;
            smifData.E84Signals.READY = e84Sigs[6] == 1 ? true : false;
            smifData.E84Signals.BUSY = e84Sigs[7] == 1 ? true : false;
            smifData.E84Signals.COMPT = e84Sigs[8] == 1 ? true : false;
            smifData.E84Signals.CONT = e84Sigs[9] == 1 ? true : false;
            smifData.E84Signals.HO_AVBL = e84Sigs[10] == 1 ? true : false;
            smifData.E84Signals.ES = e84Sigs[11] == 1 ? true : false;
            smifData.E84Signals.VA = e84Sigs[12] == 1 ? true : false;
            smifData.E84Signals.AM_AVBL = e84Sigs[13] == 1 ? true : false;
            smifData.E84Signals.VS0 = e84Sigs[14] == 1 ? true : false;
            smifData.E84Signals.VS1 = e84Sigs[15] == 1 ? true : false;

            return true;
        }
    }
}
