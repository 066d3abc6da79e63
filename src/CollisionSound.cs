/*
 * Plays one randomly chosen clip through UISounds when a 2D collision starts, either with any
 * object or only with one tagged Player.
 */
using UnityEngine;

public class CollisionSound : MonoBehaviour
{
    [SerializeField]
    bool forAll;
    [SerializeField]
    AudioClip[] clips;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (forAll || coll.gameObject.tag.Equals("Player"))
        {
            UISounds.Play(clips[Random.Range(0, clips.Length)]);
        }
    }
}
