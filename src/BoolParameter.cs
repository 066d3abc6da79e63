using UnityEngine;

/// <summary>
/// A bool kept in player prefs under the key given to the constructor; an unset key reads false.
/// </summary>
public class BoolParameter
{
    private string key;

    public BoolParameter(string key)
    {
        this.key = key;
    }

    public bool Value
    {
        get
        {
            return PlayerPrefs.GetInt(key) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }
    }
}
