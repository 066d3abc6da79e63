/*
 * Button that calls MyStore.Clear with both flags true after running the base button action.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

namespace MySoomlaStore
{
    class UISoomlaClearAll : UIButton
    {
        protected override void ButtonAction()
        {
            base.ButtonAction();
            MyStore.Clear(true, true);
        }
    }
}
