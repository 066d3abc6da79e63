using UnityEngine;

public class UIGameProgress : UIText
{
    void OnEnable()
    {
        // If these counts are integers, the divisions truncate. The sum of two ratios can reach 2,
        // and it is not scaled by 100.
        Text = (Progress.MedalCount / PacksInfo.MedalCount + Progress.StarCount / PacksInfo.StarCount).ToString() + " %";
    }
}
