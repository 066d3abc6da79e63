/*
 * Opens the platform URL held in _urlString when the Button on this object is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UIButtonURL : MonoBehaviour {
    [SerializeField]
    
    private PlatformString _urlString;

  

	void Awake () {
        gameObject.GetComponent<Button>().onClick.AddListener(()=>OpenURL());
	}
    private void OpenURL() {
        Application.OpenURL(_urlString.Value);
    }
  
   
}
