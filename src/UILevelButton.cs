/*
 * Shows one level's number, star sprite and medal icon, using that level's day-mode progress. When
 * clicked, it starts the level and switches the UI to the game menu. Show caches the pack id and
 * level info for the click handler. Show also reads saved progress and draws nothing when that
 * progress is null. The click listener is added in OnEnable and removed in OnDisable, on the
 * Button that RequireComponent keeps on this object.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UILevelButton : MonoBehaviour
{
	[SerializeField]private Sprite starNo;
	[SerializeField]private Sprite starOne;
	[SerializeField]private Sprite starTwo;
	[SerializeField]private Sprite starThree;
	[SerializeField]private Text _name;
	[SerializeField]private Image _isMedal;
	[SerializeField]private Image starImage;
	[SerializeField]private Button button;

	private int packId;
	private bool isDayMode;
	/// <summary>
	/// Set by Show. The click handler does nothing while it is null.
	/// </summary>
	private LevelInfo info;

	private void OnEnable()
	{
		gameObject.GetComponent<Button>().onClick.AddListener(() => {
			if(info != null)
			{
				GameController.Start(packId,info.Id);
				UIController.CurrState = UIState.GameMenu;
			}
		});
	}

	private void OnDisable()
	{
		gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
	}

	public void Show(int packId, LevelInfo info, bool isDayMode)
	{
		this.info = info;
		this.packId = packId;
		this.isDayMode = isDayMode;

		LevelProgress progress = Progress.GetProgress(packId, info.Id);
	
		if(info == null || progress == null) return;

		UpdateUI(info,progress, isDayMode);
	}

	void LevelUpdate(int packId, LevelProgress progress)
	{
		if(packId == this.packId && progress.Id == info.Id)
		{
			UpdateUI(info, progress, isDayMode);
		}
	}

	void UpdateUI (LevelInfo info, LevelProgress progress,bool isDayMode)
	{
		// выбираем режим с которым имеем дело
		var mode = info.DayMode;
		var modeProg = progress.DayMode;

		// включаем или выключаем кнопку по открытости этого режима данного уровня
		if(modeProg.State == ModeState.Closed)
		{
			if(_name != null)
			{
				_name.enabled = false;
			}
			if(_isMedal != null)
			{
				_isMedal.enabled = false;
			}
			if(starImage != null)
			{
				starImage.enabled = false;
			}
			if(button != null)
			{
				button.interactable = false;
			}
		}
		else
		{
			if(_name != null)
			{
				_name.enabled = true;
			}

			if(starImage != null)
			{
				starImage.enabled = true;
			}
			if(button != null)
			{
				button.interactable = true;
			}

				if(_name != null)
				{
					// The label is one-based: level Id 0 shows "1", Id 9 shows "10".
					_name.text = (info.Id+1).ToString();
				}
				if(_isMedal != null)
				{
					_isMedal.enabled = modeProg.IsMedal;
				}
				// A star count outside 0–3 leaves the previous sprite in place.
				switch(modeProg.StarCount){
				case 0:
					starImage.sprite = starNo;
					break;
				case 1:
					starImage.sprite = starOne;
					break;
				case 2:
					starImage.sprite = starTwo;
					break;
				case 3: 
					starImage.sprite = starThree;
					break;
				}
		}
	}
}
