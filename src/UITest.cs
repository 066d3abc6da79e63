/*
 * Exposes a method that starts the Facebook initialization, for use from UI events.
 */
using UnityEngine;

public class UITest : MonoBehaviour {


    public void FacebookInit()
    {
        FacebookManagerBase.CallFBInit();
    }

}
