/*
 * Editor context-menu helper that saves a screenshot into __ScreenShots under the data path,
 * scaled by superSize.
 */
using UnityEngine;

public class MakeScreenShots : MonoBehaviour
{
    public string filename;
    public int superSize;

    [ContextMenu("Make ScreenShot")]
	public void MakeScreenShot ()
    {
        Application.CaptureScreenshot(Application.dataPath + "/__ScreenShots/" + filename, superSize);
	}
}
