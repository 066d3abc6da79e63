/*
 * Button that forces a level result. fail calls GameController.FailLevel, and win raises the star
 * statistic to at least starCount before calling WinLevel. With both set, both run, fail first.
 */
using UnityEngine;

public class UIForceWinFail : UIButton {
    public bool win,fail;
    public int starCount;

    protected override void ButtonAction() {
        base.ButtonAction();

        if (fail == true) {
            
            GameController.FailLevel();
        }
        if (win == true) {
            int currStat = LevelStatistic.Get(ConditionType.star);
            // With starCount 3 and a current count of 1, two stars are added; a count already at
            // or above starCount adds none.
            if (currStat < starCount ) {
                for (int i = 0; i < starCount-currStat; i++) {
                    LevelStatistic.Add(ConditionType.star);
                }
            }
            GameController.WinLevel();
        }
    }

}
