using UnityEngine;

public class UIGameProgress : UIText
{
    void OnEnable()
    {
        // The mean of the medal and star shares, in whole percent.
        Text = (int)(50f * ((float)Progress.MedalCount / PacksInfo.MedalCount + (float)Progress.StarCount / PacksInfo.StarCount)) + " %";
    }
}
