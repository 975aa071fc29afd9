/*
 * Holds an online flag that Initialize registers once with the data center as On_Line. Update or
 * OnlineNotifier sets the flag to true. Update never clears it; only the Online setter can.
 */
using Torrozo.Core.Util;
using SecsGem.Core.ItemModel;
using Torrozo.Core.RT.DataCenter;

namespace SecsGemSerial.Core.Updater
{
    public class OnLineUpdater : ItemDataUpdater
    {
        private const string VARIABLE_ONLINE = "On_Line";
        private bool _online;

        public bool Online
        {
            get => _online;
            set => _online = value;
        }

        public override void Initialize()
        {
            if (!_initialized)
            {
                _initialized = true;
                DATA.Subscribe(ModuleName, VARIABLE_ONLINE, () => _online, SubscriptionAttribute.FLAG.SaveDB);
            }
        }

        public override bool Update(Item data, out string reason)
        {
            reason = string.Empty;
            // Any incoming item, whatever its content, counts as going online.
            _online = true;
            return true;
        }
    }
}
