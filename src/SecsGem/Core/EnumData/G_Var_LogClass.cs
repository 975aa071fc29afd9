namespace SecsGem.Core.EnumData
{
    /// <summary>
    /// Settings of Logger's rolling log file: Log/ beside the program, a file a day.
    /// </summary>
    public static class G_Var_LogClass
    {
        public const string SGC_APPENDER = "SecsGemRollingFile";
        public const string SGC_LOGNAMESPACE = "SecsGem";
        public const string RollingMaximumFileSize = "10MB";
        public const string LOG_PATH = "Log/";
        public const string NEW_FILE_NAME = "SecsGemSerial";
        public const string DATE_PATTERN = "'_'yyyyMMdd'.log'";
    }
}
