/*
 * Keeps an AudioSource volume in step with SoundVolume for one SoundType. It subscribes to volume
 * changes while enabled and applies the current volume at once.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    [SerializeField]
    AudioSource source;
    [SerializeField]
    SoundType type;

    void OnEnable()
    {
        // When unassigned, the source falls back to an AudioSource on the same object.
        if (source == null)
            source = gameObject.GetComponent<AudioSource>();

        SoundVolume.VolumeAction += HandleMusicVolume;
        HandleMusicVolume(type, SoundVolume.Get(type));
    }

    void OnDisable()
    {
        SoundVolume.VolumeAction -= HandleMusicVolume;
    }

    void HandleMusicVolume(SoundType type, float obj)
    {
        // Events for other sound types are ignored.
        if (source != null && type == this.type)
            source.volume = obj;
    }

}
