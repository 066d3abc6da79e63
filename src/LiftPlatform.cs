/*
 * Carries the player on top of the platform. A Player-tagged body that collides while its bottom
 * edge is above the platform's top edge is remembered together with its offset. Each physics step
 * then zeroes the body's velocity and places it at the platform position minus that offset, until
 * Detach clears it.
 */
using Sytatro;
using UnityEngine;



public class LiftPlatform : ToggledObjectBase
{
    private Rigidbody2D playerRigidbody2D;
    private Vector3 _playerDisplace = Vector2.zero;

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag.Equals("Player"))
        {
            var body = other.gameObject.rigidbody2D;
            if (PlayerAboveTheRail(body))
            {
                _playerDisplace = CachedTransform.position - body.transform.position;
                playerRigidbody2D = body;
            }
        }
    }

    void FixedUpdate()
    {
        if (playerRigidbody2D != null)
        {
            playerRigidbody2D.velocity = Vector2.zero;
            Vector3 newPlayerPos = CachedTransform.position - _playerDisplace;
            playerRigidbody2D.position = newPlayerPos;
        }
    }

    void Detach()
    {
       playerRigidbody2D = null;
    }

    bool PlayerAboveTheRail(Rigidbody2D player)
    {
        // The player must be strictly above: edges exactly level give a delta of 0 and no
        // attachment.
        var myPos = CachedTransform.position.y + collider2D.bounds.extents.y;
        var playerPos = player.transform.position.y - player.collider2D.bounds.extents.y;

        var delta = playerPos - myPos;
        return delta > 0;
    }
}
