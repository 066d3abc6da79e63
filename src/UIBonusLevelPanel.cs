/*
 * For each configured bonus level still closed in day mode, shows its root with a localized
 * crowns-to-unlock message, and hides the roots of the other levels; levels, roots and texts are
 * indexed in parallel.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIBonusLevelPanel : MonoBehaviour {

    [SerializeField]
    private int[] levels;
    [SerializeField]
    private GameObject[] roots;
    [SerializeField]
    private Text[] texts;
    [SerializeField]
    int packId;

    string format = "{0} crowns to UNLOCK!";

    void OnEnable() {
        format = LocaleManager.GetText(LocaleManager.UI_TEXT.CrownsToUnlock);
        UpdateUI();
    }

    void UpdateUI() {

        for (int i = 0; i < levels.Length; i++) {
            LevelProgress lp = Progress.GetProgress(packId, levels[i]);

            if (lp.DayMode.State == ModeState.Closed) {
                roots[i].SetActive(true);
                // The crown count is looked up by slot index i in Progress.MedalToUnlock, not by
                // level number.
                texts[i].text = string.Format(format, Progress.MedalToUnlock[i]);

            } else {
                roots[i].SetActive(false);
            }
        }


    }

}
