/*
 * Shows one pack's play button and lock state, for the pack id set in the inspector. Awake caches
 * that pack's info. OnEnable subscribes to pack-progress updates, wires the play button to select
 * the pack and open the level menu, and draws the current state. OnDisable removes both the
 * subscription and the listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPackButton : MonoBehaviour
{
	[SerializeField] private Text _moreStarNeed;
	[SerializeField] private Button playButton;
	[SerializeField] private int packId;
	[SerializeField] private GameObject lockGroup;

	private PackInfo info;

	private void Awake()
	{
		info = PacksInfo.GetInfo(packId);
	}

	private void OnEnable()
	{
		Progress.ActionPackUpdate += HandleActionPackUpdate;

		if (playButton != null)
			playButton.onClick.AddListener(
				() =>
				{
					if(info != null)
					{
						GameController.SetId(id:info.Id);
						UIController.CurrState = UIState.LevelMenu;
					}
				}
			);
		var progress = Progress.GetProgress(packId);

		if(info == null || progress == null) return;

		UpdateUI(info, progress);
	}

	void HandleActionPackUpdate(PackProgress packProgress)
	{
		// Updates for other packs are ignored.
		if(packProgress.Id == packId)
		{
			UpdateUI(info, packProgress);
		}
	}

	private void OnDisable()
	{
		Progress.ActionPackUpdate -= HandleActionPackUpdate;

		if (playButton != null)
		{
			playButton.onClick.RemoveAllListeners();
		}
	}

	void UpdateUI (PackInfo info, PackProgress progress)
	{
		if(playButton != null)
		{
			playButton.interactable = progress.IsOpen;
		}
		if (_moreStarNeed != null)
		{
			if (progress.IsOpen)
			{
				_moreStarNeed.text = string.Empty;
			}
			else
			{
				// Locked-pack text: pack 0 shows the LoginFB text. Star-based packs show
				// MinStarCount through the stars-needed text. Other packs show MinStarCount
				// through the crowns text.
				if(info.Id ==0){
					_moreStarNeed.text = LocaleManager.GetText(LocaleManager.UI_TEXT.LoginFB);
				}else if(info.IsStarBase){
					_moreStarNeed.text =string.Format(LocaleManager.GetText(LocaleManager.UI_TEXT.NeedStartsToUnlock),info.MinStarCount);
				}else if(!info.IsStarBase){
					_moreStarNeed.text =string.Format(LocaleManager.GetText(LocaleManager.UI_TEXT.CrownsToUnlock),info.MinStarCount);
				}
			}
		}

		if(lockGroup != null)
		{
			// The lock group is shown exactly when the play button is not interactable.
			lockGroup.SetActive(!progress.IsOpen);
		}
			
	}
}
