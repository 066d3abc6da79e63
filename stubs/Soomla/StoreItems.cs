// Stand-in for the Soomla Store SDK (Soomla.Store): catalog items, purchase types and market items of a local virtual
// economy. Plain; not the real SDK.
using System.Globalization;

namespace Soomla.Store
{
    /// <summary>
    /// The game's catalog, handed to SoomlaStore.Initialize.
    /// </summary>
    public interface IStoreAssets
    {
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
    }

    public abstract class VirtualItem
    {
        protected VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            Description = description;
            ItemId = itemId;
        }

        public string Name { get; private set; }
        public string Description { get; private set; }
        public string ItemId { get; private set; }

        /// <summary>
        /// Same value as ItemId.
        /// </summary>
        public string ID
        {
            get { return ItemId; }
        }

        public int GetBalance()
        {
            return StoreInventory.GetItemBalance(ItemId);
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId)
            : base(name, description, itemId)
        {
        }
    }

    public abstract class PurchasableVirtualItem : VirtualItem
    {
        protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId)
        {
            PurchaseType = purchaseType;
            purchaseType.AssociatedItem = this;
        }

        public PurchaseType PurchaseType { get; private set; }
    }

    /// <summary>
    /// A lifetime good: owned once, its balance is 0 or 1.
    /// </summary>
    public class VirtualGood : PurchasableVirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class EquippableVG : VirtualGood
    {
        public EquippableVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    public class UpgradeVG : VirtualGood
    {
        public UpgradeVG(string name, string description, string itemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
        }
    }

    /// <summary>
    /// Has no balance of its own: giving or taking one pack gives or takes CurrencyAmount of its currency.
    /// </summary>
    public class VirtualCurrencyPack : PurchasableVirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
            string currencyItemId, PurchaseType purchaseType)
            : base(name, description, itemId, purchaseType)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }

        public int CurrencyAmount { get; private set; }
        public string CurrencyItemId { get; private set; }
    }

    public abstract class PurchaseType
    {
        /// <summary>
        /// The item this purchase type belongs to, set by the item's constructor.
        /// </summary>
        public PurchasableVirtualItem AssociatedItem { get; internal set; }
    }

    public class PurchaseWithMarket : PurchaseType
    {
        public PurchaseWithMarket(string productId, double price)
        {
            MarketItem = new MarketItem(productId, price);
        }

        public MarketItem MarketItem { get; private set; }
    }

    public class PurchaseWithVirtualItem : PurchaseType
    {
        public string TargetItemId { get; private set; }
        public int Amount { get; private set; }
    }

    /// <summary>
    /// A market product. The Market* fields stay empty until a market refresh fills them in.
    /// </summary>
    public class MarketItem
    {
        public MarketItem(string productId, double price)
        {
            ProductId = productId;
            Price = price;
        }

        public string ProductId { get; private set; }
        public double Price { get; private set; }
        public string MarketPriceAndCurrency { get; private set; }
        public string MarketTitle { get; private set; }
        public string MarketDescription { get; private set; }
        public long MarketPriceMicros { get; private set; }
        public string MarketCurrencyCode { get; private set; }

        /// <summary>
        /// What the market answers for this product: the item's texts and the price in US dollars.
        /// </summary>
        internal void Refresh(PurchasableVirtualItem item)
        {
            MarketTitle = item.Name;
            MarketDescription = item.Description;
            MarketCurrencyCode = "USD";
            MarketPriceAndCurrency = "$" + Price.ToString("0.00", CultureInfo.InvariantCulture);
            MarketPriceMicros = (long)System.Math.Round(Price * 1000000);
        }
    }
}
