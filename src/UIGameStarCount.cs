/*
 * Shows star counts on enable. Example: 7 earned of 30 shows "7/30" with both flags, one number
 * with one flag, and empty text with neither.
 */
using UnityEngine;

public class UIGameStarCount : UIText
{
    [SerializeField]
    private bool showProgress;
	[SerializeField]
	private bool showInfo;
	
    void OnEnable()
    {
        if (showProgress && showInfo)
        {
            Text = Progress.StarCount + "/" + PacksInfo.StarCount;
        }
        else if (showProgress)
        {
            Text = Progress.StarCount.ToString();
        }
        else if (showInfo)
        {
            Text = PacksInfo.StarCount.ToString();
        }
		else Text = string.Empty;
    }
}
