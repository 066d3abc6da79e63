// Stand-in for the Soomla Store SDK (Soomla.Store): store set-up, catalog, inventory and events of a local virtual
// economy. Balances are kept in PlayerPrefs; the market answers "unpaid". Plain; not the real SDK.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
    public static class SoomlaStore
    {
        /// <summary>
        /// Takes the catalog, then raises initialized, billing supported, and a market refresh that fills in every
        /// market item of the catalog.
        /// </summary>
        public static void Initialize(IStoreAssets storeAssets)
        {
            StoreInfo.SetStoreAssets(storeAssets);
            StoreEvents.OnSoomlaStoreInitialized?.Invoke();
            StoreEvents.OnBillingSupported?.Invoke();
            StoreEvents.OnMarketItemsRefreshStarted?.Invoke();
            List<MarketItem> marketItems = new List<MarketItem>();
            List<PurchasableVirtualItem> purchasables = new List<PurchasableVirtualItem>(StoreInfo.Goods);
            purchasables.AddRange(StoreInfo.CurrencyPacks);
            foreach (PurchasableVirtualItem item in purchasables)
            {
                PurchaseWithMarket withMarket = item.PurchaseType as PurchaseWithMarket;
                if (withMarket != null)
                {
                    withMarket.MarketItem.Refresh(item);
                    marketItems.Add(withMarket.MarketItem);
                }
            }
            StoreEvents.OnMarketItemsRefreshFinished?.Invoke(marketItems);
        }

        /// <summary>
        /// Stand-in only (no such call in the real SDK): completes a paid market purchase of the item, as the market
        /// would after the user paid. Gives the item, then raises OnMarketPurchase and OnItemPurchased. For a test's
        /// own use; nothing else completes a market purchase.
        /// </summary>
        public static void CompleteMarketPurchase(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
            if (item == null || !(item.PurchaseType is PurchaseWithMarket))
            {
                Debug.Log("SoomlaStore: " + itemId + " is not bought with the market");
                return;
            }
            StoreInventory.GiveItem(itemId, 1);
            StoreEvents.OnMarketPurchase?.Invoke(item, "test", new Dictionary<string, string>());
            StoreEvents.OnItemPurchased?.Invoke(item, "");
        }
    }

    public static class StoreInfo
    {
        private static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();

        public static List<VirtualCurrency> Currencies { get; private set; } = new List<VirtualCurrency>();
        public static List<VirtualGood> Goods { get; private set; } = new List<VirtualGood>();
        public static List<VirtualCurrencyPack> CurrencyPacks { get; private set; } = new List<VirtualCurrencyPack>();

        /// <summary>
        /// Null (and a log line) for an id not in the catalog.
        /// </summary>
        public static VirtualItem GetItemByItemId(string itemId)
        {
            VirtualItem item;
            if (itemId != null && items.TryGetValue(itemId, out item))
            {
                return item;
            }
            Debug.Log("StoreInfo: no item with id " + itemId);
            return null;
        }

        internal static void SetStoreAssets(IStoreAssets storeAssets)
        {
            Currencies = new List<VirtualCurrency>(storeAssets.GetCurrencies());
            Goods = new List<VirtualGood>(storeAssets.GetGoods());
            CurrencyPacks = new List<VirtualCurrencyPack>(storeAssets.GetCurrencyPacks());
            items.Clear();
            foreach (VirtualItem item in Currencies) items[item.ItemId] = item;
            foreach (VirtualItem item in Goods) items[item.ItemId] = item;
            foreach (VirtualItem item in CurrencyPacks) items[item.ItemId] = item;
        }
    }

    public static class StoreInventory
    {
        private const string KeyPrefix = "soomla.balance.";

        /// <summary>
        /// 0 for an item never given, and always 0 for a currency pack (it has no balance).
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            return PlayerPrefs.GetInt(KeyPrefix + itemId);
        }

        public static void GiveItem(string itemId, int amount)
        {
            ChangeBalance(itemId, amount);
        }

        /// <summary>
        /// Never takes a balance below 0.
        /// </summary>
        public static void TakeItem(string itemId, int amount)
        {
            ChangeBalance(itemId, -amount);
        }

        /// <summary>
        /// Balances are already local, so this does nothing and raises no event.
        /// </summary>
        public static void RefreshLocalInventory()
        {
        }

        /// <summary>
        /// Starts the market purchase, and the market answers "cancelled" (unpaid), giving nothing.
        /// </summary>
        public static void BuyItem(string itemId)
        {
            PurchasableVirtualItem item = StoreInfo.GetItemByItemId(itemId) as PurchasableVirtualItem;
            if (item == null)
            {
                Debug.Log("StoreInventory: " + itemId + " can not be bought");
                return;
            }
            Debug.Log("StoreInventory: market purchase of " + itemId + " not paid");
            StoreEvents.OnMarketPurchaseStarted?.Invoke(item);
            StoreEvents.OnMarketPurchaseCancelled?.Invoke(item);
        }

        /// <summary>
        /// A currency pack changes its currency by CurrencyAmount per pack; a good's balance stays within 0..1.
        /// The balance event is raised only when the balance changes.
        /// </summary>
        private static void ChangeBalance(string itemId, int amount)
        {
            VirtualItem item = StoreInfo.GetItemByItemId(itemId);
            VirtualCurrencyPack pack = item as VirtualCurrencyPack;
            if (pack != null)
            {
                ChangeBalance(pack.CurrencyItemId, amount * pack.CurrencyAmount);
                return;
            }
            if (item == null)
            {
                return;
            }
            int oldBalance = GetItemBalance(itemId);
            int balance = Math.Max(0, oldBalance + amount);
            if (item is VirtualGood)
            {
                balance = Math.Min(1, balance);
            }
            if (balance == oldBalance)
            {
                return;
            }
            PlayerPrefs.SetInt(KeyPrefix + itemId, balance);
            if (item is VirtualCurrency)
            {
                StoreEvents.OnCurrencyBalanceChanged?.Invoke((VirtualCurrency)item, balance, balance - oldBalance);
            }
            else
            {
                StoreEvents.OnGoodBalanceChanged?.Invoke((VirtualGood)item, balance, balance - oldBalance);
            }
        }
    }

    /// <summary>
    /// Store events (delegate fields, added to with +=). Equip, upgrade, refund, restore, refresh-failed and
    /// billing-not-supported are never raised here.
    /// </summary>
    public static class StoreEvents
    {
        public static Action OnBillingNotSupported;
        public static Action OnBillingSupported;
        public static Action OnMarketItemsRefreshFailed;
        public static Action OnMarketItemsRefreshStarted;
        public static Action OnRestoreTransactionsStarted;
        public static Action OnSoomlaStoreInitialized;
        public static Action<EquippableVG> OnGoodEquipped;
        public static Action<EquippableVG> OnGoodUnEquipped;
        public static Action<List<MarketItem>> OnMarketItemsRefreshFinished;
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase;
        public static Action<PurchasableVirtualItem, string> OnItemPurchased;
        public static Action<PurchasableVirtualItem> OnItemPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled;
        public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted;
        public static Action<PurchasableVirtualItem> OnMarketRefund;
        public static Action<VirtualCurrency, int, int> OnCurrencyBalanceChanged;
        public static Action<VirtualGood, UpgradeVG> OnGoodUpgrade;
        public static Action<VirtualGood, int, int> OnGoodBalanceChanged;
        public static Action<bool> OnRestoreTransactionsFinished;
    }
}
