/*
 * Wires the pause screen's buttons to the game controller while the screen is enabled and fills in
 * the current level label. Listeners are added in OnEnable and removed in OnDisable. Each time the
 * screen is reopened it therefore starts with exactly one handler per button, instead of stacking
 * a new copy on every show.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPauseMenu : MonoBehaviour
{

	[SerializeField] Button menuButton;
	[SerializeField] Button restartButton;
	[SerializeField] Button continueButton;
	[SerializeField] Button nextButton;
	[SerializeField] Text nameText;

	void OnEnable ()
	{
		if (menuButton != null)
			menuButton.onClick.AddListener (() => GameController.OpenMenu (true));
		if (restartButton != null)
			restartButton.onClick.AddListener (() => GameController.ReloadLevel (true));

		if (continueButton != null)
			continueButton.onClick.AddListener (() => GameController.Pause (false));
		
		if (nextButton != null)
			nextButton.onClick.AddListener (() => GameController.NextLevel (true));

		// The next button is enabled only when the controller reports a following level, and this
		// is re-read each time the screen opens.
		nextButton.interactable = GameController.HaveNextLevel;		
		
		// The level id is shown one-based, so pack 2 with level id 0 displays as "2 - 1" after the
		// localized level word.
		if (nameText != null)
			nameText.text = string.Format (LocaleManager.GetText (LocaleManager.UI_TEXT.Level) + " {0} - {1}", GameController.CurrPackId,  GameController.CurrLevelId + 1);
		
	}

	/// <summary>
	/// RemoveAllListeners clears only the handlers added at runtime, which is every handler
	/// OnEnable registered.
	/// </summary>
	void OnDisable ()
	{
		if (menuButton != null)
			menuButton.onClick.RemoveAllListeners ();
		if (restartButton != null)
			restartButton.onClick.RemoveAllListeners ();

		if (continueButton != null)
			continueButton.onClick.RemoveAllListeners ();
		
		if (nextButton != null)
			nextButton.onClick.RemoveAllListeners ();

		
	}

}
