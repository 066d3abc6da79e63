/*
 * Button for one currency pack: it shows the pack's description, amount and market price, and
 * starts a market purchase when pressed. Every enabled instance is kept in a static list, so a
 * purchase event for one pack can lock or unlock all pack buttons together. A static flag records
 * that a purchase is in progress. Store events refresh the price, which also reapplies that lock.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

namespace MySoomlaStore
{
    class UISoomlaVCPack : UIButton
    {
        [SerializeField]
        Text _information;
        [SerializeField]
        Text _price;
        [SerializeField]
        Text _count;

        VirtualCurrencyPack _pack;


        /// <summary>
        /// Holds enabled instances only; each is added in OnEnable and removed in OnDisable.
        /// </summary>
        static List<UISoomlaVCPack> list = new List<UISoomlaVCPack>();

        static bool Interactable
        {
            set
            {
                // Setting this changes every listed button, not just the current one.
                foreach (UISoomlaVCPack item in list) item.button.interactable = value;
            }
        }

        /// <summary>
        /// Set while a purchase of a pack has Started and the shop is open, so no other event
        /// unlocks the buttons.
        /// </summary>
        static bool purchaseStarted;

        internal VirtualCurrencyPack Pack
        {
            get { return _pack; }
            set
            {
                _pack = value;
                // The value must be non-null, since CurrencyAmount is read from it.
                if (_information != null) _information.text = GetFoolDescription(value);
                if (_count != null) _count.text = value.CurrencyAmount.ToString();
                UpdatePrice();
            }
        }


        protected override void ButtonAction()
        {
            base.ButtonAction();
            // This only calls the store; buttons are locked later, when the Started purchase event
            // arrives.
            MyStore.Buy(Pack.ItemId);
        }

        protected override void OnEnable()
        {
            base.OnEnable();

            // The Contains check keeps a button from being listed twice.
            if (!list.Contains(this)) list.Add(this);

            MyStore.ActionBiilingState += HandlerBillingState;
            MyStore.ActionInited += HandlerInited;
            MyStore.ActionRefreshState += HandlerRefreshState;
            MyStore.ActionItemMarketPurchase += HandlerItemMarketPurchase;
            // The price and lock state are refreshed on each enable.
            UpdatePrice();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            if (list.Contains(this)) list.Remove(this);
            // A closed shop hears no end of the purchase, so its lock goes with the last button.
            if (list.Count == 0) purchaseStarted = false;

            MyStore.ActionBiilingState -= HandlerBillingState;
            MyStore.ActionInited -= HandlerInited;
            MyStore.ActionRefreshState -= HandlerRefreshState;
            MyStore.ActionItemMarketPurchase -= HandlerItemMarketPurchase;
        }

        void HandlerBillingState(BillingState state)
        {
            UpdatePrice();
        }

        void HandlerInited(bool state)
        {
            UpdatePrice();
        }

        void HandlerRefreshState(RefreshingState state)
        {
            UpdatePrice();
        }

        void HandlerItemMarketPurchase(ItemMarketPurchaseState state, PurchasableVirtualItem item)
        {
            // Only events for this button's pack are handled, but the result applies to all
            // buttons. Started locks them; any other state clears the flag and unlocks them if the
            // store is interactable.
            if (item == Pack)
            {
                purchaseStarted = state == ItemMarketPurchaseState.Started;
                Interactable = !purchaseStarted && MyStore.Interactable;
            }
        }

        void UpdatePrice()
        {
            if (MyStore.Interactable && Pack != null)
            {
                // This assumes a market purchase type; the price string passes through
                // RUBConverter.RemoveRuble before it is displayed.
                string info = (Pack.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceAndCurrency;
                info = RUBConverter.RemoveRuble(info);
                _price.text = info;
                // Re-enables every listed button unless a purchase is in progress.
                Interactable = !purchaseStarted;
            }
            else
            {
                _price.text = "???";
                // Only this button is disabled here, unlike the setter that affects all buttons.
                button.interactable = false;
            }
        }



        /// <summary>
        /// Builds a diagnostic string of the pack's fields, followed by either market-item fields
        /// or virtual-item purchase fields; the two type checks are independent.
        /// </summary>
        string GetFoolDescription(VirtualCurrencyPack value)
        {
            string result = string.Empty;
            result += "CurrItemId " + value.CurrencyItemId + ", ";
            result += "Desc " + value.Description + ", ";
            result += "ID " + value.ID + ", ";
            result += "ItemId " + value.ItemId + ", ";
            result += "Name " + value.Name + ", ";
            result += "PType " + value.PurchaseType + "\n";
            if (value.PurchaseType is PurchaseWithMarket)
            {
                result += "\tMCC " + (value.PurchaseType as PurchaseWithMarket).MarketItem.MarketCurrencyCode + ", ";
                result += "\tMD " + (value.PurchaseType as PurchaseWithMarket).MarketItem.MarketDescription + ", ";
                result += "\tMPAC " + (value.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceAndCurrency + ", ";
                result += "\tMPM " + (value.PurchaseType as PurchaseWithMarket).MarketItem.MarketPriceMicros + ", ";
                result += "\tMT " + (value.PurchaseType as PurchaseWithMarket).MarketItem.MarketTitle + ", ";
                result += "\tPrice " + (value.PurchaseType as PurchaseWithMarket).MarketItem.Price + ", ";
                result += "\tProductId " + (value.PurchaseType as PurchaseWithMarket).MarketItem.ProductId + ", ";
            }
            if(value.PurchaseType is PurchaseWithVirtualItem)
            {
                result += "PurchaseWithVirtualItem\n";
                result += "\tAmount " + (value.PurchaseType as PurchaseWithVirtualItem).Amount + "\n";
                result += "\tAssociatedItem " + (value.PurchaseType as PurchaseWithVirtualItem).AssociatedItem + "\n";
                result += "\tTargetItemId " + (value.PurchaseType as PurchaseWithVirtualItem).TargetItemId + "\n";
            }

            return result;

        }

    }
}
