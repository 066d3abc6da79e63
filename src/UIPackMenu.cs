/*
 * Drives the horizontally paged pack selector. Each page index of the FixedScrollRect selects the
 * entry at that index in packIds and in the star, medal, name and lock arrays. OnEnable rebuilds
 * those strings from saved progress, wires the back and arrow buttons, and draws the current page.
 * Any pack-progress update runs OnDisable then OnEnable to rebuild everything. Pages change
 * through the rect's OnIntValueChanged, the arrows, GoPack, and GameController's current-id event,
 * which stays subscribed from Awake until OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPackMenu : MonoBehaviour
{
	[SerializeField] private RectTransform gridRoot;
	[SerializeField] private GameObject packButtonPrefab;
	[SerializeField] private Button backButton;
	[SerializeField] private FixedScrollRect rect;
	[SerializeField] private Button leftButton;
	[SerializeField] private Button rightButton;
	/// <summary>
	/// These arrays are indexed by page and by position in packIds. Each must be at least as long
	/// as packIds and as the page count.
	/// </summary>
	[SerializeField] private string[] starStrings = new string[0];
	[SerializeField] private string[] medalStrings = new string[0];
	[SerializeField] private string[] nameStrings = new string[0];

	[SerializeField] private bool[] isLocked = new bool[0];

	[SerializeField] private int[] packIds = new int[0];	

	[Header("Информация о выбранном паке")]
	[SerializeField] private Text packName;
	[SerializeField] private Text stars;
	[SerializeField] private Text medals;
	[SerializeField] private Text gameProgress;

	[Header("This group contains information about upper star/medal group for current pack")]
	[SerializeField] private GameObject medalIcon;
	[SerializeField] private GameObject medalText;
	[SerializeField] private GameObject starIcon;
	[SerializeField] private GameObject starText;
	[SerializeField] private GameObject lockedText;
	/// <summary>
	/// Pages at these indices hide the medal group, and lastGroupId also hides the star group. With
	/// 0 and 5, page 0 shows stars only and page 5 shows neither.
	/// </summary>
	[SerializeField] private int firstGroupId;
	[SerializeField] private int lastGroupId = 5;

	private void OnEnable()
	{
		GenerateStrings();

		if (backButton != null)
			backButton.onClick.AddListener(
				() =>
				{
					UIController.CurrState = UIState.MainMenu;
				}
			);
		if (leftButton != null)
			leftButton.onClick.AddListener(
				GoLeft
				);
			
		 
		if (rightButton != null)
			rightButton.onClick.AddListener(
				GoRight
			);
		if (gameProgress != null)
		{
			gameProgress.text =	string.Format("Progress s{0}/{1}, m{2}/{3}",
			                    Progress.StarCount,
			                    PacksInfo.StarCount,
			                    Progress.MedalCount,
			                    PacksInfo.MedalCount);
		}
		rect.OnIntValueChanged += HandleOnIntValueChanged;
		// Called once directly so the header matches the page the rect already shows.
		HandleOnIntValueChanged(rect.CurrHorizontalStep,rect.CurrVerticalStep);

		Progress.ActionPackUpdate += HandleActionPackUpdate;
	}

	void HandleActionPackUpdate (PackProgress obj)
	{
		// Unsubscribing first keeps OnEnable's re-subscription from adding duplicate handlers and
		// listeners.
		OnDisable();
		OnEnable();
	}

	void Awake()
	{
		// Subscribed in Awake and removed at destroy, so pack changes still move the pager while
		// this menu is hidden.
		GameController.ActionUpdateCurrId += HandleUpdateCurrId;
	}

	void OnDestroy()
	{
		GameController.ActionUpdateCurrId -= HandleUpdateCurrId;
	}

	/// <summary>
	/// arg1 is a pack id and becomes a page index by its position in packIds. Ids not listed leave
	/// the page unchanged.
	/// </summary>
	void HandleUpdateCurrId (int? arg1, int? arg2)
	{
		if(arg1.HasValue)
		{
			for(int i =0; i< packIds.Length; i++)
			{
				if(packIds[i] == arg1.Value)
				{
					rect.SetPosition(i,1);
					return;
				}
			}
		}
	}

	void HandleOnIntValueChanged (int arg1, int arg2)
	{
		if(stars != null)
		{
			 stars.text = starStrings[arg1];
		}
		if(medals != null)
		{
			medals.text = medalStrings[arg1];
		}
		if(packName != null)
		{
			packName.text = nameStrings[arg1];
		}
		// The arrows turn off at each end: with 6 pages, left is off on page 0 and right is off on
		// page 5.
		leftButton.interactable = !(arg1 == 0);
		rightButton.interactable = !(arg1 == rect.HorizontalSteps-1);

		if(medalIcon != null)
		{
			// A locked page hides both the medal and star groups, and shows lockedText instead.
			medalIcon.SetActive(!(arg1 == firstGroupId ||  arg1 == lastGroupId || isLocked[arg1]));
		}
		if(medalText != null)
		{
			medalText.SetActive(!(arg1 == firstGroupId ||  arg1 == lastGroupId || isLocked[arg1]));
		}

		if(starIcon != null)
		{
			starIcon.SetActive(!(arg1 == lastGroupId || isLocked[arg1]));
		}
		if(starText != null)
		{
			starText.SetActive(!(arg1 == lastGroupId || isLocked[arg1]));
		}

		if(lockedText != null)
		{
			lockedText.SetActive(isLocked[arg1]);
		}
	}

	private void OnDisable()
	{
		if (backButton != null)
		{
			backButton.onClick.RemoveAllListeners();
		}
		if (leftButton != null)
		{
			leftButton.onClick.RemoveListener(
				GoLeft
				);
		}
		if (rightButton != null)
		{
			rightButton.onClick.RemoveListener(
				GoRight
				);
		}
		rect.OnIntValueChanged -= HandleOnIntValueChanged;
		Progress.ActionPackUpdate -= HandleActionPackUpdate;
	}

	void GenerateStrings ()
	{
		// Entries with no progress or info keep their previous strings and lock flag.
		for(int i = 0; i < packIds.Length; i++)
		{
			var progress = Progress.GetProgress(packIds[i]);
			var info = PacksInfo.GetInfo(packIds[i]);
			if(progress != null&&info != null)
			{
				starStrings[i] = string.Format("{0} / {1}",progress.StarCount,info.StarCount); 
				isLocked[i] = !progress.IsOpen ;
				medalStrings[i] = string.Format("{0} / {1}",progress.MedalCount,info.MedalCount);
				// The prefix comes from the loop index: index 0 has no number, and index 2 becomes
				// "2. " plus the localized name.
				nameStrings[i] = string.Format("{0}",(i > 0 ?i.ToString() + ". " : string.Empty) + LocaleManager.GetPackName(i));
			}

		}

		//Последний пак называеться по другому
		nameStrings[nameStrings.Length-1] = LocaleManager.GetText(LocaleManager.UI_TEXT.UpcomingLevels);

	}

	void GoLeft()
	{
		// The arrows move one page from the current one, keeping the vertical step at 1.
		rect.SetPosition(rect.CurrHorizontalStep - 1,1);
	}

	void GoRight()
	{
		rect.SetPosition(rect.CurrHorizontalStep + 1,1);
	}

	public void GoPack(int id)
	{
		// id is a page index here, not a pack id. Values outside the packIds range do nothing.
		for(int i =0; i< packIds.Length; i++)
		{
			if(i == id)
			{
				rect.SetPosition(i,1);
				return;
			}
		}
	}
	
}
