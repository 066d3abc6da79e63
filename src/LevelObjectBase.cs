using UnityEngine;
using System;

/// <summary>
/// Sends a random clip through the static PlaySound event rather than playing it itself.
/// </summary>
public class LevelObjectBase : MonoBehaviour
{
    [SerializeField]
    AudioClip[] clips;
    [SerializeField]
    bool forAll;

    public static event Action<AudioClip> PlaySound;

    void OnCollisionEnter2D(Collision2D other)
    {
        // Nothing plays when no listener is subscribed or clips is null or empty.
        if (forAll || other.gameObject.tag.Equals("Player"))
            if (PlaySound != null && clips != null && clips.Length > 0)
                PlaySound(clips[UnityEngine.Random.Range(0, clips.Length)]);
    }
}
