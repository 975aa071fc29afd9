/*
 * Maps a received primary message to the notifier that acts on it after the reply is sent, keyed
 * by stream and function. S2F41, S2F49 and S2F37 have their own notifiers; any other pair gets
 * NotSupportNotifier.
 */
using System.Collections.Generic;
using Torrozo.Core.Util;
using SecsGem.Core;
using SecsGemSerial.Core.Exceptions;
using SecsGemSerial.Core.EnumData;
using SecsGemSerial.Core.Notifier;

namespace SecsGemSerial.Core.Updater
{
    /// <summary>
    /// Creates the notifier for a received message.
    /// </summary>
    public class ItemNotifierFactory
    {
        /// <summary>
        /// The notifiers by stream and function.
        /// </summary>
        private static Dictionary<string, ItemDataNotifier> notifierDictionary = new Dictionary<string, ItemDataNotifier>()
        {
            {Constants.S2F41_STREAM_FUNCTION,Singleton<OnlineNotifier>.Instance},
            {Constants.S2F49_STREAM_FUNCTION,Singleton<AlarmNotifier>.Instance},
            {Constants.S2F37_STREAM_FUNCTION,Singleton<EventNotifier>.Instance},
        };

        /// <summary>
        /// Creates the notifier.
        /// </summary>
        /// <param name="secsMessage"></param>
        /// <returns></returns>
        public static ItemDataNotifier CreateNotifier(SecsMessage secsMessage)
        {
            // Builds keys like S2F41 for stream 2 function 41; a lookup matches only if the
            // Constants keys use this same form.
            string key = string.Format("S{0}F{1}",
                                         secsMessage.Header.Stream,
                                         secsMessage.Header.Function);
            ItemDataNotifier notifier = null;
            if (notifierDictionary.ContainsKey(key))
            {
                notifier = notifierDictionary[key];
            }
            else
            {
                // Each notifier returned is a process-wide singleton, so any state a caller sets
                // on it is shared by all callers.
                notifier = Singleton<NotSupportNotifier>.Instance;
            }
            return notifier;
        }
    }
}
