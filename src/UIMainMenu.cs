/*
 * Main menu panel whose three buttons are wired only while it is active. Play goes to the pack
 * menu, except on the very first press, when it tries to jump straight into the last opened level.
 * Settings switches the UI state, and the third button opens an achievements screen that depends
 * on the platform. Listeners are added in OnEnable and removed in OnDisable, so toggling the panel
 * with Show and Close doesn't stack duplicate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMainMenu : MonoBehaviour {

    [SerializeField]
    private Button playButton;
    [SerializeField]
    private Button settingButton;
    [SerializeField]
    private Button gameCenterbutton;

    public void Show() {
        gameObject.SetActive(true);
    }

    public void Close() {
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        if (playButton != null) {
            playButton.onClick.AddListener(PressPlayButton);
        }
        if (settingButton != null) {
            settingButton.onClick.AddListener(() => {
                UIController.CurrState = UIState.Settings;
            });
        }
        if (gameCenterbutton != null) {
            gameCenterbutton.onClick.AddListener(() => {
                // Every platform other than Android goes through GameCenter.
                if (Application.platform != RuntimePlatform.Android)
                    GameCenter.ShowAchievmentUI();
                else
                    GPGSManager.ShowAchievmentsUI();
            });
        }
    }

    /// <summary>
    /// RemoveAllListeners also clears any listeners attached to these buttons elsewhere.
    /// </summary>
    private void OnDisable() {
        if (playButton != null) {
            playButton.onClick.RemoveAllListeners();
        }
        if (settingButton != null) {
            settingButton.onClick.RemoveAllListeners();
        }
        if (gameCenterbutton != null) {
            gameCenterbutton.onClick.RemoveAllListeners();
        }
    }

    private void PressPlayButton() {
        var key = "openfirstlevelonlyfirsttime";
        if (PlayerPrefs.HasKey(key)) {
            UIController.CurrState = UIState.PackMenu;
            return;
        } else {
            // The key is saved before the progress checks, so even if those checks fail, the
            // direct start is never attempted again.
            PlayerPrefs.SetString(key,"ok");
            var packId = Progress.LastOpenedPackId;
            // A negative pack or level id falls back to the pack menu.
            if (packId < 0) {
                UIController.CurrState = UIState.PackMenu;
                return;
            }
            var levelId = Progress.LastOpenedLevelId(packId);
            if (levelId < 0) {
                UIController.CurrState = UIState.PackMenu;
                return;
            }

            GameController.Start(packId, levelId);
            UIController.CurrState = UIState.GameMenu;
        }
    }
}
