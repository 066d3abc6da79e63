/*
 * Plays one randomly chosen clip through UISounds when a 2D trigger is entered, either by any
 * object or only by one tagged Player.
 */
using UnityEngine;

public class TriggerSound : MonoBehaviour
{
    [SerializeField]
    bool forAll;
    [SerializeField]
    AudioClip[] clips;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (forAll || coll.gameObject.tag.Equals("Player"))
        {
            UISounds.Play(clips[Random.Range(0, clips.Length)]);
        }
    }
}
