using System;
using System.Linq;

using Aitex.Core.RT.Log;
using Torrozo.Core.Util;
using SecsGem.Core.Log;
namespace SecsGemSerial.Core
{
    /// <summary>
    /// A process-wide instance, so Initialize must run once before any write method. Until then
    /// _logger is null.
    /// </summary>
    public class SerialLogManager : Singleton<SerialLogManager>
    {
        /// <summary>
        /// 模块名
        /// </summary>
        private string _moduleName = String.Empty;

        /// <summary>
        /// Serial 日志
        /// </summary>
        private Logger _logger;

        /// <summary>
        /// 模块初始化
        /// </summary>
        /// <param name="moduleName">模块名</param>
        public void Initialize(string moduleName)
        {
            _moduleName = moduleName;
            // Each call replaces the logger, so later writes go to the most recently named module.
            _logger = new Logger(moduleName);
        }

        #region  写错误日志
        /// <summary>
        /// 信息, debug 级别日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        public void Info(string msg)
        {
            _logger.Info(msg);
        }

        /// <summary>
        /// 警告, debug 级别日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        public void Warn(string msg)
        {
            _logger.Warn(msg);
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        public void Error(string msg)
        {
            _logger.Error(msg);
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        /// <param name="ex">异常信息</param>
        public void Error(string msg, Exception ex)
        {
            _logger.Error(msg, ex);
        }

        /// <summary>
        /// 调试, 主要用于测试
        /// </summary>
        /// <param name="msg">日志信息</param>
        public void Debug(string msg)
        {
            _logger.Debug(msg);
        }
        #endregion
        #region 写Serial 日志

        /// <summary>
        /// 写发送缓存日志
        /// </summary>
        /// <param name="buffer">日志缓存</param>
        public void WriteSendBuffer(byte[] buffer)
        {
            // Each byte is written as two lowercase hex digits joined by dots. For example, 05 0a
            // becomes "05.0a".
            _logger.WriteBuffer("SEND " + string.Join(".", Array.ConvertAll<byte, string>(buffer, value => value.ToString("x2"))) + " ");
        }

        /// <summary>
        /// 写接收消息头日志
        /// </summary>
        /// <param name="msgHeader">消息头</param>
        /// <param name="buffer">日志缓存</param>
        public void WriteReceivedBuffer(string msgHeader, byte[] buffer)
        {
            // The caller-supplied header string replaces the fixed RECV tag in this overload.
            _logger.WriteBuffer(msgHeader + " " + string.Join(".", Array.ConvertAll<byte, string>(buffer, value => value.ToString("x2"))) + " ");
        }

        /// <summary>
        /// 写接收消息日志
        /// </summary>
        /// <param name="buffer">日志缓存</param>
        public void WriteReceivedBuffer(byte[] buffer)
        {
            _logger.WriteBuffer("RECV " + string.Join(".", Array.ConvertAll<byte, string>(buffer, value => value.ToString("x2"))) + " ");
        }
        #endregion

        #region EQP 日志

        /// <summary>
        /// 写设备日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        public void WriteEquipmentLog(string msg)
        {
            _logger.WriteEquipmentInfo(msg);
        }

        /// <summary>
        /// 写Host日志
        /// </summary>
        /// <param name="msg">日志信息</param>
        public void WriteHostInfo(string msg)
        {
            _logger.WriteHostInfo(msg);
        }
        #endregion
    }
}
