/*
 * Button that calls MyStore.Clear with the first flag false and the second true, after the base
 * action.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

namespace MySoomlaStore
{
    class UISoomlaClearPacks : UIButton
    {
        protected override void ButtonAction()
        {
            base.ButtonAction();
            MyStore.Clear(false, true);
        }
    }
}
