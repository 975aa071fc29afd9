/*
 * Handles the S4F102 tag-read reply. It records the reply's ACK1 result and keeps the LCD message
 * strings the reply carries. The list is published to the module's data store under LCDMessage,
 * and TagReadRequest also reads it directly after a successful wait.
 */
using System.Collections.Generic;
using Torrozo.Core.RT.DataCenter;
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGemSerial.Core.Updater
{
    /// <summary>
    /// Updates the tag read reply.
    /// </summary>
    public class TagReadSupportUpdater:ItemDataUpdater
    {
        /// <summary>
        /// The lcd msg lst
        /// </summary>
        private List<string> lcdMsgLst = new List<string>();
        private const string VARIABLE_LCD_MESSAGE = "LCDMessage";
        /// <summary>
        /// Gets the LCD message LST.
        /// </summary>
        /// <value>The LCD message LST.</value>
        public List<string> LcdMessageLst
        {
            get { return lcdMsgLst; }
            internal set { lcdMsgLst = value; }
        }

        /// <summary>
        /// The factory calls Initialize on every reply, so _initialized limits the data
        /// subscription to the first call, tied to that call's ModuleName.
        /// </summary>
        public override void Initialize()
        {
            if (!_initialized)
            {
                _initialized = true;
                DATA.Subscribe(ModuleName, VARIABLE_LCD_MESSAGE, PollingTagReadMessageLst);
            }
        }

        private object PollingTagReadMessageLst()
        {
            return LcdMessageLst;
        }

        /// <summary>
        /// Updates the specified data.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public override bool Update(Item data, out string reason)
        {
            reason = Function.NONE;
            // The reply is read by position: DataItems[3] holds the ACK1 byte and DataItems[4] the
            // string list.
            SecsACK1 ack1LCDMessage = (SecsACK1)ItemUtil.GetBytePropertyValue(data.DataItems[3]);
            bool ret = (ack1LCDMessage == SecsACK1.SecsACK1Ok);
            if (ack1LCDMessage != SecsACK1.SecsACK1Ok)
            {
                reason = EnumUtil.GetEnumDescription(ack1LCDMessage);
            }
            // The list is replaced even when ACK1 is not Ok.
            LcdMessageLst = ItemUtil.GetStringListPropertyValue(data.DataItems[4]);
            return ret;
        }
    }
}
