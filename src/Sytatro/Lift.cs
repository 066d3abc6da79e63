/*
 * Carries the player singleton on top of a lift. A collision from the player while its bottom edge
 * is above the lift's top edge stores the offset and tells the player which lift it is on. Each
 * physics step then zeroes the player body's velocity and sets the player's transform to the lift
 * position minus the offset, until Detach clears the flag.
 */
using Sytatro;
using UnityEngine;

namespace Sytatro
{
    public class Lift : XBehaviour
    {
        private bool _inCollision = false;
        private Vector3 _playerDisplace = Vector2.zero;

        void OnCollisionEnter2D(Collision2D collision)
        {
            // The collider is compared against the Player.Instance singleton, so a collision with
            // anything else leaves the lift unattached.
            Player player = Player.Instance;
            // This offset is measured before the check but only kept if it is the player that
            // touched and it is on top.
            Vector3 playerDisplace = this.CachedTransform.position - player.CachedTransform.position;
            if(collision.gameObject == player.gameObject && PlayerAboveTheRail(player))
            {
                
                _inCollision = true;
                _playerDisplace = playerDisplace;

                player.AttachToLift(this);
            }
         
        }

        void FixedUpdate()
        {
            if (_inCollision)
            {
                Player player = Player.Instance;
                player.Body.velocity = Vector2.zero;
                Vector3 newPlayerPos = this.CachedTransform.position - _playerDisplace;
                player.CachedTransform.position = newPlayerPos;
            }
        }


        internal void Detach()
        {
            _inCollision = false;
        }

        bool PlayerAboveTheRail(Player player)
        {
            var myPos = CachedTransform.position.y + collider2D.bounds.extents.y;
            var playerPos = player.CachedTransform.position.y - player.CachedTransform.collider2D.bounds.extents.y;
            
            var delta = playerPos - myPos;
            // The player must be strictly above: a bottom exactly level with the lift top gives a
            // delta of 0 and does not attach.
            if (delta > 0)
            {
                return true;
            }
            return false;
        }
    }
}
