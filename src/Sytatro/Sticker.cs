/*
 * Holds sticky-surface data for the player: its collider, set in Start, and its crawl speed. When
 * the player singleton stops touching the sticker it is currently on, a sticker with positive
 * crawl speed resets the player's sticker.
 */
using UnityEngine;
using Sytatro;

namespace Sytatro
{
    public class Sticker : XBehaviour
    {
        [SerializeField]private float _crawlSpeed = 0;

        internal Collider2D Collider { get; private set; }

        internal float CrawlSpeed
        {
            get { return _crawlSpeed; }
        }

        void Start()
        {
            Collider = this.collider2D;
        }

        private void OnCollisionExit2D(Collision2D otherCollider)
        {
            Player player = Player.Instance;


            if (otherCollider.gameObject.GetComponent<Player>() == player &&
                player.CurrentSticker == this)
            {
                if (_crawlSpeed > 0)
                {
                    player.ResetSticker(true);
                }
            }
        }
    }
}
