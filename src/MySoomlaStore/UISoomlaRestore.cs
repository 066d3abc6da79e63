/*
 * Restore button that asks GPGSManager to check its connection and stays disabled while MyStore
 * reports a restore in progress. The state handler is attached only while the button is enabled,
 * so state changes that happen while it is disabled are missed.
 */
using UnityEngine;
using MySoomlaStore;

namespace MySoomlaStore
{
    /// <summary>
    /// UISoomlaRestore
    /// </summary>
    internal class UISoomlaRestore : UIButton
    {
        protected override void OnEnable()
        {
            base.OnEnable();
            MyStore.ActionRestoreState += HandlerRestoreState;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            MyStore.ActionRestoreState -= HandlerRestoreState;
        }

        protected override void ButtonAction()
        {
            base.ButtonAction();

            // The coroutine runs on the GPGSManager instance, so it keeps running if this button
            // is disabled.
            GPGSManager.Instance.StartCoroutine(GPGSManager.Instance.CheckConnection());
        }

        private void HandlerRestoreState(RestoreState state)
        {
            // Every state except Started re-enables the button.
            switch (state)
            {
                case RestoreState.None:
                case RestoreState.FinishFailed:
                case RestoreState.FinishSuccessed:
                    button.interactable = true;
                    break;
                case RestoreState.Started:
                    button.interactable = false;
                    break;
            }
        }
    }
}
