using UnityEngine;

/// <summary>
/// Keeps the banner tied to this object's active state: shown while enabled, closed when disabled. A player who
/// has bought something is shown no banner.
/// </summary>
public class UIAdBanner : MonoBehaviour {
	void OnEnable () {
        if (MySoomlaStore.MyStore.HasSomeInApps) return;
        AdController.ShowBanner();
        // The banner is refreshed once, two seconds after it is shown. If the object is disabled
        // first, the pending call still runs later.
        Invoke("UpdateAd", 2f);
	}
    void OnDisable() {
       
        AdController.CloseBanner();

    }
    private void UpdateAd() {
        AdController.UpdateBanner();

    }
    

	
	
}
