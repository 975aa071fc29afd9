/*
 * Reads the second data item as an integer and reports it to the attached equipment as an event,
 * skipping the call when none is attached.
 */
using SecsGem.Core;
using SecsGem.Core.Utility;

namespace SecsGemSerial.Core.Notifier
{
    public class EventNotifier : ItemDataNotifier
    {
        public override void Notify(SecsMessage message)
        {
            int value = ItemUtil.GetIntPropertyValue(message.Data.DataItems[1]);
            SerialEquipment?.NotifyEvent(value);
        }
    }
}
