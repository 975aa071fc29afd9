/*
 * Base type for the per-reply updaters that ItemUpdaterFactory selects; each Update returns
 * success and sets a reason.
 */
using SecsGem.Core.ItemModel;

namespace SecsGemSerial.Core.Updater
{
    public abstract class ItemDataUpdater
    {
        /// <summary>
        /// Updates from the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public abstract bool Update(Item data, out string reason);
        /// <summary>
        /// Lets a subclass run its setup once, since the factory calls Initialize on every lookup.
        /// </summary>
        internal bool _initialized = false;
        public abstract void Initialize();

        private string _moduleName;
        public string ModuleName
        {
            get => _moduleName;
            set => _moduleName = value;
        }
    }
}
