/*
 * Wraps the Soomla store for the game's hints and three unlockable packs, and keeps all its state
 * in static members. The static constructor subscribes handlers to StoreEvents, loads MyStoreData
 * and initializes Soomla. Store events then flow into the BillingState, RefreshingState, Inited
 * and RestoreState setters, which log and raise the matching Action only when the value changes.
 * Purchases start from BuyPack (a confirm popup) or BuyPackWithMarket. Pack ownership is read from
 * Soomla balances and pushed into Progress. The hint balance is mirrored into MyStoreData on each
 * currency change and granted back from that mirror whenever the refresh state changes.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

namespace MySoomlaStore
{
    /// <summary>
    /// MyStore
    /// </summary>
    public class MyStore
    {
        // pack id from "UIPopUpOpenPack"
        private const int FirstPackId = 2;
        private const int SecondPackId = 3;
        private const int ThirdPackId = 4;

        /// <summary>
        /// hint currency item id
        /// </summary>
        private static string HintItemId
        {
            // Soomla virtual currency whose balance is the player's hint count; HintCount, the
            // hint handlers and OnCurrencyBalanceChanged all key on this id.
            get { return "currency_hint"; }
        }

        /// <summary>
        /// first pack item id
        /// </summary>
        private static string FirstPackItemId {
            get { return "speedunlock";}
        }

        /// <summary>
        /// second pack item id
        /// </summary>
        private static string SecondPackItemId
        {
            get { return "clowneryunlock"; }
        }

        private static string ThirdPackItemId {
            get { return "dangerunlock";}
        }

        /// <summary>
        /// at least one purchase was made
        /// </summary>
        public static bool HasSomeInApps
        { 
            get {
                    // The flag is stored under this key through P31Prefs; an absent key reads as
                    // false until OnMarketPurchase sets it.
                    string key = "oneInAppMinimum";
                if (P31Prefs.hasKey(key))
                {
                    return P31Prefs.getBool(key);   
                }
                else
                {
                    return false;
                }
            }
            private set
            {
                // Only true is ever written, so once set the flag stays true and assigning false
                // is ignored.
                if (value) { 
                    string key = "oneInAppMinimum";
                    P31Prefs.setBool(key, value);
                }
            }
        }
        /// <summary>
        /// store is ready for purchases
        /// </summary>
        public static bool Interactable
        {
            get
            {
                // All three must hold: Soomla initialized, billing supported and the market item
                // refresh finished. A failed or still running refresh keeps purchases and price
                // display off.
                return Inited && BillingState == BillingState.Supported && RefreshingState == RefreshingState.Finished;
            }
        }
        /// <summary>
        /// Shared logger for every message in this class, tagged with a coloured prefix.
        /// </summary>
        private static readonly Response responce = new Response("<b><color=magenta>MYSTORE.</color></b>", true);
        private static MyStoreData storeData;
        #region states

        /// <summary>
        /// billing state
        /// </summary>
        private static BillingState _billingState = BillingState.NotSupported;

        static public BillingState BillingState
        {
            get { return _billingState; }
            private set
            {
                // Assigning the current value again returns here, so ActionBiilingState fires only
                // on a real change; the other state setters follow the same pattern.
                if (_billingState == value) { return; }
                _billingState = value;
                responce.Log("BillingState = " + value);
                if (ActionBiilingState != null) { ActionBiilingState(value); }

            }
        }

        /// <summary>
        /// billing state changed
        /// </summary>
        public static System.Action<BillingState> ActionBiilingState;

        private static RefreshingState _refreshingState = RefreshingState.None;

        public static RefreshingState RefreshingState
        {
            get
            {
                return _refreshingState;
            }
            set
            {
                if (_refreshingState == value) { return; }
                // Everything after the change check runs for each new state, Started and Failed
                // included, so the hint grant and restore below can run before the market refresh
                // completes.
                _refreshingState = value;
                responce.Log("RefreshingState = " + value);
                if (ActionRefreshState != null) { ActionRefreshState(value); }
                Take(HintItemId, 0);

                // On the first change ever (UseHintCount is persisted as false by default), a
                // player with zero hints gets FreeHintCount, which is 10 by default. The flag is
                // then saved as true, so this grant happens once per saved data file.
                if (storeData.UseHintCount == false)
                {
                    responce.Log("Give Free HInts");
                    if (HintCount == 0)
                    {
                        Give(HintItemId, storeData.FreeHintCount);
                    }

                    storeData.UseHintCount = true;
                }

                // Grants hints back from the persisted mirror when Soomla reports fewer. For
                // example, a mirror of 7 and a balance of 3 gives 4, bringing the balance back to
                // 7. A lower mirror never takes hints away.
                int dataHintCount = storeData.HintCount;
                if (dataHintCount > HintCount)
                {
                    responce.Log("RESTORE HINT FROM ICLOUD " + HintCount + ", " + dataHintCount);
                    Give(HintItemId, (dataHintCount - HintCount));

                }

                // Listeners get the final count even when nothing was granted.
                if (ActionHint != null) { ActionHint(HintCount); }

            }
        }

        /// <summary>
        /// refreshing an inventory
        /// </summary>
        public static System.Action<RefreshingState> ActionRefreshState;

        private static bool _inited = false;

        public static bool Inited
        {
            get
            {
                return _inited;
            }
            set
            {
                if (_inited == value) { return; }
                _inited = value;
                responce.Log("Inited = " + value);
                // UI such as UISoomlaHintText waits for this notification to replace its
                // placeholder with the real count.
                if (ActionInited != null) { ActionInited(value); }


            }
        }
        /// <summary>
        /// store is inited, and I can init all
        /// </summary>
        public static System.Action<bool> ActionInited;

        private static RestoreState _restoreState = RestoreState.None;

        public static RestoreState RestoreState
        {
            get
            {
                return _restoreState;
            }
            set
            {
                if (_restoreState == value) { return; }
                responce.Log("RestoreState " + value);
                _restoreState = value;
                if (ActionRestoreState != null) { ActionRestoreState(value); }
            }
        }
        /// <summary>
        /// restoring listner
        /// </summary>
        public static System.Action<RestoreState> ActionRestoreState;
        /// <summary>
        /// when something error
        /// </summary>
        public static System.Action ActionError;
        /// <summary>
        /// result archive of making transacton
        /// </summary>
        public static System.Action<ItemMarketPurchaseState, PurchasableVirtualItem> ActionItemMarketPurchase;
        private static List<MarketItem> _marketItems = new List<MarketItem>();
        static public List<MarketItem> MarketItems
        {
            get
            {
                return _marketItems;
            }
            set
            {
                // Assigns and notifies without comparing, so every refresh result reaches
                // ActionMarketItem even if the list is unchanged.
                _marketItems = value;
                if (ActionMarketItem != null) { ActionMarketItem(value); }
            }
        }
        /// <summary>
        /// when market refresh, return value
        /// </summary>
        public static System.Action<List<MarketItem>> ActionMarketItem;


        /// <summary>
        /// count of hint
        /// </summary>
        public static int HintCount
        {
            get
            {
                // Reads the live Soomla balance on every access, so it depends on the store assets
                // already being known to StoreInfo.
                VirtualItem hintItem = StoreInfo.GetItemByItemId(HintItemId);
                return hintItem.GetBalance();
            }
        }
        /// <summary>
        /// hint count changed
        /// </summary>
        public static System.Action<int> ActionHint;
        /// <summary>
        /// ActionHintDelta - log deltas of changes
        /// </summary>
        public static System.Action<int> ActionHintDelta;

        /// <summary>
        /// unlock pack of tutorial unlock
        /// </summary>
        public static System.Action<int> ActionUnlockPack; 

        #endregion

        /// <summary>
        /// Runs once, before the first use of any MyStore member. Handlers are attached before
        /// SoomlaStore.Initialize, so no store event raised once initialization starts is missed.
        /// storeData is created first so those handlers can read it. The hint-spending handler is
        /// hooked to GameController last.
        /// </summary>
        static MyStore()
        {
            LinkAllEvents();
            storeData = new MyStoreData();
            SoomlaStore.Initialize(new SoomlaAssets());
            GameController.ActionLevelIsHinted += HandleLevelIsHinted;

        }

 
        /// <summary>
        /// Calling this only forces the static constructor above to run, so the store starts at a
        /// chosen moment rather than on first member access.
        /// </summary>
        static public void Init()
        {
        }
  
        /// <summary>
        /// This is where a hint is actually spent: each true notification from GameController
        /// removes one hint from the Soomla balance, which raises OnCurrencyBalanceChanged. A false
        /// value is ignored.
        /// </summary>
        static private void HandleLevelIsHinted(bool obj)
        {
            if (obj)
            {
                StoreInventory.TakeItem(HintItemId, 1);
            }
        }
      
        /// <summary>
        /// Say yes to buying
        /// Get pack number (1, 2, 3)
        /// </summary>
        /// <param name="id">ID.</param>
        static public void BuyPackWithMarket(int id)
        {
            responce.Log("BuyPackWithMarket " + id);
            // Maps pack ids 2, 3 and 4 to their Soomla item ids and starts the market purchase;
            // any other id is logged and otherwise ignored.
            switch (id)
            {
                case FirstPackId:
                    Buy(FirstPackItemId);
                    break;
                case SecondPackId:
                    Buy(SecondPackItemId);
                    break;
                case ThirdPackId:
                    Buy(ThirdPackItemId);
                    break;
            }
        }

        /// <summary>
        /// Queues the shop popup with no payload.
        /// </summary>
        static internal void OpenHintShop()
        {
            UIPopUpManager.AddMessage(
                  new UIPopUpMessage(
                      PopUpType.Shop, null
                      )
                  );
        }

        static internal void UseHint()
        {
            responce.Log("UseHint() - hint count " + HintCount);
            // With hints left, this only marks the level as hinted; the hint itself is taken later
            // in HandleLevelIsHinted. With none left, the shop popup is queued instead.
            if (HintCount > 0)
            {

                GameController.SetLevelHinted();
            }
            else
            {
                UIPopUpManager.AddMessage(
                    new UIPopUpMessage(
                        PopUpType.Shop, null
                )
                  );
            }
        }

        static internal void RestorePurchase()
        {

            // Each owned pack is unlocked in Progress again and gets its own Unlock popup, in pack
            // order. PackUnlocked refreshes the inventory on each check. The final hint popup is
            // always queued with the current count and localized text, so a player with no packs
            // still sees one popup.
            StoreInventory.RefreshLocalInventory();
            if (PackUnlocked(FirstPackId))
            {
                Progress.UnLockPack(FirstPackId);
                UIPopUpManager.AddMessage(
                    new UIPopUpMessage(
                        PopUpType.Unlock,
                                   new Dictionary<string, object>()
                                   { {"type", ItemType.FirstPack} })
                    );

            }
            if (PackUnlocked(SecondPackId))
            {
                Progress.UnLockPack(SecondPackId);
                UIPopUpManager.AddMessage(
                    new UIPopUpMessage(PopUpType.Unlock, new Dictionary<string, object>()
                                   { { "type", ItemType.SecondPack } })
                    );
             }
            if (PackUnlocked(ThirdPackId))
            {
                Progress.UnLockPack(ThirdPackId);
                UIPopUpManager.AddMessage(
                    new UIPopUpMessage(
                        PopUpType.Unlock,
                                   new Dictionary<string, object>()
                                   { {"type", ItemType.ThirdPack}
                                   })
                    );

            }
            UIPopUpManager.AddMessage(new UIPopUpMessage(PopUpType.Unlock,
                          new Dictionary<string, object>()
                          {
               {"type", ItemType.Hint},
               {"text", HintCount + " " + LocaleManager.GetText(LocaleManager.UI_TEXT.Hints)}
                          })
             );


        }
        static internal void Clear(bool clearHints = false, bool clearPacks = false)
        {
            // clearHints removes the whole current balance. clearPacks takes one unit of each
            // owned pack, which turns PackUnlocked false only when that balance was one.
            if (clearHints)
            {

                StoreInventory.TakeItem(HintItemId, HintCount);
            }
            if (clearPacks)
            {
                if (PackUnlocked(FirstPackId))
                {
                    StoreInventory.TakeItem(FirstPackItemId, 1);
                }
                if (PackUnlocked(SecondPackId))
                {
                    StoreInventory.TakeItem(SecondPackItemId, 1);
                }
                if (PackUnlocked(ThirdPackId))
                {
                    StoreInventory.TakeItem(ThirdPackItemId, 1);
                }

            }
        }

        static internal void BuyPack(int id)
        {
            // For a valid pack id, queues a Confirm popup carrying the id and the market price
            // string from PackPrice; other ids show nothing.
            switch (id)
            {
                case FirstPackId:
                case SecondPackId:
                case ThirdPackId:
                    UIPopUpManager.AddMessage(
                        new UIPopUpMessage(
                            PopUpType.Confirm,
                            new Dictionary<string, object>()
                                  { {"id", id},
                                    { "price", PackPrice(id)}
                                  })
                        );
                    break;
            }
        }

     
        static internal void Buy(string itemId)
        {
            responce.Log("Buy " + itemId);
            // Goes through Soomla's purchase flow; the outcome arrives later through the
            // StoreEvents handlers below.
            StoreInventory.BuyItem(itemId);
        }

        /// <summary>
        /// Hint balance changes made through Give and Take raise OnCurrencyBalanceChanged, which
        /// updates the persisted mirror.
        /// </summary>
        static internal void Give(string itemId, int count)
        {
            StoreInventory.GiveItem(itemId, count);
        }

        static internal void Take(string itemId, int count)
        {
            StoreInventory.TakeItem(itemId, count);
        }

        static public bool PackUnlocked(int id)
        {
            // Refreshes the local inventory before every check. Any nonzero balance counts as
            // owned, and unknown ids return false.
            StoreInventory.RefreshLocalInventory();
            switch (id)
            {
                case FirstPackId:
                    return StoreInventory.GetItemBalance(FirstPackItemId) != 0;
                case SecondPackId:
                    return StoreInventory.GetItemBalance(SecondPackItemId) != 0;
                case ThirdPackId:
                    return StoreInventory.GetItemBalance(ThirdPackItemId) != 0;
                default:
                    return false;
            }
        }

        static public string PackPrice(int id)
        {
            // Scans all goods for the one matching both the pack id and its item id. The explicit
            // cast expects a market purchase type and throws InvalidCastException for any other.
            // Returns an empty string for unknown ids or when no good matches.
            foreach (VirtualGood item in StoreInfo.Goods)
            {
                if (id == FirstPackId && item.ItemId == FirstPackItemId)
                {
                    PurchaseWithMarket purchase = (PurchaseWithMarket)item.PurchaseType;
                    MarketItem mi = purchase.MarketItem;
                    return mi.MarketPriceAndCurrency;
                }

                if (id == SecondPackId && item.ItemId == SecondPackItemId)
                {
                    PurchaseWithMarket purchase = (PurchaseWithMarket)item.PurchaseType;
                    MarketItem mi = purchase.MarketItem;
                    return mi.MarketPriceAndCurrency;
                }

                if (id == ThirdPackId && item.ItemId == ThirdPackItemId)
                {
                    PurchaseWithMarket purchase = (PurchaseWithMarket)item.PurchaseType;
                    MarketItem mi = purchase.MarketItem;
                    return mi.MarketPriceAndCurrency;
                }

            }

            return string.Empty;
        }

        private static void LinkAllEvents()
        {
            // Each subscription here has a matching removal in UnLinkAllEvents; keep the two lists
            // in step when events are added or removed.
            StoreEvents.OnBillingNotSupported += OnBillingNotSupported;
            StoreEvents.OnBillingSupported += OnBillingSupported;
            StoreEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged += OnGoodBalanceChanged;
            StoreEvents.OnGoodEquipped += OnGoodEquipped;
            StoreEvents.OnGoodUnEquipped += OnGoodUnEquipped;
            StoreEvents.OnGoodUpgrade += OnGoodUpgrade;
            StoreEvents.OnItemPurchased += OnItemPurchased;
            StoreEvents.OnItemPurchaseStarted += OnItemPurchaseStarted;
            StoreEvents.OnMarketItemsRefreshFailed += OnMarketItemsRefreshFailed;
            StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
            StoreEvents.OnMarketItemsRefreshStarted += OnMarketItemsRefreshStarted;
            StoreEvents.OnMarketPurchase += OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled += OnMarketPurchaseCancelled;
            StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
            StoreEvents.OnMarketRefund += OnMarketRefund;
            StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished;
            StoreEvents.OnRestoreTransactionsStarted += OnRestoreTransactionsStarted;
            StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
        }

        private static void UnLinkAllEvents()
        {
            StoreEvents.OnBillingNotSupported -= OnBillingNotSupported;
            StoreEvents.OnBillingSupported -= OnBillingSupported;
            StoreEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged -= OnGoodBalanceChanged;
            StoreEvents.OnGoodEquipped -= OnGoodEquipped;
            StoreEvents.OnGoodUnEquipped -= OnGoodUnEquipped;
            StoreEvents.OnGoodUpgrade -= OnGoodUpgrade;
            StoreEvents.OnItemPurchased -= OnItemPurchased;
            StoreEvents.OnItemPurchaseStarted -= OnItemPurchaseStarted;
            StoreEvents.OnMarketItemsRefreshFailed -= OnMarketItemsRefreshFailed;
            StoreEvents.OnMarketItemsRefreshFinished -= OnMarketItemsRefreshFinished;
            StoreEvents.OnMarketItemsRefreshStarted -= OnMarketItemsRefreshStarted;
            StoreEvents.OnMarketPurchase -= OnMarketPurchase;
            StoreEvents.OnMarketPurchaseCancelled -= OnMarketPurchaseCancelled;
            StoreEvents.OnMarketPurchaseStarted -= OnMarketPurchaseStarted;
            StoreEvents.OnMarketRefund -= OnMarketRefund;
            StoreEvents.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished;
            StoreEvents.OnRestoreTransactionsStarted -= OnRestoreTransactionsStarted;
            StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
        }


        #region store events handles

        private static void OnBillingNotSupported()
        {
            BillingState = BillingState.NotSupported;
        }

        private static void OnBillingSupported()
        {
            BillingState = BillingState.Supported;
        }

        private static void OnCurrencyBalanceChanged(VirtualCurrency vc, int balance, int amountAdded)
        {
            responce.Log(string.Format("OnCurrencyBalanceChanged({0}, {1}, {2})", vc.ItemId, balance, amountAdded));
            // Only the hint currency is handled. Listeners get the new count and the signed
            // change, for example -1 after a hint is spent. The balance is then saved into the
            // mirror that the RefreshingState setter restores from.
            if (vc.ItemId == HintItemId)
            {
                if (ActionHint != null) { ActionHint(HintCount); }
                if (ActionHintDelta != null) { ActionHintDelta(amountAdded); }
                else
                {
                    responce.LogWarning("OnCurrencyBalanceChanged DeltaListener is empty");
                }

                storeData.HintCount = balance;
            }



        }

        private static void OnGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
        {
            responce.Log(string.Format("OnGoodBalanceChanged({0}, {1}, {2})", good.ItemId, balance, amountAdded));
            // Checks the stored balance rather than the balance argument. Any positive balance of
            // a pack item unlocks its pack in Progress, while a drop to zero changes nothing.
            if (StoreInventory.GetItemBalance(good.ItemId) > 0)
            {
                if (good.ItemId.Equals(FirstPackItemId))
                {
                    Progress.UnLockPack(FirstPackId);
                }
                else if (good.ItemId.Equals(SecondPackItemId))
                {
                    Progress.UnLockPack(SecondPackId);
                }
                else if (good.ItemId.Equals(ThirdPackItemId))
                {
                    Progress.UnLockPack(ThirdPackId);
                }
            }
        }

        private static void OnSoomlaStoreInitialized()
        {
            Inited = true;
        }

        private static void OnUnexpectedErrorInStore(int message)
        {
            responce.Log(string.Format("OnUnexpectedErrorInStore({0})", message));
            if (ActionError != null) { ActionError(); }
        }


        private static void OnGoodEquipped(EquippableVG evg)
        {
            responce.Log(string.Format("OnGoodEquipped({0})", evg.ItemId));
        }

        private static void OnGoodUnEquipped(EquippableVG evg)
        {
            responce.Log(string.Format("OnGoodUnEquipped({0})", evg.ItemId));
        }

        private static void OnGoodUpgrade(VirtualGood good, UpgradeVG uvg)
        {
            responce.Log(string.Format("OnGoodUpgrade({0}, {1})", good.ItemId, uvg.ItemId));
        }

        private static void OnItemPurchased(PurchasableVirtualItem pvi, string payload)
        {
            responce.Log(string.Format("OnItemPurchased({0}, {1})", pvi.ItemId, payload));
        }

        private static void OnItemPurchaseStarted(PurchasableVirtualItem pvi)
        {
            responce.Log(string.Format("OnItemPurchaseStarted({0})", pvi.ItemId));
        }

        #region market

        private static void OnMarketItemsRefreshFailed()
        {
            RefreshingState = RefreshingState.Failed;
        }

        private static void OnMarketItemsRefreshFinished(List<MarketItem> items)
        {
            // MarketItems is set before the state turns Finished, so listeners reacting to
            // Finished, and Interactable, already see the new list.
            MarketItems = items;
            RefreshingState = RefreshingState.Finished;
            responce.Log(DebugLine(items));

        }

        private static void OnMarketItemsRefreshStarted()
        {
            RefreshingState = RefreshingState.Started;
        }

        private static void OnMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
        {
            responce.Log(string.Format("OnMarketPurchase({0}, {1}, {2})", pvi.ItemId, payload, extra));

            // Unlocks only when the item is actually held. On Android, each pack also sets its
            // PlayerPrefs flag, and local progress is saved through GPGSManager when an instance
            // exists.
            if (StoreInventory.GetItemBalance(pvi.ItemId) > 0)
            {
                if (pvi.ItemId.Equals(FirstPackItemId))
                {
                    Progress.UnLockPack(FirstPackId);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        PlayerPrefs.SetInt("firstPackBought", 1);
                    }
                }
                else if (pvi.ItemId.Equals(SecondPackItemId))
                {
                    Progress.UnLockPack(SecondPackId);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        PlayerPrefs.SetInt("secondPackBought", 1);
                    }
                }
                else if (pvi.ItemId.Equals(ThirdPackItemId))
                {
                    Progress.UnLockPack(ThirdPackId);
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        PlayerPrefs.SetInt("firdPackBought", 1);
                    }
                }
                if (Application.platform == RuntimePlatform.Android && GPGSManager.Instance!=null)
                {
                    GPGSProgress progress = new GPGSProgress();
                    progress.LoadFromLocal();
                    GPGSManager.SaveGame(progress);
                }
            }


            // Success is reported and HasSomeInApps is set for every completed market purchase,
            // including non-pack items and items whose balance is still zero.
            if (ActionItemMarketPurchase != null) { ActionItemMarketPurchase(ItemMarketPurchaseState.Successed, pvi); }
            HasSomeInApps = true;
        }

        private static void OnMarketPurchaseCancelled(PurchasableVirtualItem pvi)
        {
            responce.Log(string.Format("OnMarketPurchaseCancelled({0})", pvi.ItemId));
            if (ActionItemMarketPurchase != null) { ActionItemMarketPurchase(ItemMarketPurchaseState.Canceled, pvi); }
        }

        private static void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
        {
            responce.Log(string.Format("OnMarketPurchaseStarted({0})", pvi.ItemId));
            if (ActionItemMarketPurchase != null) { ActionItemMarketPurchase(ItemMarketPurchaseState.Started, pvi); }
        }

        private static void OnMarketRefund(PurchasableVirtualItem pvi)
        {
            responce.Log(string.Format("OnMarketRefund({0})", pvi.ItemId));
        }

        #endregion


        private static void OnRestoreTransactionsFinished(bool success)
        {
            // Maps the library's success flag onto the two finished states; either one re-enables
            // UISoomlaRestore.
            RestoreState = success ? RestoreState.FinishSuccessed : RestoreState.FinishFailed;
        }

        private static void OnRestoreTransactionsStarted()
        {
            RestoreState = RestoreState.Started;
        }

        #endregion

        #region helpers

        private static string DebugLine(MarketItem item)
        {
            // Argument 7, the ProductId, prints first, and the consumable slot is fixed to "none".
            return string.Format("\tItem {7}\n\t\tConsumable {0}\n\t\tCurrCode {1}\n\t\tDescription {2}\n\t\tPriceAndCurr {3}\n\t\tMicros {4}\n\t\tTitle {5}\n\t\tPrice {6}\n",
                    "none", item.MarketCurrencyCode, item.MarketDescription,
                    item.MarketPriceAndCurrency, item.MarketPriceMicros, item.MarketTitle, item.Price, item.ProductId);
        }

        private static string DebugLine(List<MarketItem> items)
        {
            // Concatenates one block per item; an empty list gives an empty string.
            string str = string.Empty;
            foreach (MarketItem item in items)
            {
                str += DebugLine(item);
            }

            return str;
        }

        #endregion
    }
}
