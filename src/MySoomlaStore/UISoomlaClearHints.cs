using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

namespace MySoomlaStore
{
    /// <summary>
    /// The press only runs the base button behaviour and clears nothing.
    /// </summary>
    class UISoomlaClearHints : UIButton
    {
        protected override void ButtonAction()
        {
            base.ButtonAction();
        }
    }
}
