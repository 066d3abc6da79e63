/*
 * Button that starts buying one pack by showing MyStore's confirm popup.
 */
using UnityEngine;
using MySoomlaStore;

namespace MySoomlaStore
{
    /// <summary>
    /// UISoomlaPackButton
    /// </summary>
    internal class UISoomlaPackButton : UIButton
    {
        /// <summary>
        /// Pack id set in the inspector; MyStore acts only on 2, 3 or 4.
        /// </summary>
        [SerializeField]
        private int id;

        protected override void ButtonAction()
        {
            base.ButtonAction();
            
            // Clicks while the store is not interactable do nothing beyond the base action.
            if (MyStore.Interactable)
            {
                Debug.Log("Billing Request... buy pack number " + id);

                MyStore.BuyPack(id);
            }
        }
    }
}
