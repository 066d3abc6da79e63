// Plain stand-in for the Google Play Games services (sign-in, achievements, cloud save), which do not exist here;
// the connection check hands on to the store's restore as the service would once connected.
using System.Collections;
using System.Collections.Generic;
using MySoomlaStore;
using UnityEngine;

public class GPGSManager : MonoBehaviour
{
    public static GPGSManager Instance { get; private set; }

    void Awake()
    {
        Instance = this;
    }

    public static void Autorize()
    {
        Debug.Log("GPGSManager.Autorize()");
    }

    public static void ShowAchievmentsUI()
    {
        Debug.Log("GPGSManager.ShowAchievmentsUI()");
    }

    public static void SaveGame(GPGSProgress progress)
    {
        Debug.Log(string.Format("GPGSManager.SaveGame({0} packs)", progress.Packs.Count));
    }

    public IEnumerator CheckConnection()
    {
        MyStore.RestoreState = RestoreState.Started;
        yield return null;
        MyStore.RestorePurchase();
        MyStore.RestoreState = RestoreState.FinishSuccessed;
    }
}

/// <summary>
/// The progress sent to the cloud.
/// </summary>
public class GPGSProgress
{
    public List<PackProgress> Packs = new List<PackProgress>();

    public void LoadFromLocal()
    {
        Packs = Progress.PackProgress;
    }
}
