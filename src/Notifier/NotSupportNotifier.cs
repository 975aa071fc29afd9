/*
 * Accepts any message and ignores it, leaving equipment and state untouched.
 */
using SecsGem.Core;

namespace SecsGemSerial.Core.Notifier
{
    public class NotSupportNotifier : ItemDataNotifier
    {
        public override void Notify(SecsMessage message)
        {
            //nothing
        }
    }
}
