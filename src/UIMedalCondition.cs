/*
 * Shows the current level's day-mode medal conditions. The time, jump and star rows are all hidden
 * first. Then each row that matches a listed condition is shown with that condition's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIMedalCondition : MonoBehaviour 
{
	[SerializeField] private GameObject conditionTime;
	[SerializeField] private GameObject conditionJump;
	[SerializeField] private GameObject conditionStar;
	[SerializeField] private Text textTime;
	[SerializeField] private Text textJump;
	[SerializeField] private Text textStar;
	/// <summary>
	/// Format strings: a time condition with value 30 reads "Time 30".
	/// </summary>
	private string stringTime = "Time {0}";
	private string stringJump = "Jump {0}";
	private string stringStar = "Star {0}";

	private void OnEnable()
	{
		UpdateUI(GameController.CurrLevelInfo);
	}

	private void OnDisable()
	{
	}

	void UpdateUI(LevelInfo info)
	{
		if (conditionJump != null)
		{
			conditionJump.SetActive(false);
		}
		if (conditionTime != null)
		{
			conditionTime.SetActive(false);
		}
		if (conditionStar != null)
		{
			conditionStar.SetActive(false);
		}

		if (info != null)
		{
			// If a type appears twice, the later condition's text overwrites the earlier one.
			foreach (var condition in info.DayMode.Conditions)
			{
				switch(condition.Type)
				{
				case ConditionType.jump:
					conditionJump.SetActive(true);
					textJump.text = string.Format(stringJump, condition.Value);
					break;
				case ConditionType.time:
					conditionTime.SetActive(true);
					textTime.text = string.Format(stringTime, condition.Value);
					break;
				case ConditionType.star:
					conditionStar.SetActive(true);
					textStar.text = string.Format(stringStar, condition.Value);
					break;
				}
			}
		}
	}
}
