/*
 * Picks the updater that processes a reply message for a module, keyed by the reply's stream and
 * function, and prepares it before returning. Six reply types have their own updater; any other
 * reply gets NotSupportUpdater, whose Update always succeeds with an empty reason. The dictionary
 * holds singleton instances, so one object serves every module and every call.
 */
using System.Collections.Generic;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGemSerial.Core.Exceptions;
using SecsGemSerial.Core.EnumData;

namespace SecsGemSerial.Core.Updater
{
    /// <summary>
    /// Creates the updater for a reply message.
    /// </summary>
    public class ItemUpdaterFactory
    {
        /// <summary>
        /// The updaters by stream and function.
        /// </summary>
        private static Dictionary<string, ItemDataUpdater> dataUpdaterDictionary = new Dictionary<string, ItemDataUpdater>()
        {
            {Constants.S1F2_STREAM_FUNCTION,Singleton<OnLineUpdater>.Instance},
            {Constants.S1F4_STREAM_FUNCTION,Singleton<StatusVariableUpdater>.Instance},
            {Constants.S1F6_STREAM_FUNCTION,Singleton<FormattedStatusUpdater>.Instance},
            {Constants.S2F22_STREAM_FUNCTION,Singleton<RemoteCommandUpdater>.Instance},
            {Constants.S3F28_STREAM_FUNCTION,Singleton<AccessModeSupportUpdater>.Instance},
            {Constants.S4F102_STREAM_FUNCTION,Singleton<TagReadSupportUpdater>.Instance},
        };

        /// <summary>
        /// Creates the updater.
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="secsMessage"></param>
        /// <returns></returns>
        public static ItemDataUpdater CreateUpdater(string moduleName,SecsMessage secsMessage)
        {
            // Keys use the reply's own function, e.g. S1F4 for a status reply, unlike the
            // reply-token key, which uses the request function.
            string key = string.Format("S{0}F{1}",
                                          secsMessage.Header.Stream,
                                          secsMessage.Header.Function);
            ItemDataUpdater dataUpdater = null;
            
            if (dataUpdaterDictionary.ContainsKey(key))
            {
                dataUpdater = dataUpdaterDictionary[key];
            }
            else
            {
                dataUpdater = Singleton<NotSupportUpdater>.Instance;
            }
            // ModuleName is overwritten on each call, so a shared updater carries the module of
            // its most recent caller; it is set before Initialize, which may use it.
            dataUpdater.ModuleName = moduleName;
            dataUpdater.Initialize();
            return dataUpdater;
        }

    }
}
