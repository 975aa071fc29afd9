namespace SecsGemSerial.Core.Exceptions
{
    public static class Constants
    {
        public const string DEFAULT_SECS_NAME = "SecsGemSerial";
        public const string DEFAULT_DEVICE_VERSION = "1.0.0";

        /// <summary>
        /// The data center name under which StatusVariableUpdater publishes the SmifData.
        /// </summary>
        public const string SMIFDATA = "Smif_Data";

        /// <summary>
        /// Joins the LCD lines of a tag read; the same separator WriteTag splits on.
        /// </summary>
        public const string LCD_MESSAGE_SEPARATOR = ";";

        // Keys "S{stream}F{function}", as the updater and notifier factories build them.
        public const string S1F2_STREAM_FUNCTION = "S1F2";
        public const string S1F4_STREAM_FUNCTION = "S1F4";
        public const string S1F6_STREAM_FUNCTION = "S1F6";
        public const string S2F22_STREAM_FUNCTION = "S2F22";
        public const string S3F28_STREAM_FUNCTION = "S3F28";
        public const string S4F102_STREAM_FUNCTION = "S4F102";
        public const string S2F41_STREAM_FUNCTION = "S2F41";
        public const string S2F49_STREAM_FUNCTION = "S2F49";
        public const string S2F37_STREAM_FUNCTION = "S2F37";
    }

    public static class DataAccessType
    {
        /// <summary>
        /// The side that starts the link with S1F1; SecsGemSerial compares Type with "H" for a host.
        /// </summary>
        public const string Equipment = "E";
    }
}
