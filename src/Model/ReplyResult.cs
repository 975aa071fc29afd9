/*
 * Pairs an integer result code, which is -1 until set, with a reason string that is null until
 * set.
 */
namespace SecsGemSerial.Core.Model
{
    public class ReplyResult
    {
        private int result = -1;
        public int Result
        {
            get => result;
            set => result = value;
        }
        private string reason;
        public string Reason
        {
            get => reason;
            set => reason = value;
        }
    }
}
