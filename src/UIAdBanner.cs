using UnityEngine;

/// <summary>
/// Keeps the banner tied to this object's active state: shown while enabled, closed when disabled.
/// </summary>
public class UIAdBanner : MonoBehaviour {
	void OnEnable () {
        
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
