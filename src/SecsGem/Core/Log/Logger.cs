/*
 * Sets up a dedicated log4net repository for one module, with a root logger that sends every level
 * to a rolling file appender. All public write methods funnel through WriteLogger. WriteLogger
 * builds a line with GetLogMessage (local timestamp, tag, message) and passes it to the module's
 * ILogger. Writes depend on m_log, which is assigned only as the constructor's last step.
 */
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository;
using log4net.Repository.Hierarchy;
using log4net.Util;
using SecsGem.Core.EnumData;
using System;
namespace SecsGem.Core.Log
{
    public class Logger
    {
        public Logger(string moduleName)
        {
            // CreateRepository throws if a repository with this name already exists, so only one
            // instance can be constructed per module.
            Hierarchy hierarchy = (Hierarchy)LogManager.CreateRepository(moduleName);
            hierarchy.Name = moduleName;
            PatternLayout lo_patternLayout = new PatternLayout();
            RollingFileAppender lo_rollingFileAppender = new RollingFileAppender();
            lo_rollingFileAppender.Name = G_Var_LogClass.SGC_APPENDER;
            lo_rollingFileAppender.Layout = lo_patternLayout;
            lo_rollingFileAppender.AppendToFile = true;
            // Composite rolls the file both when the date pattern changes and when the size limit
            // is reached; with StaticLogFileName false, the active file name carries the date
            // pattern.
            lo_rollingFileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            lo_rollingFileAppender.MaximumFileSize = G_Var_LogClass.RollingMaximumFileSize;
            lo_rollingFileAppender.StaticLogFileName = false;
            // The base file name is fixed at construction. If EquipmentVariables is not yet set,
            // the fallback name is used, and later changes to the system name do not rename the
            // file.
            lo_rollingFileAppender.File = G_Var_LogClass.LOG_PATH + (GlobalData.EquipmentVariables == null ? G_Var_LogClass.NEW_FILE_NAME : GlobalData.EquipmentVariables.SystemInfo.Name);
            lo_rollingFileAppender.DatePattern = G_Var_LogClass.DATE_PATTERN;
            lo_rollingFileAppender.ActivateOptions();
            hierarchy.Root.AddAppender(lo_rollingFileAppender);
            // Level.All lets every message through, so no level filtering happens at this layer.
            hierarchy.Root.Level = Level.All;
            hierarchy.Configured = true;
            m_log = LoggerManager.GetLogger(moduleName, G_Var_LogClass.SGC_LOGNAMESPACE);
        }

        private ILogger m_log = null;
        public void Info(string msg)
        {
            WriteLogger(msg, Level.Info, LogFormat.Way);
        }
        public void Debug(string msg)
        {
            WriteLogger(msg, Level.Debug, LogFormat.Way);
        }
        public void Warn(string msg)
        {
            WriteLogger(msg, Level.Warn, LogFormat.Way);
        }
        public void Error(string msg)
        {
            WriteLogger(msg, Level.Error, LogFormat.Way);
        }
        public void Error(string msg, Exception ex)
        {
            WriteLogger(msg, Level.Error, LogFormat.Way, ex);
        }
        public void WriteEquipmentInfo(string msg)
        {
            WriteLogger(msg, Level.Info, LogFormat.Equipment);
        }
        public void WriteHostInfo(string msg)
        {
            WriteLogger(msg, Level.Info, LogFormat.Host);
        }
        public void WriteBuffer(string msg)
        {
            WriteLogger(msg, Level.Info, LogFormat.Buffer);
        }
        private void WriteLogger(string msg, Level level, LogFormat logType, Exception ex = null)
        {
            // Any exception thrown while logging is swallowed, so a logging failure never reaches
            // the caller; the message is simply lost.
            try
            {
                m_log.Log(typeof(Logger), level, GetLogMessage(msg, level, logType), ex);
            }
            catch
            {

            }
        }

        private string GetLogMessage(string msg, Level level, LogFormat logType)
        {
            string _info = "";
            // The Host, Equipment and Buffer channels replace the level tag with a fixed label.
            // Any other format shows the level, so Info("x") yields "timestamp | [INFO] | x".
            switch (logType)
            {
                case LogFormat.Host:
                    _info = "HOST EQUIPMENT CONTROL";
                    break;
                case LogFormat.Equipment:
                    _info = "EQUIPMENT HOST CONTROL";
                    break;
                case LogFormat.Buffer:
                    _info = "EVENT BUFFER HANDLING";
                    break;
                default:
                    _info = "[" + level.Name + "]";
                    break;


            }

            return string.Format("{0} | {1} | {2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), _info, msg);

        }

    }
}
