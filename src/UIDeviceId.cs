/*
 * Writes "ID : " followed by SystemInfo.deviceUniqueIdentifier into this object's Text once, in
 * Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDeviceId : MonoBehaviour
{
    string deviceId { get { return SystemInfo.deviceUniqueIdentifier; } }




	

    void Awake()
    {
		Text text = gameObject.GetComponent<Text> ();
		text.text = "ID : " + deviceId;
    }

	
}
