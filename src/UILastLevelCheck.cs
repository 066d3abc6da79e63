/*
 * On each enable, it shows obj only when day mode is not blocked for the last level of the last
 * pack played.
 */
using UnityEngine;

public class UILastLevelCheck : MonoBehaviour
{
    [SerializeField]
    private GameObject obj;

    private void OnEnable()
    {
        var packProgress = Progress.GetProgress(Progress.LastPackId);
        var level = packProgress.GetProgress(packProgress.LastLevelId);

        obj.SetActive(level.DayMode.State != ModeState.Blocked);
    }
}
