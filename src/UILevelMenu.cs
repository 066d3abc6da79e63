/*
 * Lists every level of the current pack as a button, adding one per frame, whatever that level's
 * progress. While it runs, a loading bar and progressObj are shown; once done they hide and
 * nonProgressObj is shown. OnEnable fills the name, star and medal totals from GameController's
 * current pack. It then starts UpdateCoroutine by string name so that OnDisable can stop it by
 * name. OnDisable also hides nonProgressObj, clears every grid root and removes the back-button
 * listeners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UILevelMenu : MonoBehaviour
{
	[SerializeField] private Text _name;
	[SerializeField] private RectTransform[] gridRoots;
	[SerializeField] private GameObject[] levelButtonPrefabs;
	[SerializeField] private Button backButton;
	[SerializeField] private Text starCount;
	[SerializeField] private Text medalCount;
	[SerializeField] private Image loadingImage;
	[SerializeField] private GameObject progressObj;
	[SerializeField] private GameObject nonProgressObj;
	/// <summary>
	/// Buttons per grid root before the next root is used.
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
		if (nonProgressObj != null)
		{
			nonProgressObj.SetActive(false);
		}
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
			// Pack 0 shows only the localized name. Pack 3 shows "3. " followed by its name.
			_name.text = (packInfo.Id > 0 ?packInfo.Id.ToString() + ". ": string.Empty) + LocaleManager.GetPackName(packInfo.Id);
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

		if (nonProgressObj != null)
		{
			nonProgressObj.SetActive(false);
		}
		if (loadingImage != null)
		{
			loadingImage.gameObject.SetActive(true);
		}
		SetLoading(0);

		// Clearing first keeps a rebuild from adding to buttons still in the roots.
		foreach (var g in gridRoots)
			UIHelp.DeleteAllChild(g);

		var bufNum = 0;

		// Roots stay hidden until every button exists, then are shown together at the end.
		foreach(var g in gridRoots)
			g.gameObject.SetActive(false);

		var levelNum = 0;
		foreach (var level in packInfo.Levels)
		{
				// The prefab is picked by pack id. The root index is the level index divided by
				// levelCountForRoot: with 24, index 47 goes to root 1 and index 48 to root 2.
				var buf = UIHelp.Create(levelButtonPrefabs[packInfo.Id], gridRoots[levelNum/levelCountForRoot]);
				buf.GetComponent<UILevelButton>().Show(packInfo.Id, level, true);
			bufNum++;
			// The fill reaches 1 with the last level's button.
			SetLoading(((float)bufNum) / packInfo.Levels.Count);
			levelNum++;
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
		if (nonProgressObj != null)
		{
			nonProgressObj.SetActive(true);
		}
		foreach(var g in gridRoots)
			g.gameObject.SetActive(true);
	}
}
