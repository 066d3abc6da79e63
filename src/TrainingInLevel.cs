using UnityEngine;

/// <summary>
/// In-level hint shown after the tutorial overlay, the first time its level is played.
/// </summary>
public class TrainingInLevel : MonoBehaviour
{
    [SerializeField]
    private GameObject hint;

    public static TrainingInLevel i { get; private set; }

    void Awake()
    {
        i = this;
    }

    void OnDestroy()
    {
        if (i == this) i = null;
    }

    public void ShowIfNeed()
    {
        string key = string.Format("training{0}_{1}", GameController.CurrPackId, GameController.CurrLevelId);
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, 1);
            hint.SetActive(true);
        }
    }
}
