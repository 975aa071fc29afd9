/*
 * Copies fields from a received status item into one retained FormattedStatusData object.
 * Initialize registers that object once with the data center, through a getter that returns the
 * current instance. Update takes an integer list from the first data item and the ready status
 * byte from the third. It takes the arm switch string from the fourth item and four handoff values
 * from the fifth, and does not read the second item.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.Util;
using SecsGem.Core.ItemModel;
using SecsGem.Core.Utility;
using SecsGemSerial.Core.Model;

namespace SecsGemSerial.Core.Updater
{
    public class FormattedStatusUpdater : ItemDataUpdater
    {
        private const string VARIABLE_FORMATTED_STATUS_DATA = "FormattedStatusData";

        private FormattedStatusData storedData = new FormattedStatusData();
        private FormattedStatusData StoredData
        {
            get => storedData;
            set => storedData = value;
        }

        public override void Initialize()
        {
            // The flag makes repeated Initialize calls subscribe only once.
            if (!_initialized)
            {
                _initialized = true;
                DATA.Subscribe(ModuleName, VARIABLE_FORMATTED_STATUS_DATA, () => StoredData, SubscriptionAttribute.FLAG.SaveDB);
            }
        }

        public override bool Update(Item data, out string reason)
        {
            reason = string.Empty;
            var pm = ItemUtil.GetIntListPropertyValue(data.DataItems[0]);
            // With fewer than 20 entries, all eight list-derived fields keep their previous
            // values; entries beyond index 19 are ignored.
            if (pm.Count >= 20)
            {
                StoredData.MODE = (byte) pm[0];
                StoredData.PIP = (byte) pm[1];
                StoredData.HOMEST = (byte) pm[2];
                StoredData.FUNC = (EnumData.EnumFunction) pm[3];
                StoredData.ACSMODE = (byte) pm[4];
                StoredData.PRTST = (EnumData.EnumPortStatus) pm[7];
                // ECV and ALED come from the last two expected positions, 18 and 19.
                StoredData.ECV = (byte) pm[18];
                StoredData.ALED = (short) pm[19];
            }

            // These steps run whatever the list length was, and Update returns true even when
            // nothing from the list was applied.
            StoredData.RDYST = (EnumData.EnumReadyStatus) ItemUtil.GetBytePropertyValue(data.DataItems[2]);
            StoredData.ARM_SW = data.DataItems[3].GetValue();
            var pioInterface = ItemUtil.GetIntListPropertyValue(data.DataItems[4]);
            // The four handoff entries; a shorter list leaves the handoff fields unchanged.
            if (pioInterface.Count >= 4)
            {
                StoredData.PIO_LU = (byte) pioInterface[0];
                StoredData.PIO_LRDY = (byte) pioInterface[1];
                StoredData.PIO_URDY = (byte) pioInterface[2];
                StoredData.PIO_LOCK = (byte) pioInterface[3];
            }

            return true;
        }
    }
}
