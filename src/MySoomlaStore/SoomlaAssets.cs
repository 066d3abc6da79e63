/*
 * Builds the store catalog that Soomla reads through IStoreAssets: one hint currency, three goods
 * bought in the market, and three packs that add hints. The packs are tied to the currency only by
 * the shared HintItemId.
 */
using Soomla.Store;

namespace MySoomlaStore
{
    /// <summary>
    /// The store catalog: the hint currency, packs of hints, and the three level packs, all bought in the market.
    /// </summary>
    public class SoomlaAssets : IStoreAssets
    {
        /// <summary>
        /// Item id of the hint currency. Each hint pack names it as the currency it credits, so
        /// both sides stay in step when it changes.
        /// </summary>
        private const string HintItemId = "currency_hint";

        public VirtualCurrency[] GetCurrencies()
        {
            return new[] { new VirtualCurrency("Hint", "Shows the way through a level", HintItemId) };
        }

        public VirtualGood[] GetGoods()
        {
            // For each good, the item id and the market product id are the same string.
            return new[]
            {
                new VirtualGood("Speed pack", "Unlocks the second level pack", "speedunlock", new PurchaseWithMarket("speedunlock", 0.99)),
                new VirtualGood("Clownery pack", "Unlocks the third level pack", "clowneryunlock", new PurchaseWithMarket("clowneryunlock", 0.99)),
                new VirtualGood("Danger pack", "Unlocks the fourth level pack", "dangerunlock", new PurchaseWithMarket("dangerunlock", 0.99))
            };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            // The amounts 5, 15 and 50 are the hints each pack adds to the HintItemId currency.
            return new[]
            {
                new VirtualCurrencyPack("5 hints", "5 hints", "hints_5", 5, HintItemId, new PurchaseWithMarket("hints_5", 0.99)),
                new VirtualCurrencyPack("15 hints", "15 hints", "hints_15", 15, HintItemId, new PurchaseWithMarket("hints_15", 1.99)),
                new VirtualCurrencyPack("50 hints", "50 hints", "hints_50", 50, HintItemId, new PurchaseWithMarket("hints_50", 4.99))
            };
        }
    }
}
