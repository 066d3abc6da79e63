/*
 * Scene component that registers clips by mechanic type and by player state into static per-type
 * lookups, and background music by level range. Awake sets the static instance and registers every
 * entry, and OnDestroy clears both lookups. The type getters return a random clip from the merged
 * list for a type. The level getter returns the first range that contains the level.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class SoundInfo : MonoBehaviour
{

    [HeaderAttribute("List of sound clips")]
    [SerializeField]
    [HeaderAttribute("No dependences")]
    List<MechanicSounds> __mechanicSounds = new List<MechanicSounds>();
    [SerializeField]
    List<StatesSounds> __statesSounds = new List<StatesSounds>();

    [SerializeField]
    List<BackMusicLevelsRange> __levelsSounds = new List<BackMusicLevelsRange>();

    private static SoundInfo i;

    void Awake()
    {

        i = this;

        foreach (var item in __mechanicSounds)
        {
            item.Init();
        }
        foreach (var item in __statesSounds)
        {
            item.Init();
        }
    }

    void OnDestroy()
    {
        // Clearing here means that when the scene loads again, Awake starts from empty lookups.
        _SoundBase<MechanicType>.Clear();
        _SoundBase<PlayerState>.Clear();
    }

    public static AudioClip Get(MechanicType type)
    {
        return _SoundBase<MechanicType>.Get(type);
    }

    public static AudioClip Get(PlayerState type)
    {
        return _SoundBase<PlayerState>.Get(type);
    }

    public static AudioClip Get(int level)
    {
        // Before any Awake, no music is found.
        if (i == null)
            return null;
        foreach (var item in i.__levelsSounds)
        {
            // minLevel is inclusive and maxLevel is exclusive, and the first matching range in
            // list order wins. A 1–10 range covers levels 1 to 9.
            if (level >= item.minLevel && level < item.maxLevel)
                return item.clip;
        }
        return null;
    }

    [Serializable]
    class MechanicSounds : _SoundBase<MechanicType>
    {
    }

    [Serializable]
    class StatesSounds : _SoundBase<PlayerState>
    {
    }

    [Serializable]
    class _SoundBase<T> where T : struct, IConvertible
    {
        [SerializeField]
        T Type;
        [SerializeField]
        List<AudioClip> Clips;

        /// <summary>
        /// Each closed generic type has its own static dictionary, so MechanicType and PlayerState
        /// never share entries.
        /// </summary>
        static Dictionary<T, List<AudioClip>> allClips = new Dictionary<T, List<AudioClip>>();

        public static AudioClip Get(T type)
        {
            // A type with no entry or an empty clip list gives null.
            if (allClips.ContainsKey(type) && allClips[type].Count > 0)
                return allClips[type][UnityEngine.Random.Range(0, allClips[type].Count)];
            else
                return null;
        }

        public void Init()
        {
            // The first entry for a type stores its own Clips list, and later entries with the
            // same type append to that same list. Entries of 2 and 3 clips give a pick among 5.
            if (!allClips.ContainsKey(Type))
                allClips.Add(Type, Clips);
            else
            {
                allClips[Type].AddRange(Clips);
            }
        }

        public static void Clear()
        {
            allClips.Clear();
        }
    }

    [Serializable]
    class BackMusicLevelsRange
    {
        public int minLevel;
        public int maxLevel;
        public AudioClip clip;
    }
}
