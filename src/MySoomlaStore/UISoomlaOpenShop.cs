/*
 * Button that opens the hint shop popup through MyStore.
 */
using UnityEngine;
using MySoomlaStore;

namespace MySoomlaStore
{
    /// <summary>
    /// UISoomlaOpenShop
    /// </summary>
    internal class UISoomlaOpenShop : UIButton
    {
        protected override void ButtonAction()
        {
            base.ButtonAction();
            MyStore.OpenHintShop();
        }
    }
}
