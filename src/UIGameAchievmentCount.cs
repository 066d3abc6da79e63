/*
 * Shows achievement counts each time the object is enabled. Example: 3 done of 10 shows "3/10"
 * with both flags set, one number with one flag, and nothing with neither.
 */
using UnityEngine;

public class UIGameAchievmentCount : UIText
{
    [SerializeField]
    private bool showProgress;
    [SerializeField]
    private bool showInfo;

    void OnEnable()
    {
        if (showProgress && showInfo)
        {
            Text = GameCenterBase.DoneAchievmentCount + "/" + GameCenter.AchievmentCount;
        }
        else if (showProgress)
        {
            Text = GameCenterBase.DoneAchievmentCount.ToString();
        }
        else if (showInfo)
        {
            Text = GameCenter.AchievmentCount.ToString();
        }
        else Text = string.Empty;
    }
}
