/*
 * Passes the third data item's value to the attached equipment as an alarm, and does nothing when
 * no equipment is attached.
 */
using SecsGem.Core;
using SecsGem.Core.ItemModel;

namespace SecsGemSerial.Core.Notifier
{
    public class AlarmNotifier : ItemDataNotifier
    {
        public override void Notify(SecsMessage message)
        {
            Item item = message.Data.DataItems[2];
            SerialEquipment?.NotifyAlarm(item.GetValue());
        }
    }
}
