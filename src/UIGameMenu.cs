/*
 * Drives the in-level menu. While enabled, it tints three star images from the star counts that
 * LevelStatistic reports and sends reload and pause button clicks to GameController. Pause swaps
 * between the pause panel and the in-game panel. Everything subscribed in OnEnable is released in
 * OnDisable, so the menu can be enabled and disabled again without duplicate handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameMenu : MonoBehaviour
{
    [SerializeField]
    private Button reloadButton;
    [SerializeField]
    private Button pauseButton;
    [SerializeField]
    private Image star1;
    [SerializeField]
    private Image star2;
    [SerializeField]
    private Image star3;
    [SerializeField]
    private Color activeColor;
    [SerializeField]
    private Color passiveColor;

    [SerializeField]
    private GameObject pauseMenu;
    [SerializeField]
    private GameObject inGameMenu;
    [SerializeField]
    private GameObject progressMenu;
    
    /// <summary>
    /// Hides the progress panel whenever a level finishes loading; OnEnable shows it again.
    /// </summary>
    private void OnLevelWasLoaded(int i)
    {
        progressMenu.SetActive(false);
    }

    private void OnEnable()
    {
        progressMenu.SetActive(true);

        // Passing 0 resets all three stars to the passive colour before live updates arrive.
        UpdateValue(ConditionType.star, 0);
        LevelStatistic.Update += UpdateValue;
        LevelStatistic.ResetAll += HandleResetAll;

        if (reloadButton != null)
        {
            reloadButton.onClick.AddListener(() => 
            {
                GameController.ReloadLevel(true);
            });
        }

        if (pauseButton != null)
        {
            pauseButton.onClick.AddListener(() => 
            {
                GameController.Pause(true);
            });
        }
    }

    /// <summary>
    /// Returns all stars to the passive colour when the statistics are reset.
    /// </summary>
    private void HandleResetAll()
    {
        star1.color = passiveColor;
        star2.color = passiveColor;
        star3.color = passiveColor;
    }

    private void OnDisable()
    {
        LevelStatistic.Update -= UpdateValue;
        LevelStatistic.ResetAll -= HandleResetAll;
        
        if (reloadButton != null)
        {
            // RemoveAllListeners clears every runtime listener on the button, not only the one
            // added in OnEnable.
            reloadButton.onClick.RemoveAllListeners();
        }

        if (pauseButton != null)
        {
            pauseButton.onClick.RemoveAllListeners();
        }
    }

    /// <summary>
    /// Reacts only to star updates and ignores other condition types. For example, value 2 makes
    /// star1 and star2 active and star3 passive; 0 or a negative value makes all three passive.
    /// </summary>
    private void UpdateValue(object obj, int value)
    {
        if (obj.Equals(ConditionType.star))
        {
            star1.color = (value >= 1) ? activeColor : passiveColor;
            star2.color = (value >= 2) ? activeColor : passiveColor;
            star3.color = (value >= 3) ? activeColor : passiveColor;
        }
    }

    /// <summary>
    /// When true, it shows the pause panel and hides the in-game panel; when false, the reverse. A
    /// missing panel is skipped.
    /// </summary>
    public void Pause(bool value)
    {
        if (pauseMenu != null)
        {
            pauseMenu.gameObject.SetActive(value);
        }

        if (inGameMenu != null)
        {
            inGameMenu.gameObject.SetActive(!value);
        }
    }
}
