/*
 * Hands any colliding object that has a Player component to that player's UsePortal. After that it
 * acts as a timer for the transition: StartAction stamps the current time, and GetActionPercent
 * turns the elapsed time into 0 to 1 progress for the enter, hide or exit phase, each with its own
 * duration. The teleport target is a serialized offset from the portal's position.
 */
using UnityEngine;
using Sytatro;

namespace Sytatro
{
    [RequireComponent(typeof (Collider2D))]
    public class Portal : XBehaviour
    {
        [SerializeField] private Vector2 _teleportPosition = new Vector2(0, 0.5f);
        [SerializeField] private float _disappearTime = 0.1f;
        [SerializeField] private float _appearTime = 0.1f;
        [SerializeField] private float _hideTime = 0.1f;

        public Vector3 TeleportPosition
        {
            get
            {
                // The Vector2 offset gets a z of 0, so the target keeps the portal's depth. For
                // example, a portal at (3,1,0) with the default offset gives (3,1.5,0).
                Vector3 result = _teleportPosition;
                result += CachedTransform.position;
                return result;
            }
        }

        internal Vector3 EnterPosition;

        private float _actionStartTime = 0;

        private void OnCollisionEnter2D(Collision2D collision)
        {
            Player player = collision.gameObject.GetComponent<Player>();
            if (player != null)
            {
                player.UsePortal(this);
            }
        }

        internal void StartAction()
        {
            _actionStartTime = Time.time;
        }

        /// <summary>
        /// Progress is measured from the last StartAction, so each phase needs a fresh stamp. For
        /// example, PortalEnter with _disappearTime 0.1 and 0.05 s elapsed gives 0.5, and anything
        /// past 0.1 stays at 1.
        /// </summary>
        internal float GetActionPercent(States state)
        {
            switch (state)
            {      
                case States.PortalEnter:
                    // In each phase, a zero or negative duration means the phase is done at once,
                    // which also avoids dividing by zero.
                    if (_disappearTime > 0f)
                    {
                        return Mathf.Clamp01((Time.time - _actionStartTime)/_disappearTime);
                    }
                    else
                    {
                        return 1f;
                    }
                case States.PortalHide:
                    if (_hideTime > 0f)
                    {
                        return Mathf.Clamp01((Time.time - _actionStartTime)/_hideTime);
                    }
                    else
                    {
                        return 1f;
                    }
                case States.PortalExit:
                    if (_appearTime > 0f)
                    {
                        return Mathf.Clamp01((Time.time - _actionStartTime)/_appearTime);
                    }
                    else
                    {
                        return 1f;
                    }                
            }
            // Any other state reports the action as complete.
            return 1f;
        }
    }
}
