using System;
using UnityEngine;

/// <summary>
/// A string set per platform in the inspector; Value gives the one for the running platform.
/// </summary>
[Serializable]
public class PlatformString
{
    [SerializeField]
    private string android;
    [SerializeField]
    private string ios;

    public string Value
    {
        get
        {
            return Application.platform == RuntimePlatform.Android ? android : ios;
        }
    }
}
