/*
 * Label showing the hint count, or "?" until MyStore reports it is initialized. It rechecks
 * whenever hints, the refresh state or initialization change.
 */
using MySoomlaStore;


namespace MySoomlaStore
{
    /// <summary>
    /// UISoomlaHintText
    /// </summary>
    internal class UISoomlaHintText : UIText
    {
        private void OnEnable()
        {
            MyStore.ActionHint += HandlerHint;
            MyStore.ActionRefreshState += HandleResfreshingState;
            MyStore.ActionInited += HandleInited;
            // Checks at once on enable so that changes made while disabled, when no handlers were
            // attached, are still shown.
            Check();
        }

        private void OnDisable()
        {
            MyStore.ActionHint -= HandlerHint;
            MyStore.ActionRefreshState -= HandleResfreshingState;
            MyStore.ActionInited -= HandleInited;
        }

        private void HandleResfreshingState(RefreshingState state) { Check(); }

        private void HandlerHint(int value) { Check(); }

        private void HandleInited(bool value) { Check(); }

        private void Check()
        {
            if (MyStore.Inited)
            {
                Text = MyStore.HintCount.ToString();

            }
            else
            {
                Text = "?";
            }
        }
    }}
