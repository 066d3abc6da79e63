/*
 * Shows a connection message and lists the store's currency packs, creating one prefab instance
 * per pack. On enable it subscribes to billing-state and init events, which only refresh the
 * message. It then loads localized text and builds the pack list once. Because the list is built
 * only in OnEnable, later store changes appear only after the panel is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using System.Collections.Generic;

namespace MySoomlaStore
{
    class UISoomlaShop : MonoBehaviour
    {
        [SerializeField]
        GameObject prefabVCPack;
        [SerializeField]
        Text stateInfo;
        [SerializeField]
        Transform root;

        [SerializeField]
        string textOn = "Try help of the rainbow magic!";
        [SerializeField]
        string textOff = "No connection";


        void OnEnable()
        {
            MyStore.ActionBiilingState += HandlerBillingState;
            MyStore.ActionInited += HandlerInited;

            // Localized texts replace the serialized defaults on each enable, before the first
            // message is shown.
            textOn = LocaleManager.GetText(LocaleManager.UI_TEXT.TryHelpOfRainBowMagic);
            textOff = LocaleManager.GetText(LocaleManager.UI_TEXT.NoConnection);


            TryToUpdateUI();
            UpdateUI();
        }

        void OnDisable()
        {
            MyStore.ActionBiilingState -= HandlerBillingState;
            MyStore.ActionInited -= HandlerInited;
        }

        void HandlerBillingState(BillingState state)
        {
            TryToUpdateUI();
        }

        void HandlerInited(bool state)
        {
            TryToUpdateUI();
        }

        void TryToUpdateUI()
        {
            if (MyStore.Interactable) ShowMessage(textOn);
            else ShowMessage(textOff);
        }

        void UpdateUI()
        {
            UIHelp.DeleteAllChild(root);

            List<VirtualCurrencyPack> packs = StoreInfo.CurrencyPacks;
            // Sorts ascending by amount. The comparer never returns 0, so packs with equal amounts
            // have no fixed order.
            packs.Sort((x, y) => x.CurrencyAmount < y.CurrencyAmount ? -1 : 1);

            foreach (VirtualCurrencyPack item in packs)
            {
                GameObject go = UIHelp.Create(prefabVCPack, root);
                if (go != null)
                {
                    go.name = item.Name;
                    UISoomlaVCPack element = go.GetComponent<UISoomlaVCPack>();
                    // Setting Pack fills that element's labels and price.
                    if (element != null) element.Pack = item;
                }
            }
        }

        void ShowMessage(string message)
        {
            if (stateInfo != null) stateInfo.text = message;
        }
    }
}
