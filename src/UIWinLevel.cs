/*
 * Drives the level-complete screen. While the screen is enabled, it binds its buttons to the game
 * controller and follows progress changes to enable the next button. It shows the last result's
 * stars, medal and level label. On Android, opening the screen also loads the local progress and
 * saves it through GPGSManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIWinLevel : MonoBehaviour
{

    [SerializeField] private Button menuButton;
    [SerializeField] private Button reloadButton;
    [SerializeField] private Button nextButton;

    [SerializeField] private Text packNameText;
    [SerializeField] private Text isCompletedText;

    [SerializeField] private Animator star1;
    [SerializeField] private Animator star2;
    [SerializeField] private Animator star3;
	[SerializeField] private Image MedalImage;
	[SerializeField] private Color activeColor;
	[SerializeField] private Color passiveColor;

	[SerializeField] float timeStars = 1f;


    void OnEnable ()
    {
        if (menuButton != null)
			menuButton.onClick.AddListener (() => GameController.OpenMenu (false));
        if (reloadButton != null)
            reloadButton.onClick.AddListener(() => GameController.ReloadLevel());
        
        if (nextButton != null)
            nextButton.onClick.AddListener(() => GameController.NextLevel());

        Progress.ActionSetProgress += HandleSetProgress;
        // The handler is called once directly so the next button is correct before any progress
        // event arrives.
        HandleSetProgress();        

        if (Application.platform == RuntimePlatform.Android)
        {
			GPGSProgress syncProgress = new GPGSProgress();        
	        syncProgress.LoadFromLocal();
	        GPGSManager.SaveGame(syncProgress);
                
        }
        UpdateUI(GameController.LastResult);        
    }

    void HandleSetProgress()
    {
        if (nextButton != null)
            nextButton.interactable =  GameController.HaveNextLevel;
    }

    void OnDisable ()
    {
        if (menuButton != null)
            menuButton.onClick.RemoveAllListeners();
        
        if (reloadButton != null)
            reloadButton.onClick.RemoveAllListeners();

        if (nextButton != null)
            nextButton.onClick.RemoveAllListeners();
        
        Progress.ActionSetProgress -= HandleSetProgress;
    }



	void UpdateUI(LevelResult result)
    {                
        // With no result, the stars, label and medal keep whatever they showed last time.
        if (result == null)
        {
            return;
        }

        // A StarCount of 2, for example, turns on stars 1 and 2 and leaves star 3 off.
        SetStars(result.StarCount >= 1, result.StarCount >= 2, result.StarCount >= 3);

        if (packNameText != null)
        {
            // The level id is shown one-based: pack 3 with level id 4 reads "3-5" after the
            // localized level word.
            packNameText.text = LocaleManager.GetText(LocaleManager.UI_TEXT.Level) + " " + GameController.CurrPackId + "-" + ((GameController.CurrLevelId) + 1);
        }
        if (MedalImage != null)
        {
            MedalImage.enabled = result.IsMedal;
        }
        isCompletedText.text = LocaleManager.GetText(LocaleManager.UI_TEXT.IsComplete); 
    }


    void SetStars(bool isStar1, bool isStar2, bool isStar3)
    {
        // Each star's Animator must have an "isOn" bool parameter.
        star1.SetBool("isOn", isStar1);
        star2.SetBool("isOn", isStar2);
        star3.SetBool("isOn", isStar3);
    }

}
