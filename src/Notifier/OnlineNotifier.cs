/*
 * Marks the shared OnLineUpdater singleton online on any message, without reading the message or
 * SerialEquipment.
 */
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGemSerial.Core.Updater;

namespace SecsGemSerial.Core.Notifier
{
    public class OnlineNotifier : ItemDataNotifier
    {
        public override void Notify(SecsMessage message)
        {
            Singleton<OnLineUpdater>.Instance.Online = true;
        }
    }
}
