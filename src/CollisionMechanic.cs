using UnityEngine;

/// <summary>
/// Reports its mechanic type when the player hits it, while enabled (Unity also sends collisions to
/// disabled behaviours).
/// </summary>
public class CollisionMechanic : MechanicBase
{
    [SerializeField]
    private MechanicType _type;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (enabled && other.gameObject.tag.Equals("Player"))
        {
            SendAction(_type);
        }
    }
}
