/*
 * Logs each Unity lifecycle event it receives (awake, destroy, application quit, and pause with
 * its flag) to the console as bold navy rich text.
 */
using UnityEngine;

/// <summary>
/// Применять в самом начале главной сцены
/// </summary>
public class ApplicationState : MonoBehaviour
{
    /// <summary>
    /// Write-only: assigning a value formats it and logs it.
    /// </summary>
    string Response { set { Debug.Log(string.Format("<b><color=navy>APPLICATIONSTATE.{0}</color></b>", value)); } }
   
    void Awake() 
    {
        Response = "Awake()";
    }

    void OnDestroy() { Response = "OnDestroy()"; }
    void OnApplicationQuit () { Response = "OnApplicationQuit()"; }
    void OnApplicationPause (bool pauseStatus) { Response = string.Format("OnApplicationPause({0})", pauseStatus); }

}
