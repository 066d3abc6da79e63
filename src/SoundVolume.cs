/*
 * Static on and off switches for music and effects. Music plays at 0.2 and effects at 0.8 when on,
 * and both are 0 when off. The flags are saved through Help player prefs, and each change is
 * broadcast on VolumeAction. The static constructor restores the saved flags. Pause mutes both for
 * the session while keeping what is saved.
 */
using UnityEngine;

public class SoundVolume
{

    public static event System.Action<SoundType, float> VolumeAction;

    static string musicOnKey = "musicIsOn";
    static string effectOnKey = "effectIsOn";

    public static float MusicVolume
    {
        get
        {
            return musicIsOn ? 0.2f : 0;
        }
    }

    static bool musicIsOn = true;
    public static bool MusicIsOn
    {
        get
        {
            return musicIsOn;
        }
        set
        {
            // Setting the current value does nothing: no event and no save.
            if (musicIsOn == value)
                return;
            musicIsOn = value;
            if (VolumeAction != null)
                VolumeAction(SoundType.Music, MusicVolume);
            Help.SavePlayerPref(value, musicOnKey);
        }
    }

    public static float EffectVolume
    {
        get
        {
            return effectIsOn ? 0.8f : 0;
        }
    }
    static bool effectIsOn = true;
    public static bool EffectIsOn
    {
        get
        {
            return effectIsOn;
        }
        set
        {
            if (effectIsOn == value)
                return;
            effectIsOn = value;
            if (VolumeAction != null)
                VolumeAction(SoundType.Effects, EffectVolume);
            Help.SavePlayerPref(value, effectOnKey);
        }
    }

    static SoundVolume()
    {
        // The fields start true, so a saved true raises nothing, while a saved false raises the
        // event and saves the flag again.
        LoadAll();
    }

    public static float Get(SoundType type)
    {
        switch (type)
        {
            case SoundType.Effects:
                return EffectVolume;
            case SoundType.Music:
                return MusicVolume;
        }
        // Sound types other than effects and music get 0.
        return 0;
    }

    public static bool Pause
    {
        set
        {
            // Mutes everything for this session but writes the saved flags back, so a restart or
            // unpause brings them back; a second pause keeps them as they are.
            if (value)
            {
                bool music = true, effect = true;
                Help.LoadPlayerPref(ref music, musicOnKey);
                Help.LoadPlayerPref(ref effect, effectOnKey);
                // The setters save false and raise the event with volume 0. The saves below must
                // come after them to put the loaded values back.
                MusicIsOn = false;
                EffectIsOn = false;
                Help.SavePlayerPref(music, musicOnKey);
                Help.SavePlayerPref(effect, effectOnKey);
            }
            else
                LoadAll();
        }
    }

    static void LoadAll()
    {
        // When a key is missing the value stays true.
        bool value = true;
        Help.LoadPlayerPref(ref value, musicOnKey);
        MusicIsOn = value;
        value = true;
        Help.LoadPlayerPref(ref value, effectOnKey);
        EffectIsOn = value;
    }
}
