/*
 * Shows medal counts each time the object is enabled. Example: 4 of 12 shows "4/12" with both
 * flags, one number with one flag, and empty text otherwise.
 */
using UnityEngine;

public class UIGameMedalCount : UIText
{
    [SerializeField]
    private bool showProgress;
    [SerializeField]
    private bool showInfo;

    void OnEnable()
    {
        if (showProgress && showInfo)
        {
            Text = Progress.MedalCount + "/" + PacksInfo.MedalCount;
        }
        else if (showProgress)
        {
            Text = Progress.MedalCount.ToString();
        }
        else if (showInfo)
        {
            Text = PacksInfo.MedalCount.ToString();
        }
        else Text = string.Empty;
    }
}
