/*
 * A button that switches from the settings window to the language window.
 */
using UnityEngine;

public class UILanguageButton : UIButton
{
    [SerializeField]
    private GameObject settingsWindow;
    [SerializeField]
    private GameObject languageWindow;

    protected override void ButtonAction()
    {
        // The base action runs first, then the language window opens and the settings window
        // closes.
        base.ButtonAction();

        languageWindow.SetActive(true);
        settingsWindow.SetActive(false);
    }
}
