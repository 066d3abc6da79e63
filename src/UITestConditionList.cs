/*
 * Lists each condition of the current level's day mode as "type = current statistic / target
 * value", one per line, each time the object is enabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITestConditionList : UIText {

    void OnEnable()
    {
        string s = string.Empty;
        List<ConditionInfo> condition = GameController.CurrLevelInfo.DayMode.Conditions;
        foreach (var item in condition)
        {
            // Strings are concatenated in the loop, so the cost grows with the condition count.
            s += string.Format("{0} = {1} / {2}\n", item.Type, LevelStatistic.Get(item.Type), item.Value);
        }

        Text = s;
    }
}
