/*
 * Button that asks MyStore to use a hint and hides itself once the current level is hinted.
 */
using UnityEngine;

namespace MySoomlaStore
{
    /// <summary>
    /// UISoomlaHintButton
    /// </summary>
    internal class UISoomlaHintButton : UIButton
    {
        protected override void ButtonAction()
        {
            base.ButtonAction();
            MyStore.UseHint();
        }

        protected override void Awake()
        {
            base.Awake();
            // Subscribed in Awake and removed in OnDestroy, not on enable and disable, because
            // Show deactivates this object and it must still hear a false value to reappear.
            GameController.ActionLevelIsHinted += Show;
        }

        protected void OnDestroy()
        {
            GameController.ActionLevelIsHinted -= Show;
        }

        private void Show(bool value)
        {
            gameObject.SetActive(!value);
        }
    }
}
