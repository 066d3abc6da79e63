/*
 * Label showing one pack's market price, read once each time it is enabled. When the store is not
 * interactable, it shows the localized no-connection text instead.
 */
using UnityEngine;

namespace MySoomlaStore
{
    /// <summary>
    /// UISoomlaPackPrice
    /// </summary>
    internal class UISoomlaPackPrice : UIText
    {

        [SerializeField]
        private int id;


        private void OnEnable()
        {
            if (MyStore.Interactable)
            {
                UpdatePrices();
            }
            else
            {

                Text = LocaleManager.GetText(LocaleManager.UI_TEXT.NoConnection);

            }
        }

        private void OnDisable()
        {

        }


        /// <summary>
        /// The PackPrice string goes through RUBConverter.RemoveRuble before display, and it is not
        /// refreshed while the label stays enabled.
        /// </summary>
        private void UpdatePrices()
        {
            string price = MyStore.PackPrice(id);
            price = RUBConverter.RemoveRuble(price);
            Text = price;
        }
    }
}
