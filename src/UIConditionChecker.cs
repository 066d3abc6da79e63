/*
 * On enable, shows the done marker when the current pack is star-based and the current level's day
 * mode has a medal, and shows the none marker when it has none. For other packs neither marker is
 * shown, and disabling hides both.
 */
using UnityEngine;

public class UIConditionChecker : MonoBehaviour {

    [SerializeField]
    GameObject conditionDone,conditionNone;
    void OnEnable() {
        if (GameController.CurrPackInfo.IsStarBase) {
            if (GameController.CurrLevelProgress.DayMode.IsMedal) {
                conditionDone.SetActive(true);
                conditionNone.SetActive(false);
            } else {
                conditionDone.SetActive(false);
                conditionNone.SetActive(true);
            }
        } else {
            conditionDone.SetActive(false);
            conditionNone.SetActive(false);
        }
    }
    void OnDisable() {
        conditionDone.SetActive(false);
        conditionNone.SetActive(false);
    }
}
