using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

namespace MySoomlaStore
{
    /// <summary>
    /// Clears with only the hints flag set; the flags are interpreted by MyStore.Clear.
    /// </summary>
    class UISoomlaClearHints : UIButton
    {
        protected override void ButtonAction()
        {
            base.ButtonAction();
            MyStore.Clear(true);
        }
    }
}
