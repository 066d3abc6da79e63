/*
 * Builds the current pack's level grid one button per frame, with a loading bar showing the share
 * of levels done. Building stops at the first level whose day mode is blocked. OnEnable fills the
 * header from GameController's current pack. It then starts UpdateCoroutine by string name, which
 * lets OnDisable stop it by the same name. OnDisable also clears every grid root and removes the
 * back-button listeners. The grid roots stay hidden while buttons are built and are all shown
 * together at the end.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILevelBonusMenu : MonoBehaviour
{
	[SerializeField] private Text _name;
	[SerializeField] private RectTransform[] gridRoots;
	[SerializeField] private GameObject[] levelButtonPrefabs;
	[SerializeField] private Button backButton;
	[SerializeField] private Text starCount;
	[SerializeField] private Text medalCount;
	[SerializeField] private Image loadingImage;
	[SerializeField] private GameObject progressObj;
	/// <summary>
	/// Buttons per grid root. With 24, level index 30 lands in gridRoots[1].
	/// </summary>
	[SerializeField] private int levelCountForRoot = 24;

	private void OnEnable()
	{
		if (backButton != null)
			backButton.onClick.AddListener(
				() =>
				{
					UIController.CurrState = UIState.PackMenu;
				}
			);

		UpdateUI(GameController.CurrPackInfo, GameController.CurrPackProgress);

		StartCoroutine("UpdateCoroutine",GameController.CurrPackInfo);
	}

	private void OnDisable()
	{
		if (backButton != null)
		{
			backButton.onClick.RemoveAllListeners();
		}
		foreach(var g in gridRoots)
			UIHelp.DeleteAllChild(g);
		StopCoroutine("UpdateCoroutine");
	}

	void UpdateUI(PackInfo packInfo, PackProgress packProgress)
	{
		if (_name != null)
		{
			_name.text = packInfo.Name;
		}

		if (starCount != null)
		{
			starCount.text = string.Format("{0} / {1}", packProgress.StarCount, packInfo.StarCount);
		}

		if (medalCount != null)
		{
			medalCount.text = string.Format("{0} / {1}", packProgress.MedalCount, packInfo.MedalCount);
		}

	}

	void SetLoading(float value)
	{
		if (loadingImage != null)
		{
			loadingImage.fillAmount = Mathf.Clamp(value, 0, 1);
		}
	}

	IEnumerator UpdateCoroutine(PackInfo packInfo)
	{
		yield return new WaitForEndOfFrame();

		if (progressObj != null)
		{
			progressObj.SetActive(true);
		}
		if (loadingImage != null)
		{
			loadingImage.gameObject.SetActive(true);
		}
		SetLoading(0);

		// Old buttons are removed first, so a rebuild does not add to buttons still in the roots.
		foreach (var g in gridRoots)
			UIHelp.DeleteAllChild(g);

		var bufNum = 0;

		foreach(var g in gridRoots)
			g.gameObject.SetActive(false);

		var levelNum = 0;
		foreach (var level in packInfo.Levels)
		{
			var progress = Progress.GetProgress(packInfo.Id, level.Id);

			// The loop ends at the first blocked level. Later levels get no button, and the
			// loading bar then stops below full.
			if (progress.DayMode.State != ModeState.Blocked)
			{
				// The prefab is picked by pack Id. The root index is the level index divided by
				// levelCountForRoot.
				var buf = UIHelp.Create(levelButtonPrefabs[packInfo.Id], gridRoots[levelNum/levelCountForRoot]);
				buf.GetComponent<UILevelButton>().Show(packInfo.Id, level, true);
			}
			else
				break;

			bufNum++;
			// For example, after 6 of 24 levels the bar fill is 0.25.
			SetLoading(((float)bufNum) / packInfo.Levels.Count);
			levelNum++;
			// Yields once per button, so one button is added each frame.
			yield return null;
		}

		if (loadingImage != null)
		{
			loadingImage.gameObject.SetActive(false);
		}
		if (progressObj != null)
		{
			progressObj.SetActive(false);
		}
		foreach(var g in gridRoots)
			g.gameObject.SetActive(true);
	}
}
