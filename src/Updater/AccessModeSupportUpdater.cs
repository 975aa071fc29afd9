/*
 * Judges the S3F28 access-mode reply that ItemUpdaterFactory routes here. It succeeds only when
 * the first data item's CAACK is Ok; otherwise the enum's description becomes the reason.
 */
using SecsGem.Core.ItemModel;
using SecsGem.Core.SecsEnumData;
using SecsGem.Core.Utility;

namespace SecsGemSerial.Core.Updater
{
    /// <summary>
    /// Updates the access mode reply.
    /// </summary>
    public class AccessModeSupportUpdater : ItemDataUpdater
    {
        public override void Initialize()
        {
            
        }
        /// <summary>
        /// Updates the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>System.Boolean.</returns>
        public override bool Update(Item data, out string reason)
        {
            reason = Function.NONE;
            
            // Only DataItems[0] is read, and its byte is cast straight to SecsCAACK.
            SecsCAACK caack = (SecsCAACK)ItemUtil.GetBytePropertyValue(data.DataItems[0]);
            bool ret = (caack == SecsCAACK.Ok);
            if (caack != SecsCAACK.Ok)
            {
                reason = EnumUtil.GetEnumDescription(caack);
            }
            return ret;
        }
    }
}
