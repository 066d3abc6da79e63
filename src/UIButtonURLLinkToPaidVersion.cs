/*
 * Opens GameInfo.LinkToPaid whenever the Button on this same object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
[RequireComponent(typeof(Button))]
public class UIButtonURLLinkToPaidVersion : MonoBehaviour {
	
    

	void Awake () {
		gameObject.GetComponent<Button>().onClick.AddListener(()=>OpenURL());
	}
    private void OpenURL() {
        Application.OpenURL(GameInfo.LinkToPaid);
    }
}
