namespace SecsGemSerial.Core
{
    public static class Function
    {
        /// <summary>
        /// No text: an empty reason, tag or result.
        /// </summary>
        public const string NONE = "";
    }
}
