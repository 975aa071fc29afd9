/*
 * Builds the byte image of a SECS message: the encoded header followed directly by the encoded
 * item data, with no length or checksum added; SecsGemSerial frames it afterwards. A message whose
 * Data is null yields only the header bytes.
 */
using System;
using SecsGem.Core;
using SecsGem.Core.ItemModel;

namespace SecsGem.Core.Encoder
{
    /// <summary>
    /// SECS Message编码器
    /// </summary>
    public class SecsSerialMessageEncoder
    {
        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="secsMessage">SECS Message</param>
        /// <returns>Message Buffer buffer</returns>
        public byte[] EncodeMessage(SecsMessage secsMessage)
        {
            byte[] headerData = null;
            // headerData is read right after this call, so EncodeTo must assign it.
            secsMessage.Header.EncodeTo(ref headerData);

            byte[] itemData = null;
            int dataLen = 0;
            if (secsMessage.Data != null)
            {
                secsMessage.Data.Encode(ref itemData);
                dataLen = itemData.Length;
            }

            byte[] buf = new byte[headerData.Length + dataLen];
            Array.Copy(headerData, 0, buf, 0, headerData.Length);
            if (itemData != null)
            {
                Array.Copy(itemData, 0, buf, headerData.Length, itemData.Length);
            }
            return buf;
        }
    }
}
