// Stand-in for the Prime31 shared prefs helper (P31Prefs): kept in UnityEngine.PlayerPrefs, a bool as int 0/1; no
// cloud sync. Plain; not the real plugin.
using UnityEngine;

public static class P31Prefs
{
    public static bool hasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static bool getBool(string key)
    {
        return PlayerPrefs.GetInt(key) != 0;
    }

    public static void setBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
